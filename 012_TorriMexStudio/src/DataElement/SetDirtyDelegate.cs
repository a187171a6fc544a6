/*
 * Parameterless callback signature with no return value.
 */
namespace TorriMex.Studio.DataElement
{
	public delegate void SetDirtyDelegate();
}
