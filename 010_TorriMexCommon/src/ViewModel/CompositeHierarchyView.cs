/*
 * Combines several HierarchyView children into one composite view. It pushes a shared group
 * predicate into the children and forwards group navigation and expand/collapse calls, either to
 * the child that owns the item or to the current child. It re-raises the children's expansion and
 * hierarchy events as its own, with itself as sender. Child events are hooked in
 * RegisterViewEvents, unhooked in UnregisterViewEvents, and skipped while
 * IsIgnoringInnerViewsEvents is set. Children are cast directly to HierarchyView, so any other
 * child type makes those casts throw InvalidCastException.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace TorriMex.Common.ViewModel
{
    public class CompositeHierarchyView
            : CompositeView, IGroupsNavigator, IHierarchyView
    {
        /// <summary>
        /// Kept so that children added later receive the same predicate; while it is null, Add
        /// leaves a new child's own predicate untouched.
        /// </summary>
        private Predicate<object> isGroupPredicate;

        #region ---   Events   ---

        public event EventHandler<ItemExpansionChangedEventArgs> ItemExpanding;

        public event EventHandler<ItemExpansionChangedEventArgs> ItemExpanded;

        public event EventHandler<ItemExpansionChangedEventArgs> ItemCollapsing;

        public event EventHandler<ItemExpansionChangedEventArgs> ItemCollapsed;

        public event EventHandler<HierarchyChangedEventArgs> HierarchyChanged;

        #endregion ---   Events   ---

        public Predicate<object> IsGroupPredicate
        {
            get { return isGroupPredicate; }
            set
            {
                // Pushes the value into the HierarchyView children through ForEachView, then
                // stores it so Add can apply it to later children.
                ForEachView<HierarchyView>(v => v.IsGroupPredicate = value);
                isGroupPredicate = value;
            }
        }

        #region ---   IndexedCollectionView overrides   ---

        public override void Add(IIndexedCollectionView viewModel)
        {
            var hierarchyView = viewModel as HierarchyView;
            // Only a HierarchyView child with a non-null stored predicate is changed, and this
            // happens before base.Add runs.
            if (hierarchyView != null && isGroupPredicate != null)
            {
                hierarchyView.IsGroupPredicate = isGroupPredicate;
            }

            base.Add(viewModel);
        }

        protected override void RegisterViewEvents(IIndexedCollectionView viewModel)
        {
            base.RegisterViewEvents(viewModel);

            // Direct cast: a child that is not a HierarchyView throws here, after the base
            // registration has already run.
            var hierarchyViewModel = (HierarchyView)viewModel;
            hierarchyViewModel.ItemExpanding += HierarchyView_ItemExpanding;
            hierarchyViewModel.ItemExpanded += HierarchyView_ItemExpanded;
            hierarchyViewModel.ItemCollapsing += HierarchyView_ItemCollapsing;
            hierarchyViewModel.ItemCollapsed += HierarchyView_ItemCollapsed;
            hierarchyViewModel.HierarchyChanged += HierarchyView_HiearchyChanged;
        }

        protected override void UnregisterViewEvents(IIndexedCollectionView viewModel)
        {
            base.UnregisterViewEvents(viewModel);

            // Removes exactly the five handlers added in RegisterViewEvents, so a removed child
            // stops reaching this composite's events.
            var hierarchyViewModel = (HierarchyView)viewModel;
            hierarchyViewModel.ItemExpanding -= HierarchyView_ItemExpanding;
            hierarchyViewModel.ItemExpanded -= HierarchyView_ItemExpanded;
            hierarchyViewModel.ItemCollapsing -= HierarchyView_ItemCollapsing;
            hierarchyViewModel.ItemCollapsed -= HierarchyView_ItemCollapsed;
            hierarchyViewModel.HierarchyChanged -= HierarchyView_HiearchyChanged;
        }

        #endregion ---   IndexedCollectionView overrides   ---

        #region ---   Groups navigation   ---

        public virtual bool MoveCurrentToNextGroup(ICollectionView itemView)
        {
            // Tries the next group inside the current child first; only when that child reports
            // none left does it move to the next child view, e.g. from the last group of child 0
            // onward to child 1.
            if (((HierarchyView)CurrentViewModel).MoveCurrentToNextGroup(itemView))
            {
                return true;
            }

            return MoveToNextViewModel();
        }

        /// <summary>
        /// Asks only the current child and never looks into the following child, so at that child's
        /// end it returns whatever the child returns.
        /// </summary>
        public virtual object GetNextGroup(ICollectionView itemView)
        {
            return ((HierarchyView)CurrentViewModel).GetNextGroup(itemView);
        }

        public virtual bool MoveCurrentToPreviousGroup(ICollectionView itemView)
        {
            // Mirror of MoveCurrentToNextGroup: the current child goes first, and only if it fails
            // does this step back to the previous child view.
            if (((HierarchyView)CurrentViewModel).MoveCurrentToPreviousGroup(itemView))
            {
                return true;
            }

            return MoveToPreviousViewModel();
        }

        public virtual object GetPreviousGroup(ICollectionView itemView)
        {
            return ((HierarchyView)CurrentViewModel).GetPreviousGroup(itemView);
        }

        #endregion ---   Groups navigation   ---

        #region ---   Expanding/collapsing nodes   ---

        /// <summary>
        /// Routed to the child found by GetViewModel for the item, not to the current child.
        /// </summary>
        public void EnsureVisibility(object item)
        {
            ((HierarchyView)GetViewModel(item)).EnsureVisibility(item);
        }

        public void Expand(object item)
        {
            ((HierarchyView)GetViewModel(item)).Expand(item);
        }

        public void Collapse(object item)
        {
            ((HierarchyView)GetViewModel(item)).Collapse(item);
        }

        public void ExpandCurrentItem()
        {
            // Works on the current child only, through the cast in CurrentHierarchyView.
            CurrentHierarchyView.ExpandCurrentItem();
        }

        public void CollapseCurrentItem()
        {
            CurrentHierarchyView.CollapseCurrentItem();
        }

        public object CurrentDataItem => CurrentHierarchyView.CurrentDataItem;

        #endregion ---   Expanding/collapsing nodes   ---

        private HierarchyView CurrentHierarchyView => (HierarchyView)CurrentViewModel;

        #region ---   Events handling   ---

        private void HierarchyView_ItemExpanding(object sender, ItemExpansionChangedEventArgs eventArgs)
        {
            if (!IsIgnoringInnerViewsEvents)
            {
                // Re-raised with this composite as sender and fresh arguments built from the
                // child's ItemView.
                OnItemEvent(ItemExpanding, eventArgs.ItemView);
            }
        }

        private void HierarchyView_ItemExpanded(object sender, ItemExpansionChangedEventArgs eventArgs)
        {
            if (!IsIgnoringInnerViewsEvents)
            {
                // RecalculateCurrentPosition runs before ItemExpanded is raised, so handlers run
                // after the composite has updated its position.
                RecalculateCurrentPosition();
                OnItemEvent(ItemExpanded, eventArgs.ItemView);
            }
        }

        private void HierarchyView_ItemCollapsing(object sender, ItemExpansionChangedEventArgs eventArgs)
        {
            if (!IsIgnoringInnerViewsEvents)
            {
                OnItemEvent(ItemCollapsing, eventArgs.ItemView);
            }
        }

        private void HierarchyView_ItemCollapsed(object sender, ItemExpansionChangedEventArgs eventArgs)
        {
            if (!IsIgnoringInnerViewsEvents)
            {
                // Same order as after expansion: recompute the position first, then notify.
                RecalculateCurrentPosition();
                OnItemEvent(ItemCollapsed, eventArgs.ItemView);
            }
        }

        protected void OnItemEvent(EventHandler<ItemExpansionChangedEventArgs> handler, HierarchyItemView item)
        {
            // Nothing is raised while CanRaiseEvents is false, and no event arguments are
            // allocated when there are no subscribers.
            if (CanRaiseEvents && handler != null)
            {
                handler(this, new ItemExpansionChangedEventArgs(item));
            }
        }

        private void HierarchyView_HiearchyChanged(object sender, HierarchyChangedEventArgs eventArgs)
        {
            if (!IsIgnoringInnerViewsEvents)
            {
                OnHierarchyChanged(eventArgs);
            }
        }

        protected void OnHierarchyChanged(HierarchyChangedEventArgs eventArgs)
        {
            // Passes the child's HierarchyChangedEventArgs through unchanged; only the sender
            // becomes this composite.
            if (CanRaiseEvents && HierarchyChanged != null)
            {
                HierarchyChanged(this, eventArgs);
            }
        }

        #endregion ---   Events handling   ---
    }
}
