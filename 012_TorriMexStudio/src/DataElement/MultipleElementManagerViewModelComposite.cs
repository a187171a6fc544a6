/*
 * Presents several inner element-manager view models as one hierarchical grid view behind a single
 * interface. Capability questions, such as add, remove, sort, filter, line creation and checker,
 * go to the assigned EditStrategy, which must be set before any of them is read. Edits, validation
 * and header or line creation go to the current inner view. Filtering, refreshing, persistence and
 * item listing run over every inner view in order. Line manipulation is limited to the last inner
 * view, and inner BeforeChange, AfterChange and DataChanged events are raised again with the
 * composite as sender.
 */
using log4net;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Validation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using com.torrimex.util;
using TorriMex.Common.Controls.DataGrid.DataGridValidation;
using TorriMex.Studio.Forms;
using TorriMex.Studio.LineManipulation;
using TorriMex.Studio.Validation.CheckerResults;
using TorriMex.Studio.Bridge;

namespace TorriMex.Studio.DataElement
{
    public class MultipleElementManagerViewModelComposite : CompositeHierarchyView, IMultipleElementManagerViewModel
	{
        #region Members

        // edit strategy
        private ICompositeEditingStrategy editStrategy;

		/// <summary>
		/// Hides the base DataChanged event; this one carries the inner views' DataChanged
		/// notifications, raised again by OnDataChanged.
		/// </summary>
		public new event EventHandler DataChanged;
        public event EventHandler<CollectionChangeEventArgs> BeforeChange;
        public event EventHandler<CollectionChangeEventArgs> AfterChange;

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region Constructors

        public MultipleElementManagerViewModelComposite() {}

        #endregion

        #region IMultipleElementManagerViewModel

        /// <summary>
        /// This is a hard cast. Every wrapper that forwards to the current view needs the current
        /// view model to implement IMultipleElementManagerViewModel, or an InvalidCastException is
        /// thrown.
        /// </summary>
        private IMultipleElementManagerViewModel CurrentView => (IMultipleElementManagerViewModel)CurrentViewModel;

        /// <summary>
        /// Edit strategy object indicates which functionalities (such as add, delete...) are supported by the composite
        /// </summary>
        public ICompositeEditingStrategy EditStrategy
        {
            get { return editStrategy; }
            set { editStrategy = value; }
        }

        public override void Add(IIndexedCollectionView viewModel)
        {
            base.Add(viewModel);
        }
       
        /// <summary>
		/// Called in response to grid selected items change event in order to refresh the selected items sequence properties
		/// </summary>
		/// <param name="selectedItems"></param>
		public void RefreshSelectedItems(IList selectedItems)
		{
			// The Where clause tests the current view model, not the item. So either every
			// ITableElement in the selection is refreshed or, when the current view is not a
			// MultipleElementManagerViewModel, none is. Other selected objects are skipped.
			foreach (var t in selectedItems.OfType<ITableElement>().Where(x => CurrentViewModel is MultipleElementManagerViewModel))
			{
				((MultipleElementManagerViewModel)CurrentViewModel).RefreshGuiItemBySender(t);
			}
		}

        internal CompositeView GetCompositeView() => this;

        #region Register Events

        protected override void RegisterViewEvents(IIndexedCollectionView viewModel)
        {
            base.RegisterViewEvents(viewModel);

            // Every added view must be a MultipleElementManagerViewModel or this cast throws.
            // UnregisterViewEvents removes the same three handlers, so a removed view no longer
            // reaches the composite.
            var multipleElementViewModel = (MultipleElementManagerViewModel)viewModel;
            ((IMultipleElementManagerViewModel)multipleElementViewModel).BeforeChange += ViewModel_BeforeChange;
            ((IMultipleElementManagerViewModel)multipleElementViewModel).AfterChange += ViewModel_AfterChange;
            ((IMultipleElementManagerViewModel)multipleElementViewModel).DataChanged += ViewModel_DataChanged;
        }

        protected override void UnregisterViewEvents(IIndexedCollectionView viewModel)
        {
            base.UnregisterViewEvents(viewModel);

            var multipleElementViewModel = (MultipleElementManagerViewModel)viewModel;
            ((IMultipleElementManagerViewModel)multipleElementViewModel).BeforeChange -= ViewModel_BeforeChange;
            ((IMultipleElementManagerViewModel)multipleElementViewModel).AfterChange -= ViewModel_AfterChange;
            ((IMultipleElementManagerViewModel)multipleElementViewModel).DataChanged -= ViewModel_DataChanged;
        }

        #endregion

        #region Events

        /// <summary>
        /// Forwarding passes two gates: inner events are dropped while IsIgnoringInnerViewsEvents
        /// is set, and OnBeforeChange then raises only if CanRaiseEvents.
        /// </summary>
        private void ViewModel_BeforeChange(object sender, CollectionChangeEventArgs e)
        {
            if (!IsIgnoringInnerViewsEvents)
				OnBeforeChange(e);
		}

		private void ViewModel_AfterChange(object sender, CollectionChangeEventArgs e)
        {
            if (!IsIgnoringInnerViewsEvents)
				OnAfterChange(e);
		}

		private void ViewModel_DataChanged(object sender, EventArgs e)
        {
            if (!IsIgnoringInnerViewsEvents)
				OnDataChanged(e);
		}

		/// <summary>
		/// Raises with the composite as sender, so subscribers cannot tell which inner view
		/// changed.
		/// </summary>
		protected virtual void OnBeforeChange(CollectionChangeEventArgs e)
        {
            if (CanRaiseEvents)
                BeforeChange?.Invoke(this, e);
        }

        protected virtual void OnAfterChange(CollectionChangeEventArgs e)
        {
            if (CanRaiseEvents)
                AfterChange?.Invoke(this, e);
        }

        protected virtual void OnDataChanged(EventArgs e)
        {
            if (CanRaiseEvents)
                DataChanged?.Invoke(this, e);
        }

		#endregion

		#region Validation & Data Operations

		/// <summary>
		/// Sort and filter permission comes only from EditStrategy; reading these before it is
		/// assigned throws NullReferenceException.
		/// </summary>
		public override bool CanFilter
		{
			get
			{
				return editStrategy.CanFilter;
			}
		}

		public override bool CanSort
		{
			get
			{
				return editStrategy.CanSort;
			}
		}

		/// <summary>
		/// The same filterBase is passed first to the composite base and then to each inner view.
		/// </summary>
		public override void SetFilter(FilterBase filterBase)
		{
			base.SetFilter(filterBase);

			// Invoke action for all viewModels
			ForEachView<MultipleElementManagerViewModel>(v => ((CollectionViewBase)v).SetFilter(filterBase));
		}

		/// <summary>
		/// A text filter change first expands every collapsed header inside the EventsDisabler
		/// scope. Then the base handler runs for every filter type.
		/// </summary>
		protected override void Filter_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (sender is TextFilter)
			{
				using (EventsDisabler())
				{
					// Headers are copied to a list first, so expanding them cannot change the
					// sequence being looped over.
					List<HierarchyItemView> headers = SourceCollection.OfType<HierarchyItemView>().Where(x => x.IsHeader).ToList();
					for (int i = 0; i < headers.Count(); i++)
					{
						HierarchyItemView header = headers[i];
						if (!header.IsExpanded)
						{
							header.IsExpanded = true;
						}
					}
				}
			}

			base.Filter_PropertyChanged(sender, e);
		}

        public override void RefreshView()
        {
            // The composite raises its own Reset before each inner view refreshes.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

			// Invoke action for all viewModels
			ForEachView<MultipleElementManagerViewModel>(v => v.RefreshView());
        }

        /// <summary>
        /// Add, cancel-edit and remove permissions are read from EditStrategy on each access.
        /// </summary>
        public override bool CanAddNew => editStrategy.CanAddNew;

        public override bool CanCancelEdit => editStrategy.CanCancelEdit;

        public override bool CanRemove => editStrategy.CanRemove;

        /// <summary>
        /// All the none group items
        /// </summary>
        public List<ITableElement> NonGroupItems
        {
            get
            {
				// A fresh list is built on every read, from each inner view in ForEachView order,
				// skipping nulls and group items. CheckLineManipulationData reads it more than
				// once per call, and each read rebuilds it.
				var items = new List<ITableElement>();
				ForEachView<MultipleElementManagerViewModel>(v =>
				{
					var enumerator = v.GetItemsEnumerator<ITableElement>(x => x != null && !IsGroupPredicate(x));
					while (enumerator.MoveNext())
					{
						items.Add(enumerator.Current);
					}
				});
				return items;
            }
        }

        /// <summary>
        /// All the group items
        /// </summary>
        private List<ITableElement> GroupItems
        {
            get
            {
				// This is the complement of NonGroupItems: the same traversal, keeping only the
				// non-null items that IsGroupPredicate accepts.
				var items = new List<ITableElement>();
				ForEachView<MultipleElementManagerViewModel>(v =>
				{
					var enumerator = v.GetItemsEnumerator<ITableElement>(x => x != null && IsGroupPredicate(x));
					while (enumerator.MoveNext())
					{
						items.Add(enumerator.Current);
					}
				});
				return items;
            }
        }

        public IList ItemsFromCurrent()
        {
            ArrayList items = new ArrayList();

			ForEachView<MultipleElementManagerViewModel>(v =>
			{
				// Current is read once before the first MoveNext, so each view adds the
				// enumerator's starting entry followed by every entry MoveNext reaches.
				var enumerator = v.GetHierarchyEnumerator(x => true, CurrentItem, false);
				items.Add(enumerator.Current.Data);
				while (enumerator.MoveNext())
				{
					items.Add(enumerator.Current.Data);
				}
			});

			return items;
        }

		#endregion

		#region Multiple Element Manager Wrappers

        /// <summary>
        /// Multiple element manager of current view in composite
        /// </summary>
		public MultipleElementManager MultipleElementManager
        {
            // Reads the current view's manager; assignments are ignored.
            get { return CurrentView.MultipleElementManager; }
            set { }
        }

        public Type DataElementViewModelType => MultipleElementManager.ElementType;

			#endregion

		#region View Operations

		/// <summary>
		/// Refresh is handed entirely to the inner views; the composite itself does nothing more
		/// here.
		/// </summary>
		protected override void DoRefresh()
        {
			// Invoke action for all viewModels
			ForEachView<MultipleElementManagerViewModel>(v => v.Refresh());
        }

        public bool CanEditItem(object item)
        {
            return editStrategy.CanEditItem(item);
        }

        /// <summary>
        /// This and the following wrappers act only on the inner view that is current at call time.
        /// </summary>
        public ValidationResultPresenter ValidateFieldData(object item, string fieldName, object newValue)
        {
            return CurrentView.ValidateFieldData(item, fieldName, newValue);
        }

        public object CreateHeader(InsertLocation insertLocation)
        {
            return CurrentView.CreateHeader(insertLocation);
        }

        public ITableElement CreateLine(InsertLocation insertLocation, object operationArgs = null)
        {
            return CurrentView.CreateLine(insertLocation, operationArgs);
        }

        public void ChangeItemProperty(string property, object newValue, object oldValue)
        {
            CurrentView.ChangeItemProperty(property, newValue, oldValue);
        }

        public void DeleteLine(object operationArgs)
        {
            CurrentView.DeleteLine(operationArgs);
        }

        public void DeleteLineRange(List<ITableElement> itemsToBeDelete)
        {
        }

        public void DeleteLineAt(int lineIndex)
        {
	        // Maps a composite row index to an inner view and its local index. When the index maps
	        // to no view, the call does nothing.
	        if (CompositeIndexToViewIndex(lineIndex, out var viewIndex, out var innerIndex))
	        {
		        ((MultipleElementManagerViewModel)ViewModelsReadOnlyList[viewIndex]).DeleteLineAt(innerIndex);
	        }
        }

        /// <summary>
        /// This is null when the current data item is not an ITableElement.
        /// </summary>
        public ITableElement CurrentTableElement => CurrentDataItem as ITableElement;

		#endregion

		#region Utilities

		/// <summary>
		/// These checks all come from EditStrategy and never consult the current view.
		/// </summary>
		public bool CanDeleteCurrentLine()
        {
            return editStrategy.CanDeleteCurrentLine();
        }

        public bool CanCreateHeaderLineAfterCurrentLine()
        {
            return editStrategy.CanCreateHeaderLineAfterCurrentLine();
        }

        public bool CanExecuteChecker()
        {
            return editStrategy.CanExecuteChecker();
        }

        public bool CanCreateLineAfterCurrentLine()
        {
            return editStrategy.CanCreateLineAfterCurrentLine();
        }

        public bool CanCreateHeaderLineBeforeCurrentLine()
        {
            return editStrategy.CanCreateHeaderLineBeforeCurrentLine();
        }

        public bool CanCreateLineBeforeCurrentLine()
        {
            return editStrategy.CanCreateLineBeforeCurrentLine();
        }

		#endregion Utilities

		#region IPersistDoc members

		/// <summary>
		/// Check if data is dirty
		/// </summary>
		public bool IsDocDataDirty()
		{
			// Returns true at the first dirty inner view; with no inner views, the document counts
			// as clean.
			foreach (var viewModel in ViewModelsReadOnlyList)
			{
				var multipleElementManagerViewModel = (IMultipleElementManagerViewModel)viewModel;
				if (multipleElementManagerViewModel.IsDocDataDirty())
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Reload DocData from server
		/// </summary>		
		public void ReloadDocData(bool isClosing)
		{
			foreach (IMultipleElementManagerViewModel viewModel in ViewModelsReadOnlyList)
			{
				viewModel.ReloadDocData(isClosing);
			}
		}

		/// <summary>
		/// Save DocData and update server
		/// </summary>		
		public void SaveDocData(out int saveCanceled)
		{
			// Every view is saved even after one cancels, and saveCanceled keeps the first
			// non-zero code. For example, views returning 0, 2 and 5 give 2.
			saveCanceled = 0;

			foreach (var viewModel in ViewModelsReadOnlyList)
			{
				var multipleElementManagerViewModel = (IMultipleElementManagerViewModel)viewModel;
				multipleElementManagerViewModel.SaveDocData(out int viewSaveCanceled);
				if (saveCanceled == 0)
					saveCanceled = viewSaveCanceled;
			}
		}

		/// <summary>
		/// Only the current inner view is marked, not the others.
		/// </summary>
		public void MarkAsDirty()
		{
			CurrentView.MarkAsDirty();
		}

		#endregion IPersistDoc members

		#region IGui

		#region IGui Members

		public bool IsSelectableItem(object item, string zoomPropertyName)
        {
            // Without a validatable current data item, every item counts as selectable.
            if (CurrentDataItem is Studio.Validation.IValidatable)
            {
                return MultipleElementManager.IsSelectableItem(item, zoomPropertyName, (Studio.Validation.IValidatable)CurrentDataItem);
            }
            return true;
        }

        public int LineManipulation(LineManipulationDataDescription lineManipulationDataDescription)
        {
	        // Line manipulation always runs on the last inner view, whichever view is current.
	        var viewModel = (MultipleElementManagerViewModel)GetLastViewModel();
	        return viewModel.LineManipulation(lineManipulationDataDescription);
        }

        public bool SupportJumpToRow()
        {
            return CurrentView.SupportJumpToRow();
        }

        public bool SupportLineManipulation(LineManipulationType lineManipulationType)
        {
            return CurrentView.SupportLineManipulation(lineManipulationType);
        }

        public bool SupportMultiSelection()
        {
            return CurrentView.SupportMultiSelection();
        }

        /// <summary>
        /// Get previous item for the given header item - if exists
        /// </summary>
        /// <returns>returns previous item if exists in the spacial cases like an empty group, otherwise returns the given header item</returns>
        public virtual ITableElement PrecedingItem(ITableElement headerItem)
        {
            // The header item itself is returned unless the lookup below finds a hierarchy item.
            ITableElement previousItem = headerItem;

			int itemIndex = IndexOf(headerItem);
			// Only whether the header's index maps to a view matters here. The item examined is
			// the one just before the start of the last view. For example, if the last view starts
			// at 7, the item at 6 is examined, and its Data is returned when it is a
			// HierarchyItemView.
			if (CompositeIndexToViewIndex(itemIndex, out var viewIndex, out var innerIndex))
            {
				// Get the last view for the header item (this is the view that holds the data group item in the current view)
	            var viewModel = GetLastViewModel();
	            int viewModelStartIndex = GetViewModelStartIndex(viewModel);
	            object previousPresenter = GetItemAt(viewModelStartIndex - 1);
	            if (previousPresenter is HierarchyItemView)
	            {
					previousItem = (ITableElement)((HierarchyItemView)previousPresenter).Data;
		            }
	            }

            return previousItem;
		}


        public ValidationResult CheckLineManipulationData(LineManipulationType lineManipulationType, ref ITableElement currentItem, ElementReferenceBase from, ElementReferenceBase to, int collectionCount)
        {
	        bool isValid = true;
	        ValidationResult validationResult = new ValidationResult();
	        int fromIndex = from.DisplayIndex;
	        int toIndex = to.DisplayIndex;
	        // GroupItems rebuilds the group list across all views for this one membership test.
	        bool isCurrentInGroup = GroupItems.Contains(currentItem);
	        ITableElement originalCurrentItem = currentItem;
	        // A group current item is valid only in the last view. It is swapped, through the ref
	        // parameter, for PrecedingItem's result, which the caller then sees.
	        if (isCurrentInGroup)
	        {
		        var viewModel = GetViewModel(originalCurrentItem);
		        if (!IsLastViewModel(viewModel))
		        {
			        isValid = false;
		        }
		        currentItem = PrecedingItem(currentItem);
	        }

	        if (isValid)
	        {
		        // From must be a 1-based position among non-group items; for example, with 5 such
		        // items only 1 to 5 pass. The switch still runs when this check fails.
		        if (fromIndex <= 0 || fromIndex > NonGroupItems.Count)
		        {
			        isValid = false;
		        }

		        switch (lineManipulationType)
		        {
			        // Move is checked by the current view only when editing is allowed for the
			        // original current item, and its result replaces the empty one. The count
			        // passed on is the NonGroupItems count, not collectionCount.
			        case LineManipulationType.Move:
				        if (editStrategy.CanEditable && CanEditItem(originalCurrentItem))
				        {
					        validationResult = CurrentView.CheckLineManipulationData(lineManipulationType, ref currentItem, from, to, NonGroupItems.Count);
				        }
				        break;
			        // Detach requires the current item, possibly swapped above, to sit in the last
			        // view.
			        case LineManipulationType.Detach:
				        isValid = isValid && IsItemOnLastViewModel(currentItem);
				        break;
			        case LineManipulationType.Attach:
				        ElementReferenceBase currentFrom = LastMultipleElementManagerViewModel.GetElementReference(currentItem);
				        var lastViewModel = GetLastViewModel();
				        var lastViewModelStartIndex = GetViewModelStartIndex(lastViewModel);
				        // Attach needs from to be at or after the last view's start, and to no
				        // earlier than the row just before it. For example, a start of 10 rejects
				        // from 9 or to 8.
				        if (fromIndex < lastViewModelStartIndex || toIndex < lastViewModelStartIndex - 1)
				        {
					        isValid = false;
				        }
				        else
				        {
					        // Rejects from when it equals the current item's display index or the
					        // one after it; for example, a current item at 12 rejects from 12 and
					        // 13.
					        if (currentFrom.DisplayIndex == fromIndex || currentFrom.DisplayIndex + 1 == fromIndex)
					        {
						        isValid = false;
					        }

					        // A non-group current item must itself have a display index at or
					        // after the last view's start, e.g. 10 or more when the start is 10.
					        if (!isCurrentInGroup && currentFrom.DisplayIndex <= lastViewModelStartIndex - 1)
					        {
						        isValid = false;
					        }
				        }

				        break;
		        }
	        }

	        if (!isValid)
	        {
		        // Every failure above yields the same single illegal-range error, added to
		        // whatever result Move may have produced.
		        validationResult.AddError(new ValidationError(StudioDllWrapper.MESSAGE_CODE.CodeLineManipulationIllegalRange));
	        }
	        return validationResult;
        }

        public bool CanDoLineManipulation(LineManipulationType lineManipulationType, ITableElement destinationItem)
        {
	        // The destination must lie in the last inner view before the current view is asked.
	        return IsItemOnLastViewModel(destinationItem) && CurrentView.CanDoLineManipulation(lineManipulationType, destinationItem);
        }

	    /// <summary>
	    /// Compares view model references: true only when the item's view is the last inner view.
	    /// </summary>
	    private bool IsItemOnLastViewModel(ITableElement destinationItem)
	    {
		    bool isValid = true;
		    var viewModelOfCurrent = GetLastViewModel();
		    IIndexedCollectionView viewModel = GetViewModel(destinationItem);
		    if (viewModelOfCurrent != viewModel)
		    {
			    isValid = false;
		    }
		    return isValid;
	    }

	    #endregion IGui Members

		#endregion

		#region IGui Properties

		public bool IsDragAndDropSupported => SupportLineManipulation(LineManipulationType.DragAndDrop);

        public bool IsMultiSelectionSuppored => SupportMultiSelection();

        #endregion IGui Properties

        #region IGui Methods

        /// <summary>
        /// Not supported on the composite; every call throws.
        /// </summary>
        public ITableElement CalcCurrentItemAfterLineManipulation(LineManipulationType lineManipulationType, ITableElement dropOnCurrentItem, IList oneRangeItem)
        {
            throw new NotSupportedException();
        }

        #endregion IGui Methods

        #endregion

        #region IGui

        #region IGui Properties

        public string Format => MultipleElementManager.DllObjectType.ToString();

        #endregion

		#region IGui Methods

	    public ValidationResult ExecuteChecker(IList selectedItems, List<NavigationHintBase> navigationHints)
	    {
		    throw new NotSupportedException();
	    }

	    public ValidationResult OrderAndCheckRange(ref int fromIndex, ref int toIndex, ref ITableElement CurrentItem,
		    LineManipulationType lineManipulationType, ref int newHeaderIsn, int totalItemsCount)
	    {
		    // The current item's composite index is passed as totalGuiIndex, and newHeaderIsn
		    // keeps the value the caller passed.
		    var totalGuiIndex = IndexOf(CurrentItem);
		    return LineManipulationUtils.OrderAndCheckRange(ref fromIndex, ref toIndex, totalGuiIndex,
			    lineManipulationType, totalItemsCount);
	    }

		#endregion

		#endregion

		#region ILineManipulationChangeManager

		public DataElementCollection DataElementCollection
        {
            get
            {
				// A new collection is built on every read from NonGroupItems. Its factory ignores
				// both arguments and always creates a TableElementAdapter.
				var dataElementCollection = new DataElementCollection(
					(_, __) => new TableElementAdapter(), log, null);
				foreach (var item in NonGroupItems)
				{
					dataElementCollection.AddItem(item);
				}

				return dataElementCollection;
            }
        }

		#endregion

		#region IMultipleElementManagerViewModel Members

		public void ExecuteChecker(ICheckerResultNode currentResultsNode, IList selectedItems, List<NavigationHintBase> navigationHints)
		{
			throw new NotSupportedException();
		}
		#endregion IMultipleElementManagerViewModel Members

		#region Utility Methods

		/// <summary>
		/// Requires at least one inner view; with none, the index is -1 and the indexer below
		/// fails.
		/// </summary>
		private int LastViewModelIndex => ViewModelsReadOnlyList.Count - 1;

		private MultipleElementManagerViewModel LastMultipleElementManagerViewModel => (MultipleElementManagerViewModel)ViewModelsReadOnlyList[LastViewModelIndex];

		public ElementReferenceBase GetElementReference(ITableElement item)
        {
            // The last view supplies the reference object. A non-null item then gets its display
            // index from a freshly built DataElementCollection over all views, so the index counts
            // non-group items across the whole composite.
            ElementReferenceBase elementReference = LastMultipleElementManagerViewModel.GetElementReference(null);
			if (item != null)
				elementReference.DisplayIndex = DataElementCollection.DisplayIdxByItem(item);
            return elementReference;
        }

        public ITableElement InitializeSelectedItem()
        {
            ITableElement itemToSelect = null;

            // The last view picks the item only when its collection has items. Otherwise, or when
            // it picks nothing, the last group item is used, and the result is null when there are
            // no groups.
            if (LastMultipleElementManagerViewModel.DataElementCollection.Items.Count > 0)
            {
                itemToSelect = LastMultipleElementManagerViewModel.InitializeSelectedItem();
            }

            // special case when we have no data in last view: select last group item
            if (itemToSelect == null)
            {
                List<ITableElement> groupItems = GroupItems;
                if (groupItems.Count > 0)
                {
                    itemToSelect = groupItems[groupItems.Count - 1];
                }
            }

            return itemToSelect;
        }

        public object FindItemByDisplayIndex(int displayIndex)
		{
		    object item = null;

		    // Views are searched in ViewModels order, and the first non-null match wins.
		    foreach (var viewModel in ViewModels)
		    {
			    item = ((IMultipleElementManagerViewModel)viewModel).FindItemByDisplayIndex(displayIndex);
				if (item != null)
				    break;
			}
		    return item;
		}

		#endregion Utility Methods
    }
}
