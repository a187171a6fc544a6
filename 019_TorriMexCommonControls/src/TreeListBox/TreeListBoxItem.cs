using System.Windows.Controls;
using System.Windows.Input;

namespace TorriMex.Common.Controls
{
    /// <summary>
    /// Row of a TreeListBox. Right arrow or a double click expands the row's item, left arrow or
    /// another double click collapses it.
    /// </summary>
    public class TreeListBoxItem : ListBoxItem
    {
        public TreeListBoxItem(TreeListBox parent)
        {
            ParentTreeListBox = parent;
        }

        public TreeListBox ParentTreeListBox { get; private set; }

        private TreeListBoxInfo Info
        {
            get { return DataContext as TreeListBoxInfo; }
        }

        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            var info = Info;
            if (info != null && info.HasChildren)
            {
                if (info.IsExpanded)
                    ParentTreeListBox.Collapse(info);
                else
                    ParentTreeListBox.Expand(info);
                e.Handled = true;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            var info = Info;
            if (info != null && info.HasChildren && (e.Key == Key.Right || e.Key == Key.Left))
            {
                if (e.Key == Key.Right)
                    ParentTreeListBox.Expand(info);
                else
                    ParentTreeListBox.Collapse(info);
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }
    }
}
