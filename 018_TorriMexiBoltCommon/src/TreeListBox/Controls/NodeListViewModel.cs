using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Torrimex.iBolt.Common.TreeListBox.Controls
{
    /// <summary>
    /// One node of the hierarchy a TreeListBox shows as a flat list. The list follows Expanded and
    /// Collapsed to show or hide the node's children, and reads HierarchyLevel to know where a
    /// node's descendants end.
    /// </summary>
    public class NodeListViewModel : INotifyPropertyChanged
    {
        private bool isExpanded;
        private readonly ObservableCollection<NodeListViewModel> children = new ObservableCollection<NodeListViewModel>();

        public event Action Expanded;
        public event Action Collapsed;
        public event PropertyChangedEventHandler PropertyChanged;

        public NodeListViewModel()
        {
            children.CollectionChanged += (s, e) =>
            {
                if (e.NewItems != null)
                    foreach (NodeListViewModel child in e.NewItems)
                        child.Parent = this;
            };
        }

        /// <summary>
        /// The node whose Children hold this one; null for a root.
        /// </summary>
        public NodeListViewModel Parent { get; private set; }

        /// <summary>
        /// 0 for a root, one more for each level below.
        /// </summary>
        public int HierarchyLevel
        {
            get { return Parent == null ? 0 : Parent.HierarchyLevel + 1; }
        }

        public ObservableCollection<NodeListViewModel> Children
        {
            get { return children; }
        }

        public bool HasChildren
        {
            get { return children.Count > 0; }
        }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set
            {
                if (isExpanded == value)
                    return;
                isExpanded = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("IsExpanded"));
                var handler = isExpanded ? Expanded : Collapsed;
                if (handler != null)
                    handler();
            }
        }

        public void ExpandAllRecursively()
        {
            IsExpanded = true;
            foreach (var child in children)
                child.ExpandAllRecursively();
        }

        public void CollapseAllRecursively()
        {
            foreach (var child in children)
                child.CollapseAllRecursively();
            IsExpanded = false;
        }
    }
}
