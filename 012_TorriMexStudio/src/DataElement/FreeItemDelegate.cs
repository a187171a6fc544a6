/*
 * Callback signature that receives one item, passed as object, to free.
 */
namespace TorriMex.Studio.DataElement {
	public delegate void FreeItemDelegate(object currentItem);
}
