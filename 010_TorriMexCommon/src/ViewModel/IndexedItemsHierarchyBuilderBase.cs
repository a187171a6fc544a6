namespace TorriMex.Common.ViewModel
{
    using System;

    /// <summary>
    /// This builder builds indexes for displayed hierarchy items according to a given indexing strategy
    /// </summary>
    public abstract class IndexedItemsHierarchyBuilderBase : ItemHierarchyBuilderBase
    {
        /// <summary>
        /// Stateful counter shared by the initial build and every later renumbering, so it must be
        /// reset before each full pass.
        /// </summary>
        private IIndexingStrategy indexingStrategy;

        /// <summary>
        /// Default is always selectable
        /// Must be set before call to GetHierarchyRoot()
        /// </summary>
        public Predicate<object> CanSelectItem { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sourceCollection">"Raw" source collection of items/is used to propagate source collection changes</param>
        /// <param name="filter">A filter predicate that indicates whether an items (and its sub-tree) <br />should be excluded from the hierarchy</param>
        /// <param name="indexingStrategy">An object that builds the indexes according to certain predefined strategy</param>
        public IndexedItemsHierarchyBuilderBase(IEnumerableHierarchy sourceCollection, Predicate<object> filter, IIndexingStrategy indexingStrategy)
            : base(sourceCollection, filter)
        {
            this.indexingStrategy = indexingStrategy;
        }

        /// <summary>
        /// Called once before building starts
        /// </summary>
        protected override void InitializeBuild()
        {
            indexingStrategy.Reset();
        }

        /// <summary>
        /// Called by derivatives after creating an item view
        /// </summary>
        /// <param name="item">The item view item to initialize</param>
        protected override void InitializeNewItem(HierarchyItemView item)
        {
            // Set the item's DisplayIndex
            SetDisplayIndex(item);

            // Check whether item is selectable
            if (!item.IsHeader && CanSelectItem != null)
            {
                // Headers keep whatever CanBeSelected they already have, and with no predicate set
                // every item keeps its default.
                item.CanBeSelected = CanSelectItem(item.Data);
            }
        }

        /// <summary>
        /// Called by derivatives when inserting a new item
        /// </summary>
        /// <param name="item">Item to set display index for</param>
        protected virtual void SetDisplayIndex(HierarchyItemView item)
        {
            item.DisplayIndex = indexingStrategy.GetNextIndex(item);
        }

        /// <summary>
        /// Inserts an new data item into a given location and recalculate display indexes
        /// </summary>
        /// <param name="newItem">Item to insert</param>
        /// <param name="parentHierarchyItem">The parent hierarchy item</param>
        /// <param name="indexInParent">Index in parent hierarchy item</param>
        /// <returns>Inserted hierarchy item</returns>
        public override HierarchyItemView InsertItem(object newItem, HierarchyItemView parentHierarchyItem, int indexInParent)
        {
            if (parentHierarchyItem == null)
            {
                throw new ArgumentNullException("parentHierarchyItem");
            }

            // An index past the end is clamped so the item is appended, e.g. index 7 with 3
            // children becomes 3.
            if (indexInParent > parentHierarchyItem.Children.Count) 
            {
                indexInParent = parentHierarchyItem.Children.Count;
            }

            HierarchyItemView hierarchyItem = base.InsertItem(newItem, parentHierarchyItem, indexInParent);
            // Inserting shifts the numbers of all later items, so the whole tree under the root is
            // renumbered, not just the new item.
            UpdateDisplayIndex(hierarchyItem.HierarchyRoot);
            return hierarchyItem;
        }

        /// <summary>
        /// Removes a data item from a the hierarchy, recalculate the display index values and marking it for refresh
        /// </summary>
        /// <param name="removedItem">Item to remove</param>
        /// <param name="includeChildren">True to remove the item's subtree as well</param>
        public override void RemoveItem(HierarchyItemView removedItem, bool includeChildren)
        {
            if (removedItem == null)
            {
                throw new ArgumentNullException("parentHierarchyItem");
            }
            // Read before the base call so that the renumbering below walks the tree the item
            // belonged to.
            HierarchyItemView removedItemHierarchyRoot = removedItem.HierarchyRoot;
            base.RemoveItem(removedItem, includeChildren);
            // While a batch is open, removals leave the indexes as they are; insertions still
            // renumber straight away.
            if (!IsInBatch.IsSet)
            {
                UpdateDisplayIndex(removedItemHierarchyRoot);
            }
        }

        /// <summary>
        /// Updates the display indexes for the item tree with the applied filtering criteria
        /// </summary>
        /// <param name="hierarchyRoot">Root of item tree to filter and update</param>
        protected virtual void UpdateDisplayIndex(HierarchyItemView hierarchyRoot)
        {
            var enm = hierarchyRoot.GetTreeEnumerator();
            // The criteria accepts everything, so the walk visits every node and numbering follows
            // the full tree order.
            enm.Criteria = (item => { return true; });
            // Restarts the count at the strategy's start index, e.g. with a start of 1, three
            // indexed items become 1, 2, 3.
            indexingStrategy.Reset();
            while (enm.MoveNext())
            {
                SetDisplayIndex(enm.Current);
            }
        }
    }
}
