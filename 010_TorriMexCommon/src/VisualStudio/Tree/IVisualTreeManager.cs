/*
 * Declares what a tree view asks of its manager: for each node, an icon index, a caption it can
 * read and write, a context menu and a properties object, plus settings for the whole tree such as
 * the image list, default expansion and read-only mode.
 */
using System.Windows.Forms;

namespace TorriMex.Common.VisualStudio.Tree
{
    public delegate void NodeAction(ITreeNodeData treeNodeData);

    public interface IVisualTreeManager
    {
        IGuiTree GuiTree { get; set; }
        int GetIconIndex(ITreeNodeData treeNodeData);
        string GetCaption(ITreeNodeData treeNodeData);
        void SetCaption(ITreeNodeData treeNodeData, string caption);
        ImageList ImageList { get; }
        bool ExpandedByDefault { get; }
        bool ReadOnly { get; }
        ContextMenuId GetNodeContextMenuId(ITreeNodeData treeNodeData);
        ContextMenuId ContextMenuId { get; }

        object GetProperties(ITreeNodeData treeNodeData);
    }
}
