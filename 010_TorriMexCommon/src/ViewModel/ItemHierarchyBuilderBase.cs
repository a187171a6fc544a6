using System;
using System.Collections;
using System.Collections.Generic;
using TorriMex.Common.Utils;

namespace TorriMex.Common.ViewModel
{
    /// <summary>
    /// Builds a fresh HierarchyItemView tree on each Build, carrying collapsed and modified flags
    /// over from the previous tree. The flags are keyed by data in hash sets, so data items that
    /// compare equal share one entry.
    /// </summary>
    public abstract class ItemHierarchyBuilderBase : IItemHierarchyBuilder
    {
        /// <summary>
        /// Root of items (helper node)
        /// </summary>
        private HierarchyItemView root;

        /// Lists for holding hierarchy parents state (modified / collapsed) while hierarchybuilder
        /// is being rebuilt - this is NOT a permanent storage, and we clear after build is completed!
        private HashSet<object> collapsed;
        /// <summary>
        /// Both sets are cleared at the start of each Build, so they hold the last build's entries
        /// until the next one.
        /// </summary>
        private HashSet<object> modified;

        /// <summary>
        /// Predicate for selecting the sub-set of source items we can build a hierarchy for (see note below)
        /// </summary>
        private Predicate<object> filter;

        /// <summary>
        /// IMPORTANT NOTE ON THE filter
        /// If a filter is applied FILTERED OUT NODES ARE NOT INSERTED TO THE THE HIERARCHY! THIS IS CRUCIAL FOR THE REMOVE-REBUILD
        /// STRATEGY (see below) TO WORK!
        /// </summary>

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sourceCollection">Items source collection.</param>
        /// <param name="filter">Items filter predicate.</param>
        public ItemHierarchyBuilderBase(IEnumerableHierarchy sourceCollection, Predicate<object> filter)
        {
            // root stays null until the first Build, so the first build has no state to carry
            // over.
            this.root = null;
            this.SourceCollection = sourceCollection;
            this.collapsed = new HashSet<object>();
            this.modified = new HashSet<object>();
            this.filter = filter;
        }

        /// <summary>
        /// Items' source collection.
        /// </summary>
        protected IEnumerableHierarchy SourceCollection { get; private set; }

        /// Common "read-only" references needed for proper building of the hierarchy - assigned once set, before build process.
        /// Assigned in the Build() method.
        protected HierarchyView ItemsOwner { get; private set; }

        /// <summary>
        /// Holds per-state resetting logic - whether we are building hierachy for the first time or not.
        /// </summary>
        protected readonly AutoResetFlag IsInBatch = new AutoResetFlag();

        /// <summary>
        /// Hierarchy enumerator over the items (source collection).
        /// </summary>
        protected virtual IHierarchyTraversingEnumerator Enumerator => SourceCollection.GetHierarchyTraversingEnumerator();

        /// <summary>
        /// Build specific initialization.
        /// </summary>
        protected abstract void InitializeBuild();

        /// <summary>
        /// Returns an enumerable parent child items.
        /// </summary>
        /// <param name="parentItem">Parent item to return its child items.</param>
        /// <returns>Enumerable child items of the parent item.</returns>
        protected abstract IEnumerable GetChildItems(object parentItem);

        /// <summary>
        /// Initializes a newly created item. Sub-classes can use the callback to setup custom event handlings etc...
        /// </summary>
        /// <param name="item">Item to initialize.</param>
        protected abstract void InitializeNewItem(HierarchyItemView item);
        
        /// <summary>
        /// Creates a hierarchical structure for items.
        /// In order to create a new hierarchical structure, a new object is created to avoid causing side
        /// effects: if a structure already exists, and when it is GC'ed it causes side effects, and the new
        /// object we create also exists - changes to it will be also changes for the old, disposed structure.
        /// This would cause for instance a bug as:
        /// +   Start - study: Joint
        /// + study: Joint
        /// - + study: Shoulder
        ///     + PartialList.AllItems
        /// - Pressing on another side removes the rightside!!! This is because the old structure was not GC'ed
        /// and the current is side: left - and the only change made is that PartialList.AllItems was not removed from
        /// the leftside and was not added to the rightside.
        /// </summary>
        /// <param name="itemsOwner">Hierarchy owning the builder (could be used for building hierarchy template with respect to owning closed hierarchy).</param>
        public HierarchyItemView Build(HierarchyView itemsOwner)
        {
            // Set before InitializeBuild and the tree walk so subclasses can read it during both.
            ItemsOwner = itemsOwner;

            // Cleared first so that only the tree being replaced contributes state.
            collapsed.Clear();
            modified.Clear();

            // The old tree must be read before root is replaced below.
            if (root != null) // it is kind of awkward, but the root contains correct info. about state.
                SaveState(root);

            // Always a new root object. The previous tree is not reused, and the owner detaches
            // its own handlers from it.
            root = new HierarchyItemView(Enumerator.RootItem);

            // Runs after state is saved and the root exists, before any child is created.
            InitializeBuild();
            Build(root);
            return root;
        }

        /// <summary>
        /// Inserts a new item which already exists in the original collection and it was just inserted there.
        /// The new hierarchy item is created, initialized and inserted into the parent's children.
        /// </summary>
        /// <param name="item">Data object that was inserted.</param>
        /// <param name="parentHierarchyItem">Target hierarchy item into which the new item is being inserted (target to expand / insert child into)</param>
        /// <param name="indexWithinParent">Index of the new inserted item within the parents children collection</param>
        public virtual HierarchyItemView InsertItem(object item, HierarchyItemView parentHierarchyItem, int indexWithinParent)
        {
            // create new hierarchy item using virtual method (popup view needs special hierarchy item)
            var newHierarchyItem = CreateHierarchyItem(item);
            // The builder filter is not applied to inserted items. When this returns the new item
            // is in parentHierarchyItem.Children, which HierarchyView.InsertItem relies on for its
            // index arithmetic. indexWithinParent must be within 0..Children.Count.
            InitializeNewItem(newHierarchyItem);
            parentHierarchyItem.Children.Insert(indexWithinParent, newHierarchyItem);
            return newHierarchyItem;
        }

        /// <summary>
        /// Removes an item (hierarchy item wrapper) from the source collection.
        /// When children are not included in the removal, we "move" them to their parent's parent.
        ///
        /// Note that filter is not considered here - even though the item might exist in the item's hierarchy
        /// (it just might be filtered out of the flat strucuture), whatever it might be - it is still removed.
        /// </summary>
        /// <param name="removedItem">Item to remove.</param>
        /// <param name="includeChildren">When true removed item with children, otherwise we move children to removed item parent.</param>
        public virtual void RemoveItem(HierarchyItemView removedItem, bool includeChildren)
        {
            HierarchyItemView parent = removedItem.Parent;

            // Children are moved up before the item leaves its parent.
            if (!includeChildren)
                removedItem.MoveChildrenToParent();

            parent.Children.Remove(removedItem);
        }

        /// <summary>
        /// Saves the state of the collapsed and modified items recursively.
        /// </summary>
        /// <param name="parentItem">Root of the item to save its state.</param>
        internal void SaveState(HierarchyItemView parentItem)
        {
            // Walks descendants only; the root's own flags are not saved.
            foreach(HierarchyItemView child in parentItem.Children)
            {
                if (!child.IsExpanded)
                    collapsed.Add(child.Data);

                if (child.IsModified)
                    modified.Add(child.Data);
 
                SaveState(child);
            }
        }
        
        /// <summary>
        /// Builds a hierarchy of an item.
        /// </summary>
        /// <param name="parentItem">Item to build a hierarchy for.</param>
        private void Build(HierarchyItemView parentItem)
        {
            // A null child list ends the recursion for this item.
            IEnumerable childItems = GetChildItems(parentItem.Data);

            /// if no child items - we have an empty hierarchy.
            if (childItems == null) 
                return;
  
            foreach (object item in childItems)
            {
                /// If the item passes the filtering its inserted to the hierarchy.
                /// Otherwise its omitted from the hierarchy.
                if ((filter == null) || filter(item))
                {
                    // The subtree of a rejected item is never visited, so none of its descendants
                    // enter the tree.
                    HierarchyItemView itemContainer = AddItemToHierarchy(parentItem, item);

                    // Children are built before the saved flags are applied. Only collapse is
                    // restored; an item not in collapsed keeps the expansion CreateHierarchyItem
                    // gave it. No owner handlers are attached yet, so these changes leave the flat
                    // list alone.
                    Build(itemContainer);

                    if (collapsed.Contains(itemContainer.Data))
                        itemContainer.IsExpanded = false;

                    if (modified.Contains(itemContainer.Data))
                        itemContainer.IsModified = true;
                }
            }
        }

        /// <summary>
        /// Adds an item to its hierarchy - for the flattened collection we only use the original hierarchy (SourceCollection) - but
        /// the one we manipulate.
        /// </summary>
        /// <param name="parent">Parent item (in new hierarchy)</param>
        /// <param name="item">Item to add</param>
        private HierarchyItemView AddItemToHierarchy(HierarchyItemView parent, object item)
        {
            HierarchyItemView newItem = CreateHierarchyItem(item);
            // Initialized before it is attached to the parent, in the same order as InsertItem.
            InitializeNewItem(newItem);
            parent.Children.Add(newItem);
            return newItem;
        }

        /// <summary>
        /// Creates the item presenter for the process of building the hierarchy.
        /// </summary>
        /// <param name="item">Item to create an item presenter for.</param>
        /// <returns>Item presenter for the specified item.</returns>
        protected virtual HierarchyItemView CreateHierarchyItem(object item)
        {
            // Overridable so subclasses can supply their own item type, for both Build and
            // InsertItem.
            return new HierarchyItemView(item);
        }

        /// <summary>
        /// Prepares the builder for all hierarchy modifications - e.g: all modifications done between:
        /// using(BatchOperation()) might require either a full rebuild, or not (e.g: removal of a collection of ALs from 
        /// a hierarchy item in PatientInfoView should work with a batch-operation aware hierarchy item in a fast manner - do not rebuild
        /// for each remove).
        /// </summary>
        public virtual IDisposable BatchOperation()
        {
            // HierarchyView.RemoveRange wraps its removals in a using block over this.
            return IsInBatch.Set();
        }
    }
}
