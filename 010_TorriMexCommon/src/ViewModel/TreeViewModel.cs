/*
 * Builds and maintains a tree of observable view-model nodes over arbitrary data. TreeViewBuilder
 * creates a TreeItemViewModel for each data object and adds child nodes from GetChildItems.
 * TreeViewModelBase places the built tree under a hidden RootNode and listens through weak events
 * to node property changes and child-list changes. When a node's IsSelected becomes true, it
 * becomes CurrentNode and its ancestors expand. Nodes added or removed get their listeners
 * registered or dropped. TreeEnumerator adapts nodes to the generic tree enumerator used for
 * searches and bulk operations.
 */
namespace TorriMex.Common.ViewModel
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Threading;
    using TorriMex.Common.Utils.Trees;

    /// <summary>
    /// Node wrapping one data object. Children is exposed read-only, so changes go through
    /// AddChild, InsertChild and RemoveChild, which keep each child's Parent in step. The node
    /// listens weakly to its own child list and re-raises those changes as its own
    /// CollectionChanged, with itself as sender.
    /// </summary>
    public class TreeItemViewModel : ObservableObject, INotifyCollectionChanged, IWeakEventListener
    {
        private object data;
        private bool isExpanded;
        private bool isSelected;
        private ObservableCollection<TreeItemViewModel> children;
        private TreeItemViewModel parent;
        private bool isVisible = true;

        public TreeItemViewModel(object data)
        {
            this.data = data;
            this.children = new ObservableCollection<TreeItemViewModel>();
            Children = new ReadOnlyObservableCollection<TreeItemViewModel>(this.children);
            CollectionChangedEventManager.AddListener(this.children, this);
        }

        public object Data
        {
            get
            {
                return this.data;
            }
        }

        public TreeItemViewModel Parent
        {
            get
            {
                return this.parent;
            }
            // Set only by InsertChild and RemoveChild in this class.
            private set
            {
                if (this.parent != value)
                {
                    this.parent = value;
                }
            }
        }

        public ReadOnlyObservableCollection<TreeItemViewModel> Children { get; private set; }

        public bool IsExpanded
        {
            get
            {
                return this.isExpanded;
            }
            set
            {
                if (value != this.isExpanded)
                {
                    this.isExpanded = value;
                    this.OnPropertyChanged("IsExpanded");
                }
            }
        }

        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }
            set
            {
                if (this.isSelected != value)
                {
                    this.isSelected = value;
                    this.OnPropertyChanged("IsSelected");
                }
            }
        }

        public bool IsVisible
        {
            get
            {
                return this.isVisible;
            }
            set
            {
                if (this.isVisible != value)
                {
                    this.isVisible = value;
                    this.OnPropertyChanged("IsVisible");
                }
            }
        }

        #region CollectionChanged

        public void AddChild(TreeItemViewModel child)
        {
            this.InsertChild(this.children.Count, child);
        }

        /// <summary>
        /// A child that already has a parent is detached first, so moving a node never leaves it in
        /// two child lists. The index applies after that removal. Example: children [A, B, C] and
        /// InsertChild(2, A) removes A to give [B, C], then inserts at 2 to give [B, C, A].
        /// </summary>
        public void InsertChild(int index, TreeItemViewModel child)
        {
            if (child.Parent != null)
            {
                child.Parent.RemoveChild(child);
            }
            this.children.Insert(index, child);
            child.Parent = this;
        }

        public void RemoveChild(TreeItemViewModel child)
        {
            // If child is not in this list, Remove changes nothing, but Parent is still set to
            // null.
            this.children.Remove(child);
            child.Parent = null;
        }

        public void RemoveChildAt(int childIndex)
        {
            // An out-of-range index throws ArgumentOutOfRangeException from the indexer before
            // anything changes.
            var child = this.children[childIndex];
            RemoveChild(child);
        }

        #endregion

        /// <summary>
        /// Walks up from node through Parent links, comparing each parent with this. A node is
        /// therefore not its own ancestor, and null gives false. Example: for R &gt; A &gt; B,
        /// R.IsAncestorOf(B) checks B.Parent (A), then A.Parent (R), and returns true.
        /// </summary>
        public bool IsAncestorOf(TreeItemViewModel node)
        {
            while (node != null)
            {
                if (node.Parent == this)
                {
                    return true;
                }
                node = node.Parent;
            }
            return false;
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Only CollectionChangedEventManager deliveries are forwarded; other managers are ignored.
        /// True is returned either way to tell the manager the event was handled.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(CollectionChangedEventManager))
            {
                var eventHandler = this.CollectionChanged;
                if (eventHandler != null)
                {
                    eventHandler(this, e as NotifyCollectionChangedEventArgs);
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Builds a node tree recursively. Each call creates a node for data, then builds and appends
    /// one subtree per child item, in enumeration order. Null data yields a childless node and
    /// skips GetChildItems. A subtree is complete before it is attached to its parent.
    /// </summary>
    public abstract class TreeViewBuilder
    {
        public TreeItemViewModel Build(object data)
        {
            var treeItem = CreateItem(data);
            if (data != null)
            {
                foreach (object item in GetChildItems(data))
                {
                    var childTreeItem = Build(item);
                    treeItem.AddChild(childTreeItem);
                }
            }
            return treeItem;
        }

        /// <summary>
        /// Called once for each non-null data object. It must not return null, since foreach would
        /// then throw.
        /// </summary>
        protected abstract IEnumerable GetChildItems(object item);

        /// <summary>
        /// Overridable so derived builders can create TreeItemViewModel subclasses for particular
        /// data.
        /// </summary>
        protected virtual TreeItemViewModel CreateItem(object data)
        {
            return new TreeItemViewModel(data);
        }
    }


    /// <summary>
    /// Hosts the built tree under an invisible RootNode, so top-level items are exposed as Roots
    /// and watched like any other child list.
    /// </summary>
    public abstract class TreeViewModelBase : ObservableObject, IWeakEventListener
    {
        TreeViewBuilder treeViewBuilder;
        public TreeViewModelBase(TreeViewBuilder treeViewBuilder, object dataRoot)
        {
            this.treeViewBuilder = treeViewBuilder;
            this.rootNode = new RootNode();
            // Listeners go on the root before the tree is added. The Add notification from
            // AddChild then reaches Node_CollectionChanged, which registers handlers on the nodes
            // of the built tree through ForEachNode.
            RegisterTreeItemEventHandlers(this.rootNode);
            var treeRoot = treeViewBuilder.Build(dataRoot);
            this.rootNode.AddChild(treeRoot);
        }

        private TreeItemViewModel rootNode;

        /// <summary>
        /// View over the root collection.
        /// </summary>
        public ReadOnlyObservableCollection<TreeItemViewModel> Roots
        {
            get { return this.rootNode.Children; }
        }

        private TreeItemViewModel currentNode;

        /// <summary>
        /// Item in the hierarchy that is currently selected.
        /// </summary>
        public TreeItemViewModel CurrentNode
        {
            get
            {
                return this.currentNode;
            }
            // The field is assigned before IsSelected is set. When IsSelected then changes,
            // PropertyChanged calls MoveCurrentTo again synchronously, finds currentNode already
            // equal and stops, so there is no loop. The previously current node's IsSelected is
            // not touched here, and null clears CurrentNode without deselecting anything.
            private set
            {
                if (this.currentNode != value)
                {
                    this.currentNode = value;
                    if (this.currentNode != null)
                    {
                        this.currentNode.IsSelected = true;
                    }
                    OnPropertyChanged("CurrentNode");
                }
            }
        }

        #region UpdateSubTree

        /// <summary>
        /// Replaces the specified sub-tree with a sub-tree built from the new data,
        /// at the same position in its parent.
        /// </summary>
        /// <param name="subTreeRootNode">Root node of the sub-tree to replace</param>
        /// <param name="newData">Data to build the new sub-tree from</param>
        public void UpdateSubTree(TreeItemViewModel subTreeRootNode, object newData)
        {
            // The replacement is built before the tree is touched, then the old subtree is removed
            // and the new one inserted at the same index. The removal unregisters listeners on the
            // old nodes, and the insertion registers them on the new ones.
            var parent = subTreeRootNode.Parent;
            var subTreeRootIndex = parent.Children.IndexOf(subTreeRootNode);
            var newSubTreeRoot = this.treeViewBuilder.Build(newData);
            parent.RemoveChildAt(subTreeRootIndex);
            parent.InsertChild(subTreeRootIndex, newSubTreeRoot);
        }

        #endregion

        #region Move Current

        /// <summary>
        /// Moves the selection to the specified ViewModel or its represented model instance.
        ///
        /// If the instance (or treeItemViewModel) found to be contained in the tree (hierarchy) - 
        /// sets the CurrentNode, and marks all tree items on the path to be visible (by expanding the tree).
        /// </summary>
        /// <param name="obj">A TreeItemViewModel or the model instance it represents</param>
        public void MoveCurrentTo(object obj)
        {
            // A TreeItemViewModel is used as is; any other object is looked up in the tree by its
            // Data. The == comparison on object is by reference, so an equal but distinct
            // instance, such as a separately boxed int, does not match. Null clears CurrentNode.
            TreeItemViewModel treeItem = obj as TreeItemViewModel;
            if (treeItem == null && obj != null)
            {
                treeItem = FindTreeItemViewModelByData(this.rootNode, (TreeItemViewModel treeItem1) => treeItem1.Data == obj);
            }
            this.CurrentNode = treeItem;
            EnsureVisibility(this.CurrentNode);
        }

        /// <summary>
        /// Expands each ancestor, from the immediate parent up to and including the hidden
        /// RootNode. The item itself is not expanded.
        /// </summary>
        private void EnsureVisibility(TreeItemViewModel item)
        {
            if (item != null && item.Parent != null)
            {
                item.Parent.IsExpanded = true;
                EnsureVisibility(item.Parent);
            }
        }

        #endregion

        #region ForEach Operations

        /// <summary>
        /// Positions an enumerator rooted at startNode on startNode itself. The do-while then runs
        /// the action on startNode before the first MoveNext, and on each further node the
        /// enumerator yields.
        /// </summary>
        public void ForEachNode(TreeItemViewModel startNode, Action<TreeItemViewModel> action)
        {
            TreeEnumerator enumerator = new TreeEnumerator(startNode);
            enumerator.MoveTo(x => x == startNode);
            do
            {
                action(enumerator.Current);
            } while (enumerator.MoveNext());
        }

        /// <summary>
        /// Same walk as the overload above, passing the same args array to every call.
        /// </summary>
        public void ForEachNode(TreeItemViewModel startNode, Action<TreeItemViewModel, object[]> action, params object[] args)
        {
            TreeEnumerator enumerator = new TreeEnumerator(startNode);
            enumerator.MoveTo(x => x == startNode);
            do
            {
                action(enumerator.Current, args);
            } while (enumerator.MoveNext());
        }

        #endregion

        /// <summary>
        /// Returns the enumerator's Current once MoveTo has stopped at the first node matching
        /// predicate.
        /// </summary>
        private TreeItemViewModel FindTreeItemViewModelByData(TreeItemViewModel item, Predicate<TreeItemViewModel> predicate)
        {
            TreeEnumerator enm = new TreeEnumerator(item);
            enm.MoveTo(predicate);
            return enm.Current;
        }

        public void ExpandAll()
        {
            // Queued at Loaded priority on the calling thread's dispatcher, so it runs after
            // queued work of higher priority such as Normal, DataBind and Render. It starts at
            // Roots[0], so only the first top-level tree is expanded.
            Dispatcher.CurrentDispatcher.BeginInvoke((Action)(() =>
            {
                ForEachNode(this.Roots[0], (x) => x.IsExpanded = true);
            }), System.Windows.Threading.DispatcherPriority.Loaded);
        }

        public void CollapseAll()
        {
            // Same deferral and Roots[0] scope as ExpandAll.
            Dispatcher.CurrentDispatcher.BeginInvoke((Action)(() =>
            {
                ForEachNode(this.Roots[0], (x) => x.IsExpanded = false);
            }), System.Windows.Threading.DispatcherPriority.Loaded);
        }

        #region Event handlers

        private void RegisterTreeItemEventHandlers(TreeItemViewModel node)
        {
            // An empty property name subscribes to changes of every property of the node.
            PropertyChangedEventManager.AddListener(node, this, string.Empty);
            CollectionChangedEventManager.AddListener(node.Children, this);
        }

        private void UnRegisterTreeItemEventHandlers(TreeItemViewModel node)
        {
            PropertyChangedEventManager.RemoveListener(node, this, string.Empty);
            CollectionChangedEventManager.RemoveListener(node.Children, this);
        }

        /// <summary>
        /// Property changes come from individual nodes, and collection changes from their Children
        /// lists; true is always returned.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(PropertyChangedEventManager))
            {
                TreeItem_PropertyChanged(sender, e as PropertyChangedEventArgs);
            }
            if (managerType == typeof(CollectionChangedEventManager))
            {
                Node_CollectionChanged(sender, e as NotifyCollectionChangedEventArgs);
            }
            return true;
        }

        private void Node_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Remove are handled: the added or removed node, and the nodes
            // ForEachNode reaches under it, gain or lose listeners. TreeItemViewModel only inserts
            // and removes, so those are the actions its child lists raise.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (TreeItemViewModel newItem in e.NewItems)
                    {
                        this.ForEachNode(newItem, (item) =>
                        {
                            this.RegisterTreeItemEventHandlers(item);
                        });
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (TreeItemViewModel oldItem in e.OldItems)
                    {
                        this.ForEachNode(oldItem, (item) =>
                        {
                            this.UnRegisterTreeItemEventHandlers(item);
                        });
                    }
                    break;
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                case NotifyCollectionChangedAction.Reset:
                default:
                    break;
            }
        }

        private void TreeItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a node becoming selected moves CurrentNode. Deselection is ignored, so
            // CurrentNode keeps the last selected node.
            if (e.PropertyName == "IsSelected" && ((TreeItemViewModel)sender).IsSelected)
            {
                MoveCurrentTo(sender as TreeItemViewModel);
            }
        }
        #endregion

    }

    /// <summary>
    /// Adapts TreeItemViewModel to the generic enumerator by exposing each node's Children as a
    /// count and an indexed child.
    /// </summary>
    public class TreeEnumerator : TreeEnumeratorBase<TreeItemViewModel>
    {
        public TreeEnumerator(TreeItemViewModel root) : base(root)
        {

        }

        protected override int GetChildrenCount(TreeItemViewModel parent)
        {
            // LINQ Count and ElementAt use the collection's ICollection and IList implementations
            // here, so neither scans the list.
            return parent.Children.Count();
        }

        protected override TreeItemViewModel GetChild(TreeItemViewModel parent, int childIndex)
        {
            return parent.Children.ElementAt(childIndex);
        }
    }

    /// <summary>
    /// Invisible top node with null Data that holds the top-level items. It gives them a Parent, so
    /// UpdateSubTree and EnsureVisibility treat them like any other node.
    /// </summary>
    class RootNode : TreeItemViewModel
    {
        public RootNode() : base(null)
        {

        }
    }
}
