/*
 * Wraps an arbitrary data object as a node in an observable tree for grid display. Parent links
 * are kept by the child collection itself: adding a node to Children sets its Parent, and removing
 * or replacing it clears it. ChildCollection detaches items on Clear because a Reset event carries
 * no old items. Depth, visibility and the root are found by walking Parent links upward, while
 * TraverseUntil, ForEach and Dispose recurse downward. Editing is forwarded to Data when it
 * implements IEditableObject, and equality is defined by Data rather than by node identity.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using TorriMex.Common.Utils.Trees;

namespace TorriMex.Common.ViewModel {
    public class HierarchyItemView : INotifyPropertyChanged, IEditableObject, IDisposable, IDataGridItemView {
        #region Fields
        private bool isInEditMode;
        private bool isItemSelected;
        private bool isIncludedInSelectedItems;
        private bool isReadOnly;
        private bool modified;
        /// <summary>
        /// When null, the base IsHeader returns false.
        /// </summary>
        private Predicate<object> headerPredicate;
        private ObservableCollection<HierarchyItemView> children;
        private bool isExpanded;
        private object data;
        private int displayIndex;
        private bool canBeSelected = true;
        #endregion

        #region Ctors
        /// <summary>
        /// Data is assigned before the children collection exists and before anyone can subscribe,
        /// so its change notification reaches no handler here; new nodes start expanded and not
        /// read-only.
        /// </summary>
        public HierarchyItemView(object data) {
            Data = data;
            children = new ChildCollection(this);
            // The handler must be attached before any child is added, since it is what sets each
            // child's Parent.
            children.CollectionChanged += children_CollectionChanged;
            isExpanded = true;
            isReadOnly = false;
        }

        public HierarchyItemView(object data, Predicate<object> isHeader)
            : this(data) {
            headerPredicate = isHeader;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the data which is associated with this value.
        /// </summary>
        public object Data {
            get {
                return data;
            }

            set {
                data = value;
                OnPropertyChanged("Data");
            }
        }

        public int DisplayIndex {
            get {
                return displayIndex;
            }
            set {
                // Notifies only on an actual change, unlike Data, which notifies on every
                // assignment.
                if (displayIndex != value) {
                    displayIndex = value;
                    OnPropertyChanged("DisplayIndex");
                }
            }
        }

        /// <summary>
        /// Calculates the depth of this node from the root.
        /// If this item evaluates to be a root, 0 is returned;
        /// </summary>
        public int Depth {
            get {
                if (Parent == null)
                    return 0;

                // Recurses up the Parent chain: a child of the root gives 1, and its child gives
                // 2.
                return (Parent.Depth + 1);
            }
        }

        /// <summary>
        /// No change notification is raised for this flag.
        /// </summary>
        public bool IsModified {
            get {
                return modified;
            }

            set {
                modified = value;
            }
        }

        /// <summary>
        /// Gets the Parent Node of this node.
        /// If the current node is the root node, the parent node will be null.
        /// </summary>
        public HierarchyItemView Parent { get; private set; }

        /// <summary>
        /// Gets the collection of sub-nodes found by this node.
        /// </summary>
        public ObservableCollection<HierarchyItemView> Children {
            get {
                return children;
            }
        }

        /// <summary>
        /// Gets a bool indicating whether the current node is visible (which is true if all parents are expanded).
        /// </summary>
        public bool IsVisible {
            get {
                if (Parent == null)
                    return true;

                // A node is visible only when every ancestor is expanded, and its own IsExpanded
                // does not matter: a collapsed root is still visible itself but hides its
                // children.
                return Parent.IsVisible && Parent.IsExpanded;
            }
        }
        #endregion

        #region Expanded Property
        public bool IsExpanded {
            get {
                return isExpanded;
            }

            set {
                if (value != isExpanded) {
                    isExpanded = value;
                    OnPropertyChanged("IsExpanded");
                }
            }
        }
        #endregion

        #region CanBeSelected Proeprty
        public bool CanBeSelected {
            get {
                return canBeSelected;
            }

            set {
                canBeSelected = value;
                OnPropertyChanged("CanBeSelected");
            }
        }
        #endregion

        #region HierarchyRoot Property
        public HierarchyItemView HierarchyRoot {
            get {
                if (Parent == null)
                    return this;

                return Parent.HierarchyRoot;
            }
        }
        #endregion

        #region IsInEditMode Property
        public bool IsInEditMode {
            get {
                return isInEditMode;
            }

            set {
                isInEditMode = value;
                OnPropertyChanged("IsInEditMode");
            }
        }
        #endregion

        #region IsHeader Property
        public virtual bool IsHeader {
            get {
                // Evaluated on every read against the current Data, so changing Data can change
                // whether a node counts as a header.
                return headerPredicate != null && headerPredicate(Data);
            }
        }
        #endregion

        #region IsReadOnly Property
        /// <summary>
        /// Gets or sets a value indicating whether this view is read only.
        /// This might not be needed for every implementation, but is byproduct
        /// of infrasture which needs it.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is read only; otherwise, <c>false</c>.
        /// </value>
        public virtual bool IsReadOnly {
            get {
                return isReadOnly;
            }
            set {
                if (isReadOnly != value) {
                    isReadOnly = value;
                    OnPropertyChanged("IsReadOnly");
                }
            }
        }
        #endregion

        #region IsItemSelected Property
        public bool IsItemSelected {
            get {
                return isItemSelected;
            }

            set {
                isItemSelected = value;
                OnPropertyChanged("IsItemSelected");
            }
        }
        #endregion

        #region IsIncludedInSelectedItems Property
        public bool IsIncludedInSelectedItems {
            get {
                return isIncludedInSelectedItems;
            }

            set {
                if (isIncludedInSelectedItems != value) {
                    isIncludedInSelectedItems = value;
                    OnPropertyChanged("IsIncludedInSelectedItems");
                }
            }
        }
        #endregion

        #region Child Management
        private void children_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            switch (e.Action) {
                case NotifyCollectionChangedAction.Add:
                    foreach (HierarchyItemView item in e.NewItems) {
                        // A node may have only one parent, so it must be removed from its old
                        // Children first; the exception comes from the change event, after this
                        // collection already holds the item.
                        if (item.Parent != null)
                            throw new InvalidOperationException(string.Format("The hierarchy item {0} is added as a child item to {1}, although it is already the child item of {2}", item, this, item.Parent));
                        item.Parent = this;
                    }
                    return;

                case NotifyCollectionChangedAction.Remove:
                    foreach (HierarchyItemView item in e.OldItems) {
                        item.Parent = null;
                    }
                    return;

                // Replace comes from setting Children[i]. The old item is detached and the new one
                // attached without the already-parented check that Add makes.
                case NotifyCollectionChangedAction.Replace:
                    foreach (HierarchyItemView item in e.OldItems) {
                        item.Parent = null;
                    }
                    foreach (HierarchyItemView item in e.NewItems) {
                        item.Parent = this;
                    }
                    return;

                case NotifyCollectionChangedAction.Move:
                // Move keeps the same parent. Reset, raised by Clear, needs nothing here:
                // ChildCollection.ClearItems detaches the removed items before it.
                case NotifyCollectionChangedAction.Reset:
                default:
                    return;
            }
        }

        /// <summary>
        /// Depth-first pre-order search of the descendants, not including this node, that returns
        /// the first match or null. For children A (with child A1) and B, the order tested is A,
        /// A1, B.
        /// </summary>
        public HierarchyItemView TraverseUntil(Predicate<HierarchyItemView> predicate) {
            foreach (HierarchyItemView item in children) {
                // if we stop at this level, return it.
                if (predicate(item)) {
                    return item;
                }

                // else, go deeper...
                HierarchyItemView child = item.TraverseUntil(predicate);

                // found at a lower level.. return it.
                if (child != null) {
                    return child;
                }
            }

            // search has ended with no result..
            return null;
        }
        #endregion

        #region Do Something Management
        /// <summary>
        /// Calls the callback, and then calls re-apply it on a child node.
        /// </summary>
        /// <param name="callback"></param>
        public void ForEach(Action<HierarchyItemView> callback) {
            // Unlike TraverseUntil, this node itself is visited first, then each subtree in order.
            callback(this);

            foreach (HierarchyItemView child in Children) {
                child.ForEach(callback);
            }
        }
        #endregion

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propName) {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }
        #endregion

        #region Utils
        public override bool Equals(object obj) {
            // Equality compares Data. Another node delegates to that node's Equals with this
            // node's Data, so two nodes are equal when their Data values are equal, and any other
            // object is compared to Data directly. A node whose Data is null equals only null, not
            // another node with null Data.
            if (Data == null && obj == null)
                return true;

            if (Data == null || obj == null)
                return false;

            if (obj is HierarchyItemView)
                return ((HierarchyItemView)obj).Equals(Data);
            else
                return Data.Equals(obj);
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }

        public override string ToString() {
            // A null Data, as left by Dispose, prints as a placeholder.
            return string.Format("HierarchyItem: #{0}, {1}", DisplayIndex, Data ?? "<<Disposed?>>");
        }
        #endregion

        #region NodeUtils
        /// <summary>
        /// Walks Parent links upward comparing references; a node is not its own descendant, and a
        /// root returns false.
        /// </summary>
        internal bool IsDescendantOf(HierarchyItemView ancestor) {
            if (Parent == null)
                return false;

            if (Parent == ancestor)
                return true; // Ancestor found.

            return Parent.IsDescendantOf(ancestor);
        }
        #endregion

        #region Editable/Commit

        public virtual void BeginEdit() {
            // If the forwarded call throws, IsInEditMode is left true in all three methods, since
            // it is set before and cleared after the call to Data.
            this.IsInEditMode = true;
            if (Data is IEditableObject)
                ((IEditableObject)Data).BeginEdit();
        }

        public virtual void CancelEdit() {
            if (Data is IEditableObject)
                ((IEditableObject)Data).CancelEdit();
            this.IsInEditMode = false;
        }

        public virtual void EndEdit() {

            if (Data is IEditableObject)
                ((IEditableObject)Data).EndEdit();

            this.IsInEditMode = false;
        }

        #endregion

        #region IDisposable Members

        public void Dispose() {
            // Disposes the whole subtree depth-first but leaves each Children collection filled.
            // Only Parent and Data are cleared, and clearing Data raises a change notification.
            foreach (HierarchyItemView item in children) {
                item.Dispose();
            }

            Parent = null;
            Data = null;
        }

        #endregion

        internal void MoveChildrenToParent() {
            // Requires a Parent, and the children are inserted right after this node, in order.
            // With this node at index 2 of its parent and children A and B, A goes to index 3 and
            // B to index 4.
            int myIndex = Parent.Children.IndexOf(this) + 1;
            for (int i = 0; i < children.Count; i++, myIndex++) {
                // Parent must be cleared first, or the Add handler of the new parent's collection
                // would throw for an already-parented item; that handler then sets Parent to the
                // new parent.
                children[i].Parent = null;
                Parent.Children.Insert(myIndex, children[i]);
            }
            // Clear leaves the moved items alone because ChildCollection only detaches items whose
            // Parent is still this node.
            children.Clear();
        }

        public TreeEnumeratorBase<HierarchyItemView> GetTreeEnumerator() {
            // Supplies the child count and indexed access so the generic tree enumerator can walk
            // this subtree.
            return new HierarchyItemsEnumerator(this);
        }

        private class HierarchyItemsEnumerator : TreeEnumeratorBase<HierarchyItemView> {
            public HierarchyItemsEnumerator(HierarchyItemView rootItem) : base(rootItem) { }

            protected override int GetChildrenCount(HierarchyItemView parent) {
                return parent.Children.Count;
            }

            protected override HierarchyItemView GetChild(HierarchyItemView parent, int childIndex) {
                return parent.Children[childIndex];
            }
        }

        /// <summary>
        /// Clears Parent on items still attached to the owner before they are removed by Clear.
        /// </summary>
        private class ChildCollection : ObservableCollection<HierarchyItemView> {
            private readonly HierarchyItemView owner;

            public ChildCollection(HierarchyItemView owner) {
                this.owner = owner;
            }

            protected override void ClearItems() {
                // Checks ownership so that items already reparented elsewhere, as
                // MoveChildrenToParent does, keep their new Parent.
                foreach (HierarchyItemView item in this) {
                    if (item.Parent == owner)
                        item.Parent = null;
                }
                base.ClearItems();
            }
        }

        /// <summary>
        /// Empty hook for subclasses to override.
        /// </summary>
        public virtual void UnregisterEventHandlers() {
        }
    }
}
