using System.Windows;

namespace TorriMex.Common.Controls.MgTreeView
{
    /// <summary>
    /// Tree list whose rows are MgTreeViewItems, which raise the drag, hover, context-menu and
    /// delete events of the tree mapper.
    /// </summary>
    public class MgTreeView : TreeListBox
    {
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is MgTreeViewItem;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new MgTreeViewItem(this);
        }
    }
}
