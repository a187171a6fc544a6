/*
 * Three paste modes for a tree: child, sibling or overwrite.
 */
namespace TorriMex.Studio.DataElement
{
	public enum TreePasteType
	{
		PasteAsChild,    
        PasteAsSibling,
		Overwrite,
	}
}
