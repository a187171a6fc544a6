using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using TorriMex.Common.Utils.Trees;
using log4net;
using System.Collections.Specialized;
// using TorriMex.Common.Models; (no such namespace; nothing of it is used here)
using TorriMex.Common.Utils;
using System;


namespace TorriMex.Common.ViewModel
{

    /// <summary>
    /// View over a hierarchical data set.
    /// </summary>
    public class HierarchyView : CollectionViewBase, IEditableCollectionView, IGroupsNavigator, IHierarchyView
    {
        /// <summary>
        /// Fires when an item is about to be expanded. 
        /// </summary>
        public event EventHandler<ItemExpansionChangedEventArgs> ItemExpanding;

        /// <summary>
        /// Fires after an item has been expanded.
        /// </summary>
        public event EventHandler<ItemExpansionChangedEventArgs> ItemExpanded;

        /// <summary>
        /// Fires when an item is about to be collapsed.
        /// </summary>
        public event EventHandler<ItemExpansionChangedEventArgs> ItemCollapsing;
        
        /// <summary>
        /// Fires after an item has been collapsed.
        /// </summary>
        public event EventHandler<ItemExpansionChangedEventArgs> ItemCollapsed;
        
        /// <summary>
        /// Fires when an item in the hierarchy changes (isnert / remove).
        /// </summary>
        public event EventHandler<HierarchyChangedEventArgs> HierarchyChanged;

        /// <summary>
        /// Default protected constructor.
        /// </summary>
        protected HierarchyView() : base()
        {
            // visibleItems is a plain List, so the ListCollectionView cannot see changes made to
            // it directly. Every edit to visibleItems is followed by a Refresh of
            // visibleItemsView, or by RefreshView, before consumers are notified.
            visibleItems = new List<HierarchyItemView>();
            visibleItemsView = new ListCollectionView(visibleItems);

            // This must run after visibleItemsView exists. Currency changes of the inner view are
            // relayed as this view's own CurrentChanging and CurrentChanged.
            RegisterEventHandlers();
        }

        private readonly static log4net.ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Constructs a hierarchical view over a specified source, using the specified hierarchy builder to
        /// build the items' hierarchy.
        /// <param name="hierarchyBuilder">Items' hierarchy builder.</param>
        /// </summary>
        public HierarchyView(IItemHierarchyBuilder hierarchyBuilder) : this()
        {
            // Set before Refresh. Group navigation calls IsGroupPredicate without a null check,
            // and the protected constructor leaves it unset, so subclasses using that constructor
            // must assign it themselves.
            IsGroupPredicate = item => false; // by default, only flat view, no groups.

            this.hierarchyBuilder = hierarchyBuilder;

            // hierarchyBuilder has to be assigned before this, since the rebuild in DoRefresh
            // calls hierarchyBuilder.Build.
            Refresh();
        }

        /// <summary>
        /// Adds event handlers to the items' hierarchy.
        /// </summary>
        private void RegisterEventHandlers()
        {
            visibleItemsView.CurrentChanging += visibleItemsView_CurrentChanging;
            visibleItemsView.CurrentChanged += visibleItemsView_CurrentChanged;
            ((INotifyPropertyChanged)visibleItemsView).PropertyChanged += VisibleItemsView_PropertyChanged;
        }

        /// <summary>
        /// Handles property changed of the visible items view.
        /// </summary>
        private void VisibleItemsView_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Lets bindings on this view see property changes raised by the inner view, such as
            // those for currency.
            OnPropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Unregisters all event handlers of the items hierarchy.
        /// </summary>
        public override void UnregisterEventHandlers()
        {
            base.UnregisterEventHandlers();

            visibleItemsView.CurrentChanging -= visibleItemsView_CurrentChanging;
            visibleItemsView.CurrentChanged -= visibleItemsView_CurrentChanged;
            // Detaches the item handlers of the current tree, the same walk DoRefresh does before
            // it replaces the root.
            UnregisterHierarchyEventHandlers(RootItem);
        }

        /// <summary>
        /// Relays CurrentChanging event.
        /// </summary>
        void visibleItemsView_CurrentChanging(object sender, CurrentChangingEventArgs e)
        {
            OnCurrentChanging(e);
        }

        /// <summary>
        /// Relays current changed event.
        /// </summary>
        void visibleItemsView_CurrentChanged(object sender, EventArgs e)
        {
            OnCurrentChanged();
        }

        /// <summary>
        /// Hidden helper node returned by the builder. It is never in visibleItems; its children
        /// form the top level of the flat list. A new object replaces it on every DoRefresh.
        /// </summary>
        protected HierarchyItemView RootItem { get; private set; }

        /// <summary>
        /// All visible items.
        /// </summary>
        public List<HierarchyItemView> VisibleItems { get { return visibleItems; } }

        /// <summary>
        /// Re-builds the items - clears any hierarchy and filters currently in use, and re-builds
        /// the hierarchy from the source collection.
        /// </summary>
        protected override void DoRefresh()
        {
            if (RootItem != null)
            {
                UnregisterHierarchyEventHandlers(RootItem); // if we have an existing root, we need to remove its event listeners so the
                                                      // object will no longer be reachable and will be cleaned-up.
            }

            // Build returns a new tree on each call. The builder copies collapsed and modified
            // flags from the previous tree by data, so expansion survives the rebuild.
            RootItem = hierarchyBuilder.Build(this);

            /// Initialize the flattened collection - only visible items appear here, and when they appear they appear
            /// in their flattened order - ready for display. I.e.: no need to rearrange according to filter is needed,
            /// the filter simply chooses which items should be moved between the original collection and the flattened one.
            visibleItems.Clear();

            // first is root item, which is not visible.
            InsertVisibleChildren(RootItem);
            // Handlers are attached only after the builder has finished. This way the collapsed
            // state it restores while building does not reach HandleItemExpansionChange and change
            // the flat list a second time.
            RegisterHierarchyEventHandlers();

            // take a snapshot of the current editing state, so we can re-activate it
            // we reason that we need to restore the edit so long as the value of CurrentPosition doesn't change
            // (as long as it hasn't changed then we should be able to restore the edit state as well)
            bool isEditing = visibleItemsView.IsEditingItem;
            // The position is read before the edit is cancelled and before the inner Refresh,
            // since both can move currency.
            int currentPosition = visibleItemsView.CurrentPosition;
            object editItem = visibleItemsView.CurrentEditItem;

            // ListCollectionView.Refresh throws while an EditItem transaction is open, so the edit
            // is cancelled first and re-opened below.
            if (isEditing)
                visibleItemsView.CancelEdit();

            // The inner refresh and repositioning run with this view's events held back. Consumers
            // learn of the rebuild from the single Reset raised at the end.
            using (EventsDisabler())
            {
                visibleItemsView.Refresh();

                // re-establish the currently active item
                if (currentPosition != -1 && (visibleItemsView.Count > currentPosition) && !visibleItemsView.MoveCurrentToPosition(currentPosition))
                {
                    // Reached only when the old position is still within the new count but the
                    // move fails. Example: position 5 with 3 items left does nothing here, leaving
                    // currency where the inner Refresh put it.
                    visibleItemsView.MoveCurrentToLast();
                }                
            }


            /// Preserve the edit mode - if we were editing before the refresh and are still current
            /// then re-turn edit mode on
            if (isEditing)
            {
                // The rebuilt tree holds new wrappers, so the edited data is looked up again. The
                // inner view is used because the inner CancelEdit above bypassed the overrides.
                visibleItemsView.EditItem(FindHierarchyItemByData(((HierarchyItemView)editItem).Data));
            }


            // fire a final (bulky) changed notification, so consumers know to refresh.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }


        /// <summary>
        /// Re-reads visibleItems into the inner view and raises Reset. It is used after direct
        /// changes to visibleItems, since the inner view does not track that list itself.
        /// </summary>
        public override void RefreshView()
        {
            visibleItemsView.Refresh();
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Registers all items in the hierarchy.
        /// </summary>
        private void RegisterHierarchyEventHandlers()
        {
            // Every item in the tree gets the handler, including items under collapsed parents, so
            // expanding any of them is picked up.
            RootItem.ForEach(hierarchyItem => { RegisterHierarchyItemEventHandlers(hierarchyItem); });
        }

        /// <summary>
        /// Registers a single items in the hierarchy.
        /// </summary>
        /// <param name="hierarchyItem">Item in the hierarchy to register.</param>
        protected virtual void RegisterHierarchyItemEventHandlers(HierarchyItemView hierarchyItem)
        {
            // Overrides must stay paired with UnregisterHierarchyItemEventHandlers. A handler left
            // attached keeps an old tree reachable after a rebuild.
            hierarchyItem.PropertyChanged += Item_PropertyChanged;
        }

        /// <summary>
        /// Unregisters all items in the hierarchy.
        /// </summary>
        private void UnregisterHierarchyEventHandlers(HierarchyItemView rootItem)
        {
            rootItem.ForEach(hierarchyItem => { UnregisterHierarchyItemEventHandlers(hierarchyItem); });
        }

        /// <summary>
        /// Unregisters all items in the hierarchy.
        /// </summary>
        protected virtual void UnregisterHierarchyItemEventHandlers(HierarchyItemView hierarchyItem)
        {
            hierarchyItem.PropertyChanged -= Item_PropertyChanged;
        }

        /// <summary>
        /// Inserts the item's children.
        /// </summary>
        /// <param name="item">Item to insert its children.</param>
        /// <returns>Number of items inserted to the collection.</returns>
        private int InsertVisibleChildren(HierarchyItemView item)
        {
            int inserted = 0;
            if (item.IsVisible && item.IsExpanded && (item.Children.Count > 0))
            {
                // The root is never in visibleItems, so IndexOf returns -1 for it and the
                // top-level items are inserted from index 0.
                inserted = InsertVisibleChildren(item, visibleItems.IndexOf(item));
                // Raised whenever items are inserted, not only when the list goes from empty to
                // non-empty.
                OnPropertyChanged(nameof(IsEmpty));
            }

            return inserted;
        }

        /// <summary>
        /// Inserts the item's children.
        /// </summary>
        /// <param name="item">Item to insert its children.</param>
        /// <param name="itemVisibleIndex">Index of the item in the flattened leaves list.</param>
        /// <returns>Number of items inserted to the collection.</returns>
        private int InsertVisibleChildren(HierarchyItemView item, int itemVisibleIndex)
        {
            // On entry itemVisibleIndex is the parent's position; the first child goes right after
            // it.
            itemVisibleIndex++; // move after parent item - we know next position is where first child is located.
            int insertionStartIndex = itemVisibleIndex;
            visibleItems.InsertRange(itemVisibleIndex, item.Children);

            // Example: parent at 2 with children A and B, where A is expanded with A1 and A2. A
            // and B go in at 3 and 4. The recursive call for A puts A1 and A2 at 4 and 5 and
            // returns 2, which moves B to 6 and the index to 6, B's position. After B the index is
            // 7, so 4 items are reported.
            foreach (HierarchyItemView child in item.Children)
            {
                // Descendants are checked only for expansion, not IsVisible. Each recursive call
                // starts from the child's own position.
                if (child.IsExpanded && (child.Children.Count > 0))
                    itemVisibleIndex += InsertVisibleChildren(child, itemVisibleIndex);

                itemVisibleIndex++;
            }

            // Counts the children plus every descendant inserted under them.
            return itemVisibleIndex - insertionStartIndex;
        }

        /// <summary>
        /// Removes all the item's children.
        /// </summary>
        /// <param name="item">Item to return its visible children count.</param>
        /// <returns>Number of removed items.</returns>
        private int RemoveInvisibleChildren(HierarchyItemView item)
        {
            // Removes the run of visibleItems between item and the next item that is not its
            // descendant. Example: [P, A, A1, A2, B], collapsing A: B is at 4 and removal starts
            // at 2, so 2 items are removed.
            HierarchyItemView nextVisibleItem = NextVisibleNonChildItem(item);
            // Indices are into visibleItems, which holds every item under expanded parents
            // regardless of Filter. A subtree is therefore one contiguous run there.
            int nextIdx = visibleItems.IndexOf(item) + 1; // start of removal process
            int nItemsToRemove;

            // if the collapsed item has a visible item following it - remove up until this item.
            // if not - remove from removal start point up until end of visible items.
            if (nextVisibleItem == null)
                nItemsToRemove = visibleItems.Count - nextIdx;
            else
                nItemsToRemove = visibleItems.IndexOf(nextVisibleItem) - nextIdx;

            visibleItems.RemoveRange(visibleItems.IndexOf(item) + 1, nItemsToRemove);
            OnPropertyChanged(nameof(IsEmpty));

            return nItemsToRemove;
        }

        /// <summary>
        /// Returns the next visible non-cild item.
        /// </summary>
        /// <param name="item">Item to return its visible count(.</param>
        /// <returns>Visible item data.</returns>
        private HierarchyItemView NextVisibleNonChildItem(HierarchyItemView item)
        {
            // Walks upward until a following sibling exists under an expanded parent. Null means
            // item is in the last subtree, so removal runs to the end of the list.
            if (item == null)
                return null;

            var parent = item.Parent;
            if (parent == null)
                return null;

            if (!parent.IsExpanded)
            {
                if (parent.IsVisible)
                {
                    // if reached the root item, there isn't another visible item.
                    if ((object)parent == RootItem)
                        return null;

                    return parent;
                }

                return NextVisibleNonChildItem(parent); // parent node is invisible because of its parent invisibility.
            }

            // Siblings come from parent.Children, the full tree, not from visibleItems.
            int itemIndex = parent.Children.IndexOf(item);
            if (itemIndex < (parent.Children.Count - 1)) // if not the last child
            {
                // found the next sibling
                return parent.Children[itemIndex + 1];
            }

            // reached end of siblings, next is found by parent.
            return NextVisibleNonChildItem(parent);
        }

        /// <summary>
        /// Expands the item's hierarchy.
        ///
        /// IMPORTANT: No need to move current if it is a descendant of the item about to be expanded.
        /// </summary>
        /// <param name="itemToExpand">Item to expand its hierarchy.</param>
        public virtual void Expand(object itemToExpand)
        {
            // Accepts a wrapper or a data object; data is resolved to the first matching wrapper,
            // and no match does nothing. Only the flag is set here. HandleItemExpansionChange
            // updates the flat list when the item raises its IsExpanded change.
            if (!(itemToExpand is HierarchyItemView))
                itemToExpand = FindHierarchyItemByData(itemToExpand);

            if (itemToExpand != null)
                ((HierarchyItemView)itemToExpand).IsExpanded = true;
        }

        /// <summary>
        /// Expands the currently selected item.
        /// </summary>
        public virtual void ExpandCurrentItem()
        {
            // visibleItems holds only HierarchyItemView objects, so the inner view's current item
            // is always one.
            if (visibleItemsView.CurrentItem != null)
                ((HierarchyItemView)visibleItemsView.CurrentItem).IsExpanded = true;
        }

        /// <summary>
        /// Collapses current item.
        /// </summary>
        /// <param name="itemToCollapse">Item to collapse its hierarchy.</param>
        public virtual void Collapse(object itemToCollapse)
        {
            // Same resolution as Expand; the collapse itself happens in HandleItemExpansionChange.
            if (!(itemToCollapse is HierarchyItemView))
                itemToCollapse = FindHierarchyItemByData(itemToCollapse);

            if (itemToCollapse != null)
                ((HierarchyItemView)itemToCollapse).IsExpanded = false;
        }

        /// <summary>
        /// Collapses the currently selected item.
        /// </summary>
        public virtual void CollapseCurrentItem()
        {
            if (visibleItemsView.CurrentItem != null)
                ((HierarchyItemView)visibleItemsView.CurrentItem).IsExpanded = false;            
        }

        /// <summary>
        /// Ensures the specified item visibility - by expanding its parent hierarchy.
        /// </summary>
        /// <param name="item">Item to ensure its visibility.</param>
        public virtual void EnsureVisibility(object item)
        {
            // Data is resolved to the first wrapper holding equal data.
            EnsureVisibility(FindHierarchyItemByData(item));
        }

        /// <summary>
        /// Ensures the specified item visibility - by expanding its parent hierarchy.
        /// </summary>
        /// <param name="item">Item to ensure its visibility.</param>
        private void EnsureVisibility(HierarchyItemView item)
        {
            // Expanding an item that is not visible inserts nothing, because InsertVisibleChildren
            // checks IsVisible. Working bottom up, the flags on hidden ancestors are set first.
            // The first visible ancestor to expand then inserts the whole expanded chain in one
            // pass.
            if (item.IsVisible)
                return;

            if (!item.Parent.IsExpanded)
                item.Parent.IsExpanded = true;

            EnsureVisibility(item.Parent);
        }

        public bool ResetEnumerator { get; set; }

        /// <summary>
        /// Handles change in any of the items in the hierarchy.
        /// </summary>
        /// <param name="sender">The item which reports change.</param>
        /// <param name="e">Event arguments.</param>
        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only HierarchyItemView instances are subscribed, so the cast holds.
            HierarchyItemView item = (HierarchyItemView)sender;

            HandleItemPropertyChange(item, e);            
        }

        /// <summary>
        /// Overrides should call this to keep expansion handling. Other property names are ignored
        /// here.
        /// </summary>
        protected virtual void HandleItemPropertyChange(HierarchyItemView changedItem, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                    // Collapse / expand change indication.
                case nameof(HierarchyItemView.IsExpanded):
                    HandleItemExpansionChange(changedItem);
                    break;
            }
        }

        /// <summary>
        /// Handles item expansion / collapse event.
        /// 
        /// IMPORTANT: Current handling is pretty simple: after the insert / remove operations are done
        /// we refresh the view (build the filtered flat collection), and then move to the last non-null current
        /// we have.
        /// </summary>
        /// <param name="changedItem">Item which item expansion status changed.</param>
        private void HandleItemExpansionChange(HierarchyItemView changedItem)
        {
            // Current is captured before the flat list changes, since collapsing can remove it.
            HierarchyItemView lastCurrentItem = (HierarchyItemView)visibleItemsView.CurrentItem;
            EventHandler<ItemExpansionChangedEventArgs> itemChangedHandler = null;

            // The flag has already changed when this runs. ItemExpanding and ItemCollapsing
            // therefore fire after IsExpanded is set but before visibleItems is updated.
            if (changedItem.IsExpanded) // item is about to be expanded
            {
                OnItemEvent(ItemExpanding, changedItem);

                InsertVisibleChildren(changedItem);
                itemChangedHandler = ItemExpanded;
            }
            else    // item about to be collapsed.
            {                
                OnItemEvent(ItemCollapsing, changedItem);

                // Must run before RefreshView, because it relies on the collapsed subtree still
                // being in visibleItems.
                RemoveInvisibleChildren(changedItem);

                itemChangedHandler = ItemCollapsed;

                // If current was inside the collapsed subtree, climb to the nearest visible
                // ancestor so current stays near its old place.
                while (lastCurrentItem != null)
                {
                    if (lastCurrentItem.IsVisible)
                        break;

                    lastCurrentItem = lastCurrentItem.Parent;
                }
            }

            // Also raises a Reset, which reaches consumers before the ItemExpanded or
            // ItemCollapsed event below.
            RefreshView();

            if ((lastCurrentItem != null) && (visibleItemsView.IndexOf(lastCurrentItem) > 0) && lastCurrentItem.IsVisible)
            {
                /// Very (very) important:
                /// We move current to the item. Why? Well we need to move current BEFORE we are raising
                /// (the expand / collapse) evnet so the items presenter will get the changed event BEFORE it gets the
                /// expanded / collapsed event. If this order is not met, the items presenter changed event handler
                /// will clear current after the expanded notification has been forwarded from the HierarchyView to the (grid
                /// view / list view).
                MoveCurrentTo(lastCurrentItem);
            }


            OnItemEvent(itemChangedHandler, changedItem);
        }
        
        /// <summary>
        /// Raises the appropriate item expansion change event.
        /// </summary>
        /// <param name="handler">Handler to raise event for.</param>
        /// <param name="item">Item that changed</param>
        private void OnItemEvent(EventHandler<ItemExpansionChangedEventArgs> handler,
                                 HierarchyItemView item)
        {
            if (handler != null)
                handler(this, new ItemExpansionChangedEventArgs(item));
        }

        #region Methods

        /// <summary>
        /// Finds the index of an object in the view.
        /// </summary>
        /// <param name="item">Item to return its index.</param>
        /// <returns>Index of the item in the view.</returns>
        public override int IndexOf(object item)
        {
            if (!(item is HierarchyItemView))
                item = new HierarchyItemView(item);

            // Copies the filtered view into a list on each call, so the cost is linear in the
            // visible count. The result is a position in the filtered view.
            return visibleItemsView.Cast<HierarchyItemView>().ToList().IndexOf((HierarchyItemView)item);
        }

        /// <summary>
        /// Determines the index of the first item found to match a condition.
        /// </summary>
        /// <param name="startIndex">The starting index for the search.</param>
        /// <param name="count">The number of items to search.</param>
        /// <param name="match">The System.Predicate<T> delegate that defines the condition of the item to search for.</param>
        /// <returns>The index of the first item found to match the condition specified by match.</returns>
        public override int FindIndex(int startIndex, int count, Predicate<object> match)
        {
            // Indices are positions in the filtered view, not in visibleItems.
            return visibleItemsView.Cast<HierarchyItemView>().ToList().FindIndex(startIndex, count, match);
        }

        /// <summary>
        /// Determines the index of the last item found to match a condition.
        /// </summary>
        /// <param name="match">The System.Predicate<T> delegate that defines the condition of the item to search for.</param>
        /// <returns>The index of the first item found to match the condition specified by match.</returns>
        public override int FindLastIndex(Predicate<Object> match)
        {
            return visibleItemsView.Cast<HierarchyItemView>().ToList().FindLastIndex(match);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Filtering is delegated to the inner view. Sorting is refused because the display order
        /// is the depth-first order of the tree.
        /// </summary>
        public override bool CanFilter { get { return true; } }
        public override bool CanSort { get { return false; } }

        /// <summary>
        /// Current position in the view, ranging from -1 to view's current count - 1.
        /// Returns -1 if current comes before the first item, or view is empty.
        /// </summary>
        public override int CurrentPosition { get { return visibleItemsView.CurrentPosition; } }        

        /// <summary>
        /// Current item in the view.
        /// </summary>
        public override object CurrentItem { get { return visibleItemsView.CurrentItem; } }

        /// <summary>
        /// Current hierarchy item (System item) in the view.
        /// </summary>
        protected HierarchyItemView CurrentHierarchyItem { get { return (HierarchyItemView)CurrentItem; } }

        /// <summary>
        /// Calculates the data of current item in the view.
        /// </summary>
        public object CurrentDataItem => CurrentHierarchyItem != null ? CurrentHierarchyItem.Data : null;

        /// <summary>
        /// Returns a filter predicate of the view, whereas the actual filter is composed of all the filters in the filter dictionary
        /// stored within the collection view.
        /// </summary>
        public override Predicate<object> Filter
        {
            get
            {
                return visibleItemsView.Filter;
            }
            set
            {
                // The filter acts on the inner view only. visibleItems keeps filtered-out items,
                // so the index arithmetic for expand, collapse and insert does not depend on it.
                visibleItemsView.Filter = value;
            }
        }

        /// <summary>
        /// Returns an object enumerator over the view.
        /// </summary>
        public override System.Collections.IEnumerator GetEnumerator()
        {
            // Yields the HierarchyItemView wrappers that pass Filter, not data objects.
            return ((System.Collections.IEnumerable)visibleItemsView).GetEnumerator();
        }

        /// <summary>
        /// Returns an item at a specified index.
        /// </summary>
        /// <param name="index">Index to return item at.</param>
        public virtual object GetItemAt(int index)
        {
            return visibleItemsView.GetItemAt(index);
        }
        
        /// <summary>
        /// Finds a hierarchy item by its data item.
        /// </summary>
        /// <param name="itemData">Data item of the hierarchy item to search for.</param>
        /// <returns>A hierarchy item having the specified data element.</returns>
        protected virtual HierarchyItemView FindHierarchyItemByData(object itemData)
        {
            // A wrapper is returned as is, without checking that it belongs to this tree.
            if (itemData is HierarchyItemView)
                return (HierarchyItemView) itemData;

            // The same data can sit under more than one parent, and only the first match in
            // traversal order is returned. This is why MoveCurrentTo avoids this lookup for
            // wrappers.
            return RootItem.TraverseUntil(item => item.Data.Equals(itemData));
        }

        /// <summary>
        /// Finds the hierarchy item whose data item (not hierarchy item!) matches a given predicate - breadth first.
        /// </summary>
        /// <param name="predicate">Predicate for finding a matched (data) item in the hierarchy.</param>
        /// <returns>Data item matching criteria.</returns>
        protected HierarchyItemView FindFirst(Predicate<object> predicate)
        {
            return RootItem.TraverseUntil(hierarchyItem => predicate(hierarchyItem.Data));
        }                

        /// <summary>
        /// Finds the grouping item for a (data) item. 
        /// </summary>
        /// <param name="itemData">Data item to return its grouping item.</param>
        /// <returns>Grouping item of a data item.</returns>
        protected HierarchyItemView FindGroupingItem(object itemData) 
        {
            HierarchyItemView missing = FindHierarchyItemByData(itemData);
            // A group is its own grouping item; any other item resolves to its direct parent.
            if (IsGroupPredicate(itemData))
                return missing;

            return missing.Parent;
        }

        /// <summary>
        /// Finds the next grouping node (item).
        /// </summary>
        /// <param name="node">Node to start from, if null, the first grouping item is returned.</param>
        /// <param name="bSearchBackwards">If true search previous group, otherwise, search forward group.</param>
        /// <returns>Next grouping node (item). </returns>
        protected HierarchyItemView FindNextGroup(HierarchyItemView node, bool bSearchBackwards)
        {
            // Searches the whole tree, including items under collapsed parents, and tests
            // IsGroupPredicate against data, not wrappers. A null node starts from the first item.
            IEnumerator<HierarchyItemView> e = GetHierarchyEnumerator(IsGroupPredicate, node, bSearchBackwards);
            if (e.MoveNext())
                return e.Current;

            return null;
        }

        public override bool MoveCurrentTo(object obj)
        {
            // Null clears the current item.
            if (obj == null)
                return visibleItemsView.MoveCurrentTo(null);

            // Note
            // we do not go through FindHierarchyItemByData(obj), because we might get a different HierarchyItemView that contains the same data
            // but might have different parent (i.e. the parents have the same data but different parents!).
            var theObj = obj as HierarchyItemView;
            if (theObj == null)
                theObj = FindHierarchyItemByData(obj);

            if (log.IsDebugEnabled)
            {
                log.Debug($"Moving current to {obj}");
                log.LogStackTrace(log4net.Core.Level.Finest, 10u, 1);
            }

            return visibleItemsView.MoveCurrentTo(theObj);
        }

        public override bool MoveCurrentToFirst()
        {
            log.Debug("Moving current to first");
            return visibleItemsView.MoveCurrentToFirst();
        }

        public override bool MoveCurrentToLast()
        {
            log.Debug("Moving current to last");
            return visibleItemsView.MoveCurrentToLast();
        }

        public override bool MoveCurrentToNext()
        {
            log.Debug("Moving current to next");
            return visibleItemsView.MoveCurrentToNext();
        }

        public override bool MoveCurrentToPosition(int position)
        {
            log.Debug($"Moving current to position {position}");
            return visibleItemsView.MoveCurrentToPosition(position);
        }

        public override bool MoveCurrentToPrevious()
        {
            log.Debug("Moving current to previous");
            return visibleItemsView.MoveCurrentToPrevious();
        }

        /// <summary>
        /// Predicate to test whether a generic iterated item, is an item group (the backing data element is a TGroupType object).
        /// 
        /// Sub-classes who want to support item grouping, must override this predicate.
        /// </summary>
        public virtual Predicate<object> IsGroupPredicate { get; set; }

        /// <summary>
        /// Moves a specified collection view to the next grouping item.
        /// </summary>
        /// <param name="itemsView">Items view to use when calculating the next group.</param>
        public virtual bool MoveCurrentToNextGroup(ICollectionView itemsView)
        {
            object groupItem = GetNextGroup(itemsView);
            // Returns false when there is no further group, or when itemsView does not contain the
            // group found, such as one under a collapsed parent.
            return ((groupItem != null) && itemsView.MoveCurrentTo(groupItem));
        }

        /// <summary>
        /// Returns the next group.
        /// </summary>
        /// <param name="itemsView">Items view to use when calculating the next group.</param>
        /// <returns>Next group.</returns>
        public virtual object GetNextGroup(ICollectionView itemsView)
        {
            // itemsView must hold HierarchyItemView items. A null current item starts the search
            // from the beginning.
            return FindNextGroup((HierarchyItemView)itemsView.CurrentItem, false);
        }

        /// <summary>
        /// Moves to the previous group in a specified items view.
        /// </summary>
        /// <param name="itemsView">ItemsView to move to the previous group if possible in the given order.</param>
        public virtual bool MoveCurrentToPreviousGroup(ICollectionView itemsView)
        {
            object groupItem = GetPreviousGroup(itemsView);
            return ((groupItem != null) && itemsView.MoveCurrentTo(groupItem));
        }

        /// <summary>
        /// Returns the previous group.
        /// </summary>
        /// <param name="itemsView">Items view to use when calculating the next previous group.</param>
        /// <returns>Previous group.</returns>
        public virtual object GetPreviousGroup(ICollectionView itemsView)
        {
            return FindNextGroup((HierarchyItemView)itemsView.CurrentItem, true);
        }

        /// <summary>
        /// Is current after last - can be used in combination with
        /// moving to next / previous to move the view afterwards.
        /// </summary>
        public override bool IsCurrentAfterLast { get { return visibleItemsView.IsCurrentAfterLast; } }

        /// <summary>
        /// Is current before first - can be used in combination with
        /// moving to next / previous to move the view afterwards.
        /// </summary>
        public override bool IsCurrentBeforeFirst { get { return visibleItemsView.IsCurrentBeforeFirst; } }

        /// <summary>
        /// Cultural details of the collection view.
        /// </summary>
        public override System.Globalization.CultureInfo Culture { get { return visibleItemsView.Culture; } set { visibleItemsView.Culture = value; } }

        /// <summary>
        /// An enumerable source collection.
        /// </summary>
        public override System.Collections.IEnumerable SourceCollection { get { return visibleItems; } }

        /// <summary>
        /// Is the view empty.
        /// </summary>
        public override bool IsEmpty { get { return visibleItemsView.IsEmpty; } }

        /// <summary>
        /// Checks whether a specified item exists in the view
        /// </summary>
        /// <returns>True if item exists in the view, false otherwise.</returns>
        public override bool Contains(object item)
        {
            // Looks through the whole tree, so this can be true for an item hidden by collapse or
            // Filter even though IndexOf is -1 for it. Null is never contained.
            if (item != null)
            {
                if (item is HierarchyItemView)
                    item = ((HierarchyItemView)item).Data;

                return FindHierarchyItemByData(item) != null;
            }

            return false;
        }

        /// <summary>
        /// Number of items in the view.
        /// </summary>
        public override int Count { get { return visibleItemsView.Count; } }

        #region Edit / add items

        public virtual object AddNew()
        {
            // CanAddNew is false, so callers that check it never get here.
            throw new NotImplementedException("HierarchyView does not implement the AddNew() method.");
        }

        public virtual bool CanAddNew { get { return false; } }

        public virtual bool CanCancelEdit { get { return true; } }

        public virtual bool CanRemove { get { return true; } }

        public virtual void CancelEdit()
        {
            visibleItemsView.CancelEdit();
        }

        public virtual void CancelNew()
        {
            visibleItemsView.CancelNew();
        }

        public virtual void CommitEdit()
        {
            visibleItemsView.CommitEdit();
        }

        public virtual void CommitNew()
        {
            visibleItemsView.CommitNew();            
        }

        public virtual object CurrentAddItem => visibleItemsView.CurrentAddItem;

        public virtual object CurrentEditItem => visibleItemsView.CurrentEditItem;

        public virtual void EditItem(object item)
        {
            // Data is resolved to the first matching wrapper, as in FindHierarchyItemByData.
            var hierarchyItem = item as HierarchyItemView;
            if (hierarchyItem == null)
                hierarchyItem = FindHierarchyItemByData(item);

            visibleItemsView.EditItem(hierarchyItem);
        }

        public virtual bool IsAddingNew => visibleItemsView.IsAddingNew;

        public virtual bool IsEditingItem => visibleItemsView.IsEditingItem;

        public virtual NewItemPlaceholderPosition NewItemPlaceholderPosition { get { return visibleItemsView.NewItemPlaceholderPosition; } set { visibleItemsView.NewItemPlaceholderPosition = value; } }

        #endregion

        /// <summary>
        /// Removes a range of item from the view.
        /// </summary>
        /// <param name="items">Items list to remove.</param>
        public virtual void RemoveRange(System.Collections.Generic.List<object> items)
        {
            if (items.Count > 0)
            {
                // Events are off for the loop, so Remove skips its per-item inner Refresh and
                // OnHierarchyChanged. The Refresh below rebuilds everything once, and it also runs
                // for an empty list.
                DisableEvents();

                // The builder is told the removals form one batch.
                using (hierarchyBuilder.BatchOperation())
                {
                    for (int i = 0; i < items.Count; i++)
                    {
                        var item = items[i];
                        Remove(item);
                    }
                }

                EnableEvents();
            }

            Refresh();
        }

        /// <summary>
        /// Removes an item from the view.
        /// </summary>
        /// <param name="item">Item to remove.</param>
        public void Remove(object item)
        {
            // always perform a lenient search - if the item is not found, silently return.
            var theItem = item as HierarchyItemView;
            if (theItem == null)
                theItem = FindHierarchyItemByData(item);

            // Unknown items are ignored without raising CollectionChanging.
            if (theItem == null)
                return;

            log.DebugFormat("Removing item from view: {0}", theItem);

            // Notify we are about to remove the item (we are rebuilding the entire list for now, but we still send the notification for sake of continuity)
            var e = new HierarchyChangingEventArgs(NotifyCollectionChangedAction.Remove, theItem);
            // Handlers can cancel the removal, or set RemoveChildItems to decide whether children
            // go with the item.
            OnCollectionChanging(e);

            // if change is cancelled, abort.
            if (e.Cancel)
            {
                log.Debug("Remove operation was canceled.");
                return;
            }

            // if the item we are about to remove is in the view, remove it first.
            if (theItem.IsVisible)
            {
                //if the item has children, collapse it first so the visible item collection is updated (remove visible children)
                if (theItem.Children.Count > 0)
                {
                    // Collapsing first removes the visible descendants from visibleItems through
                    // HandleItemExpansionChange, leaving a single entry for RemoveAt. This also
                    // raises ItemCollapsing and ItemCollapsed.
                    theItem.IsExpanded = false;
                }

                // This is a position in the filtered view. RemoveAt on the ListCollectionView also
                // removes the entry from visibleItems.
                int itemIdx = visibleItemsView.IndexOf((object)theItem);
                // Call for site removal - called once.
                if (itemIdx >= 0)
                    visibleItemsView.RemoveAt(itemIdx);
                else
                    visibleItems.Remove(theItem);
                // False during RemoveRange, which refreshes once at the end instead.
                if (CanRaiseEvents)
                {
                    // update new hierarchical structure
                    visibleItemsView.Refresh();
                }
                // call for presenters update - called for each and every removed item.
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, theItem));
            }

            /// to ensure the change notification order is correct, we need to save the items parent
            /// and its index in its parent.
            HierarchyItemView parent = theItem.Parent;
            // Captured before the builder detaches the item. OnItemRemoved reports this index, the
            // item's position before removal.
            int parentIdx = parent.Children.IndexOf(theItem);

            /// It is important to cache whether the parent is expanded, as calling RemoveItem()
            /// will change BSI's type and demand not propagating the update to the view.
            bool wasParentExpanded = parent.IsExpanded;

            /// this is important - to avoid moving UI selection to the parent hierarchy item for group exercise,
            /// we check whether we should remove the current child items.
            /// when we don't remove them, we move them to the parent.
            ///
            /// when the parent is collapsed, we actually move current
            /// to the general study, which is kinda awful - so we first collapse it (before we re-use it).
            /// remember GS is general study hierarchy view - the root hierarchy item (could be a StudyHierarchyItem or
            /// an ExerciseItem, if only one hierarchy visible)
            if (!e.RemoveChildItems && theItem.Parent.IsVisible && wasParentExpanded)
                parent.IsExpanded = false;

            // With RemoveChildItems false the builder moves the children up to parent. Parent was
            // collapsed just above, so re-expanding it afterwards inserts its new children list,
            // moved ones included, in one pass.
            hierarchyBuilder.RemoveItem(theItem, e.RemoveChildItems);
            // Handlers come off the removed item and any descendants it still holds, so this view
            // no longer keeps them reachable.
            UnregisterHierarchyEventHandlers(theItem);
            parent.Children.Remove(theItem);

            // Restores the parent's expansion to what it was before the removal.
            parent.IsExpanded = wasParentExpanded;

            // Disposed only after it has left the tree and lost its handlers.
            theItem.Dispose();

            // Suppressed along with other events while CanRaiseEvents is false.
            OnItemRemoved(parent, parentIdx);
        }

        /// <summary>
        /// Removes an item from the view at a specified index.
        /// </summary>
        /// <param name="index">Index to remove item at.</param>
        public virtual void RemoveAt(int index)
        {
            // The index is a position in the filtered view, not in visibleItems.
            var theItem = visibleItemsView.GetItemAt(index) as HierarchyItemView;

            Remove(theItem);
        }

        /// <summary>
        /// Returns a hierarchy enumerator over the view - 
        /// 
        /// Warning: 
        /// If bSearchBackwards == true: a post-traversal enumerator is returned, meaning elements in the enumerator are 
        /// returned slightly differently - for instance: when using forward traversal the first element is root - for 
        /// backward traversal the last element is root.
        /// </summary>
        public IEnumerator<HierarchyItemView> GetHierarchyEnumerator(Predicate<object> itemsFilter, object startObject, bool bSearchBackwards)
        {
            // A data object that matches nothing leaves startItem null, so enumeration starts from
            // the beginning.
            HierarchyItemView startItem = (startObject as HierarchyItemView);
            if ((startItem == null) && (startObject != null))
                startItem = FindHierarchyItemByData(startObject);
            
            // The tree enumerator covers every item, expanded or not; Criteria filters by data.
            TreeEnumeratorBase<HierarchyItemView> treeEnumerator = RootItem.GetTreeEnumerator();
            treeEnumerator.Criteria = (hiv => itemsFilter(hiv.Data));

            if (bSearchBackwards) {
                treeEnumerator.ElementIndexerFactory = new BackwardIndexCounterFactory();
                treeEnumerator.TraversalStrategy = new PostOrderTraversalStrategy();
                // Reset after swapping the indexer and the traversal strategy so enumeration
                // starts in post-order, with root last.
                treeEnumerator.Reset();
            }

            // Move the starting item
            if (startItem != null)
                treeEnumerator.MoveTo(item => (object) item == startItem);
            
            return treeEnumerator;
        }        

        /// <summary>
        /// Returns a hierarchy item with a specified display index.
        /// </summary>
        /// <param name="displayIdx">Display index to return item for.</param>
        /// <returns>Hierarchy item with the specified display index.</returns>
        public virtual HierarchyItemView GetItemByDisplayIdx(int displayIdx)
        {
            // Linear search over visibleItems that ignores Filter. Null when no item has that
            // display index.
            HierarchyItemView res = null;

            foreach (var hierarchyItem in visibleItems)
            {
                if (hierarchyItem.DisplayIndex == displayIdx)
                {
                    res = hierarchyItem;
                    break;
                }
            }

            return res;
        }

        protected virtual void OnItemRemoved(HierarchyItemView parent, int removedItemIndex)
        {
            // removedItemIndex is the item's position in parent.Children before removal.
            OnHierarchyChanged(new HierarchyChangedEventArgs(NotifyCollectionChangedAction.Remove, parent, removedItemIndex));
        }

        /// <summary>
        /// Fires the hierarchy changed event.
        /// </summary>
        /// <param name="args">Hierarchy changed event arguments.</param>
        protected virtual void OnHierarchyChanged(HierarchyChangedEventArgs args)
        {
            if (CanRaiseEvents && HierarchyChanged != null)
                HierarchyChanged(this, args);
        }

        /// <summary>
        /// Responds to filter change.
        /// </summary>
        protected override void Filter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is TextFilter)
            {
                using (EventsDisabler())
                {
                    // Only headers currently in visibleItems are taken. They are copied with
                    // ToList because expanding a header inserts into visibleItems during the loop.
                    // Headers nested under a collapsed header are not in this snapshot and stay
                    // collapsed.
                    var headers = SourceCollection.OfType<HierarchyItemView>().Where(x => x.IsHeader).ToList();
                    for (int i = 0; i < headers.Count(); i++)
                    {
                        var header = headers[i];
                        if (!header.IsExpanded)
                            header.IsExpanded = true;
                    }
                }
            }

            // The base handler runs after the headers are expanded, so the text filter sees their
            // children.
            base.Filter_PropertyChanged(sender, e);
        }

        /// <summary>
        /// Inserts an item into the view, and refreshes the view to display it.
        /// 
        /// NOTICE: this method does not fire HierarchyChanged event!
        ///
        /// </summary>
        /// <returns>The hierarchy item which was inserted, in case we want to extract its index</returns>
        public HierarchyItemView InsertItem(object item, HierarchyItemView parentHierarchyItem, int indexWithinParent)
        {
            // This notification is not checked for cancellation.
            OnCollectionChanging(new CollectionChangingEventArgs(NotifyCollectionChangedAction.Add, item));

            // When this returns, the builder has already put the new item into
            // parentHierarchyItem.Children at indexWithinParent. Children[indexWithinParent - 1]
            // below is therefore the previous sibling.
            var inserted = hierarchyBuilder.InsertItem(item, parentHierarchyItem, indexWithinParent);
            
            if (inserted.IsVisible) {
                // For the hidden root IndexOf is -1, so top-level inserts start at 0. Example:
                // parent at 4 with indexWithinParent 0 gives 5. Otherwise the item goes right
                // after the previous sibling: a sibling at 7 gives 8.
                int baseIndex = visibleItems.IndexOf(parentHierarchyItem) + 1;
                /// compute index at which to insert
                int index = baseIndex + indexWithinParent;
                if (indexWithinParent > 0) {
                    HierarchyItemView itemBeforeCurrentInsertedOne = parentHierarchyItem.Children[indexWithinParent - 1];
                    index = visibleItems.IndexOf(itemBeforeCurrentInsertedOne) + 1;
                }

                // The builder's SaveState keeps IsModified and restores it on the next rebuild.
                inserted.IsModified = true;
                visibleItems.Insert(index, inserted);
                // The inner view does not see the insert into the plain list until this Refresh.
                visibleItemsView.Refresh();

                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, new List<HierarchyItemView>() { inserted }, index));

                /// The InsertItem event passes the inserted object to the outer world to they can inject it to
                /// whatever - e.g: create a sub-exercise custom sub view for a sub exercise that was just added to the hierarchy, or for child
                /// arbitrary labels from results to wait until their exercise is in the view. This is a bit patchy, as we never fire a notification of
                /// a view refresh. Business logics might have "seen" partially complete data (e.g: the inserted
                /// AL exists in the data set in the general study but doesn't get registered to the popup items view) and thus fail. Now we resolve this by firing an
                /// additional notification only for those cases.
                ///
                if (FiltersDictionary != null && FiltersDictionary.ContainsKey("Text") && !string.IsNullOrEmpty(((TextFilter)FiltersDictionary["Text"]).SearchText))
                {
                    // FiltersDictionary["Text"] must be a TextFilter. The extra Reset is raised
                    // only while its SearchText is non-empty.
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                }
            }

            return inserted;
        }

        #endregion

        #region Class ItemsEnumerator<T>
        /// <summary>
        /// Items enumerator.
        /// </summary>
        /// <typeparam name="T">Type of items to enumerate.</typeparam>
        private class ItemsEnumerator<T> : IEnumerator<T>
        {
            private IEnumerator<HierarchyItemView> hierarchyEnumerator;

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="hierarchy">Hierarchy enumerator for items.</param>
            /// <param name="predicate">Predicate to filter the iterated items.</param>
            public ItemsEnumerator(HierarchyView hierarchy, Predicate<object> predicate)
            {
                // Traverses the whole tree from the start, collapsed items included, with
                // predicate applied to data.
                hierarchyEnumerator = hierarchy.GetHierarchyEnumerator(predicate, null, false);
            }
            
            /// <summary>
            /// Current item.
            /// </summary>
            public T Current
            {
                get
                {
                    if (hierarchyEnumerator.Current == null)
                        return default(T);

                    // predicate must accept only data of type T, otherwise this cast throws.
                    return (T)hierarchyEnumerator.Current.Data;
                }
            }

            public void Dispose()
            {
                hierarchyEnumerator.Dispose();
            }

            object System.Collections.IEnumerator.Current => Current;

            public bool MoveNext()
            {
                return hierarchyEnumerator.MoveNext();
            }

            public void Reset()
            {
                hierarchyEnumerator.Reset();
            }
        }

        #endregion

        /// <summary>
        /// Returns an items enumerator.
        /// </summary>
        /// <typeparam name="T">Items type</typeparam>
        /// <param name="predicate">Predicate to filter the iterated items.</param>
        /// <returns>Items enumerator</returns>
        public IEnumerator<T> GetItemsEnumerator<T>(Predicate<object> predicate)
        {
            // A new enumerator is created on each call.
            return new ItemsEnumerator<T>(this, predicate);
        }

        /// <summary>
        /// Visible items collection view.
        /// </summary>
        private ListCollectionView visibleItemsView;

        /// <summary>
        /// All visible items, for filtering.
        /// </summary>
        private List<HierarchyItemView> visibleItems;

        /// <summary>
        /// Builds the hierarchy for the items
        /// </summary>
        private IItemHierarchyBuilder hierarchyBuilder;
    }
}
