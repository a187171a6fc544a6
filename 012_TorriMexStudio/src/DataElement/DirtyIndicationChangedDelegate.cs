/*
 * Callback signature that carries the new value of a dirty flag.
 */
namespace TorriMex.Studio.DataElement {
	public delegate void DirtyIndicationChangedDelegate(bool newValue);	
}
