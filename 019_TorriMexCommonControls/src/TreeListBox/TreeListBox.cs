using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace TorriMex.Common.Controls
{
    /// <summary>
    /// Shows a hierarchy as one flat list: each item is followed by its children while it is
    /// expanded. HierarchySource holds the root data items and ChildrenPath names the property
    /// that holds an item's children. The list's items are TreeListBoxInfo wrappers.
    /// </summary>
    public class TreeListBox : ListBox
    {
        public static readonly DependencyProperty HierarchySourceProperty = DependencyProperty.Register("HierarchySource", typeof(IEnumerable), typeof(TreeListBox), new UIPropertyMetadata(null, OnHierarchyChanged));

        public static readonly DependencyProperty ChildrenPathProperty = DependencyProperty.Register("ChildrenPath", typeof(string), typeof(TreeListBox), new UIPropertyMetadata(null, OnHierarchyChanged));

        private readonly ObservableCollection<TreeListBoxInfo> flatItems = new ObservableCollection<TreeListBoxInfo>();

        public TreeListBox()
        {
            ItemsSource = flatItems;
        }

        public IEnumerable HierarchySource
        {
            get { return (IEnumerable)GetValue(HierarchySourceProperty); }
            set { SetValue(HierarchySourceProperty, value); }
        }

        public string ChildrenPath
        {
            get { return (string)GetValue(ChildrenPathProperty); }
            set { SetValue(ChildrenPathProperty, value); }
        }

        /// <summary>
        /// Shows the children of info right below it.
        /// </summary>
        public void Expand(TreeListBoxInfo info)
        {
            int index = flatItems.IndexOf(info);
            if (info.IsExpanded || index < 0)
            {
                return;
            }

            info.IsExpanded = true;
            InsertChildren(info, index + 1);
        }

        /// <summary>
        /// Hides all the rows below info that descend from it.
        /// </summary>
        public void Collapse(TreeListBoxInfo info)
        {
            int index = flatItems.IndexOf(info);
            if (!info.IsExpanded || index < 0)
            {
                return;
            }

            info.IsExpanded = false;
            while (index + 1 < flatItems.Count && flatItems[index + 1].Level > info.Level)
            {
                flatItems.RemoveAt(index + 1);
            }
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is TreeListBoxItem;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new TreeListBoxItem(this);
        }

        private static void OnHierarchyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            ((TreeListBox)obj).Rebuild();
        }

        private void Rebuild()
        {
            flatItems.Clear();
            if (HierarchySource == null)
            {
                return;
            }

            foreach (object item in HierarchySource)
            {
                flatItems.Add(CreateInfo(item, null));
            }
        }

        private TreeListBoxInfo CreateInfo(object item, TreeListBoxInfo parent)
        {
            var info = new TreeListBoxInfo(item, parent);
            IEnumerable children = GetChildren(item);
            if (children != null)
            {
                foreach (object child in children)
                {
                    info.Children.Add(CreateInfo(child, info));
                }
            }
            return info;
        }

        private IEnumerable GetChildren(object item)
        {
            if (item == null || string.IsNullOrEmpty(ChildrenPath))
            {
                return null;
            }

            var property = item.GetType().GetProperty(ChildrenPath);
            return property == null ? null : property.GetValue(item, null) as IEnumerable;
        }

        /// <summary>
        /// Inserts the children of info from index on, with the children of the expanded ones;
        /// returns the index after the last row inserted.
        /// </summary>
        private int InsertChildren(TreeListBoxInfo info, int index)
        {
            foreach (var child in info.Children)
            {
                flatItems.Insert(index++, child);
                if (child.IsExpanded)
                {
                    index = InsertChildren(child, index);
                }
            }
            return index;
        }
    }
}
