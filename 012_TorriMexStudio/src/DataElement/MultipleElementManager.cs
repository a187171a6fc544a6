using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using log4net;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.LineManipulation;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.CheckerResults;
using com.torrimex.util;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Repositories.Programs;

namespace TorriMex.Studio.DataElement
{    
    /// <summary>
    /// Manager that handles a collection of data elements
    /// </summary>
    public abstract class MultipleElementManager : ElementManager, IEnumerableHierarchy, IEnumerable
    {
        /// <summary>
        /// Hooks a concrete manager may override: how rows group under headers, how lines and header
        /// lines are created, and per-item rules for creating and deleting. By default the list is
        /// flat and refuses line operations. Editing, checking and validating rules are supplied by
        /// each concrete manager.
        /// </summary>
        internal virtual int GetGroupIsn(ITableElement o) { return 0; }
        internal virtual bool IsGroupItem(Object o) { return false; }
        internal virtual ITableElement CreateGroupHeaderLine(InsertLocation insertLocation, ITableElement o) { return null; }
        internal virtual ITableElement CreateLine(InsertLocation insertLocation, ITableElement o) { return CreateLine((Object)o, 0); }
        internal virtual bool CanCreateLine(ITableElement CurrentItem) { return false; }
        internal virtual bool CanDeleteLine(ITableElement CurrentItem) { return false; }
        internal virtual bool CanCreateLineBefore(ITableElement CurrentItem) { return false; }
        internal virtual bool CanCreateHeaderLine(ITableElement CurrentItem) { return false; }
        internal virtual bool CanCreateHeaderLineBefore(ITableElement CurrentItem) { return false; }
        internal abstract bool CanEditItem(ITableElement CurrentItem);
        internal abstract bool CanExecuteChecker(ITableElement CurrentItem);
        internal abstract bool ValidateFieldData(ITableElement item, string fieldIndex, object newValue, out string errorMessage);
        protected DataElementCollection dataElementCollection;
        protected IHierarchyTraversingEnumerator hierarchyTraversingEnumerator;

        #region IZoomableManager Implementation
        /// <summary>
        /// An item is selectable only when validating it against the zoom property gives no errors.
        /// </summary>
        public virtual bool IsSelectableItem(Object item, string zoomPropertyName, IValidatable container)
        {
            ValidationResult result = container.Validate(zoomPropertyName, item, true);
            return result.IsValid;
        }
        #endregion
       
        public MultipleElementManager(DllObjectType objectType)
            : base(objectType)
        {
        }

        #region IElementManager Members

        /// <summary>
        /// Reads through to the collection, so dataElementCollection must be assigned before Handle
        /// is used.
        /// </summary>
        public override int Handle
        {
            get { return dataElementCollection.Handle; }
        }

        /// <summary>
        /// By default every item has a display index; overrides can exclude items.
        /// </summary>
        public virtual bool HasDisplayIndex(Object data)
        {
            return true;
        }

        #endregion

        #region Properties
        /// <summary>
        /// display entities
        /// </summary>
        public DataElementCollection DataElementCollection
        {
            get
            {
                return dataElementCollection;
            }
            set
            {
                dataElementCollection = value;
                OnPropertyChanged("DataElementCollection");
            }
        }
        public ObservableCollection<ITableElement> Items
        {
            get
            {
                return dataElementCollection.Items;
            }
        }
        public virtual IEnumerable EnumerableCollection
        {
            get { return dataElementCollection.Items; }
        }

        #endregion

        #region init
        /// <summary>
        /// This function initializes the data in this manager
        /// </summary>
        public override void InitData()
        {
            dataElementCollection.InitData();
        }

        public override void ReInitSpecificDataInDll()
        {
            dataElementCollection.ReInitSpecificDataInDll();
        }
        #endregion

        #region Simple Line manipulations
        /// <summary>
        /// Create line child of current line, after current line
        /// </summary>
        /// <param name="afterElement">Pre-line for the added one</param>
        /// <param name="headerIsn">If afterElement is a header - child or parent</param>
        /// <returns>Element added</returns>
        protected ITableElement CreateLine(Object afterElement, int headerIsn)
        {
            // afterElement must be an ITableElement or null, or the cast throws. A null result
            // means no line was added, and then the manager is not marked dirty.
            ITableElement resultElement = dataElementCollection.CreateLine((ITableElement)afterElement, headerIsn);
            if (resultElement != null)
            {
                IsDirty = true;
            }
            return resultElement;
        }
        #endregion

        #region Direct Line Manipulation

        /// <summary>
        /// Preform a line manipulation operation.
        /// </summary>
        /// <param name="lineManipulationDataDescription">Description of the line manipulation to perform</param>
        /// <returns>The new header isn, negative if the operation failed</returns>
        internal int DoLineManipulation(LineManipulationDataDescription lineManipulationDataDescription)
        {
            // A negative result means the operation failed. Only on success is the manager marked
            // dirty and the collection invalidated so it reloads.
            int newHeaderIsn = dataElementCollection.DoLineManipulation(lineManipulationDataDescription);
            if (newHeaderIsn >= 0)
            {
                IsDirty = true;
                this.DataElementCollection.Invalidate();
            }

            return newHeaderIsn;
        }

        #endregion

        #region Delete Line
        internal virtual StudioDllWrapper.MESSAGE_CODE DeleteLine(ITableElement element, object operationArgs)
        {
            // The manager is marked dirty only when the delete succeeds.
            StudioDllWrapper.MESSAGE_CODE res = dataElementCollection.DeleteLine(element, operationArgs);
            if (res == StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS)
            {
                IsDirty = true;
            }
            return res;
        }

        internal virtual StudioDllWrapper.MESSAGE_CODE DeleteLineRange(List<ITableElement> elements, object operationArgs)
        {
            StudioDllWrapper.MESSAGE_CODE res = StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS;
            // Every element is attempted in order, and a failure does not stop the loop. The
            // result is only the last element's code, and an empty list returns CODE_SUCCESS.
            foreach (ITableElement element in elements)
            {
                res = DeleteLine(element, operationArgs);
            }
            return res;
        }

        #endregion

        /// <summary>
        /// get an element based on isn
        /// </summary>
        public ITableElement GetByIsn(int isn)
        {
            return dataElementCollection.ByIsn(isn);
        }

        /// <summary>
        /// Perform line manipulation
        /// </summary>
        /// <param name="lineManipulationDataDescription"></param>
        /// <returns></returns>
        internal virtual int LineManipulation(LineManipulationDataDescription lineManipulationDataDescription)
        {
            return DoLineManipulation(lineManipulationDataDescription);
        }

        /// <summary>
        /// Line after naipulation the parkable must be a refresh object
        /// </summary>
        /// <param name="prevParkableItem">Previous parkable element</param>
        /// <param name="newParkableIsn">New isn of the previous parkable element</param>
        /// <returns>A refrehsed parkable element</returns>
        internal virtual ITableElement GetItemToBeParkAfterLineManipulation(ITableElement prevParkableItem, int newParkableIsn)
        {
            // The base version looks the item up again by its old Isn and ignores newParkableIsn.
            // Overrides can use the new Isn instead.
            return this.DataElementCollection.ByIsn(prevParkableItem.Isn);
        }
        /// <summary>
        /// Register line property changed event handler
        /// </summary>
        /// <param name="iTableElement">Table element to register the event on</param>
        public virtual void RegisterLineEventHandlers(ITableElement iTableElement)
        {
            // Each register call must be matched by one unregister, or ScreenPropertyChanged runs
            // once for every extra subscription.
            iTableElement.PropertyChanged += ScreenPropertyChanged;
        }
        /// <summary>
        /// Unregister line property changed event handler
        /// </summary>
        /// <param name="iTableElement">Table element to register the event from</param>
        public virtual void UnregisterLineEventHandlers(ITableElement iTableElement)
        {
            iTableElement.PropertyChanged -= ScreenPropertyChanged;
        }

        public virtual void ScreenPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a "PropList" change refreshes the properties. Other property names are ignored
            // here.
            if (e.PropertyName == "PropList")
            {
                RefreshProperties();
            }
        }

        internal virtual ITableElement ChangeItemProperty(ITableElement currentItemTableElement, string property, object newValue, object oldValue)
        {
            // Refreshing the data is the default.
            return ChangeItemProperty(currentItemTableElement, property, newValue, oldValue, true);
        }

        internal virtual ITableElement ChangeItemProperty(ITableElement currentItemTableElement, string property, object newValue, object oldValue, bool refreshData)
        {
            // The item must implement IPropertyListContainer, or this cast throws.
            IPropertyListContainer propListcurrentItemTableElement = (IPropertyListContainer)currentItemTableElement;
            ITableElement toReturn = null;
            if (ChangeItemPropertyBase(currentItemTableElement, property, newValue, oldValue))
            {
                // Overrides may return a different collection for the item than the manager's own.
                DataElementCollection dataElementCollection = this.GetDataElementCollectionFromItem((IDataElement)propListcurrentItemTableElement);
                // The 1-based display index is taken before clearing and refreshing, so the row at
                // the same position can be returned afterwards. For example, display index 3
                // returns dataElementCollection[2].
                int displayIndex = dataElementCollection.DisplayIdxByItem(propListcurrentItemTableElement);
                if (propListcurrentItemTableElement != null)
                {
                    propListcurrentItemTableElement.ClearProperties(true);
                }

                // With refreshData false, a successful change runs neither AfterChangeItemProperty
                // nor RefreshData.
                if (refreshData)
                {
                    AfterChangeItemProperty(propListcurrentItemTableElement, property, newValue);
                    RefreshData(propListcurrentItemTableElement, GetRefreshExtraData(propListcurrentItemTableElement, property, newValue), true, false);
                }

                toReturn = dataElementCollection[displayIndex - 1];
            }
            else
            {
                // The after-change hook also runs when the change was not applied, and in that
                // case the method returns null.
                AfterChangeItemProperty(propListcurrentItemTableElement, property, newValue);
            }

            return toReturn;
        }        

        protected virtual DataElementCollection GetDataElementCollectionFromItem(IDataElement item)
        {
            return dataElementCollection;
        }

        internal virtual ITableElement CalcNewParkableItemLineManipulation(LineManipulationType lineManipulationType, ITableElement currentItem, ref int newHeaderIsn)
        {
            // By default the current item is kept and newHeaderIsn is left as passed.
            return currentItem;
        }

        /// <summary>
        /// Calculate the item to park on after a line manipulation
        /// </summary>
        /// <param name="lineManipulationType">The line manipulation performed</param>
        /// <param name="destinationItem">The destination item of the manipulation</param>
        /// <param name="currentRangeItem">First and last items of the manipulated range</param>
        /// <returns>The item to park on</returns>
        internal ITableElement CalcCurrentItemAfterLineManipulation(LineManipulationType lineManipulationType, ITableElement destinationItem, IList currentRangeItem)
        {
            // MoveTo parks on currentRangeItem[1], the last item of the range, so the list needs
            // at least two entries.
            if (lineManipulationType == LineManipulationType.MoveTo)
            {
                destinationItem = currentRangeItem[1] as ITableElement;
            }
            else if (lineManipulationType == LineManipulationType.Copy)
            {
                // Copy parks past the destination by the length of the range. For example,
                // destination index 4 with a range from 2 to 5 (4 rows) gives index 8.
                int destinationIndex = this.DataElementCollection.Isn2Idx(destinationItem.Isn);
                int rangeStartIndex = this.DataElementCollection.Isn2Idx(((ITableElement)currentRangeItem[0]).Isn);
                int rangeEndIndex = this.DataElementCollection.Isn2Idx(((ITableElement)currentRangeItem[1]).Isn);
                destinationIndex += rangeEndIndex - rangeStartIndex + 1;
                destinationItem = this.DataElementCollection[destinationIndex];
            }
            return destinationItem;
        }

        /// <summary>
        /// Order From and To address on a file and check if it is valid the range
        /// if the from or to outside the range of the collection the GUI direction is changed!!
        /// </summary>
        /// <param name="fromIndex">Parameter that holds the calculation </param>
        /// <param name="toIndex">if from and to were indexes since 1 then 0 is null reference</param>
        /// <param name="CurrentItem">Pointer to the current element on the same family was before from a parent and now points to him current element if in the range if not changed</param>
        /// <param name="lineManipulationType">move or copy a direction</param>
        /// <param name="newHeaderIsn">Parking the file if a parent is changed then we need also to update the parent node</param>
        /// <param name="totalItemsCount"></param>
        /// <returns>reorder from and to, and returns if the range is valid</returns>

        public ValidationResult OrderAndCheckRange(ref int fromIndex, ref int toIndex, ref ITableElement CurrentItem, LineManipulationType lineManipulationType, ref int newHeaderIsn, int totalItemsCount)
        {
            // update the HeaderIsn and the CurrentITem we need a range in the same family(I am not the parent or child of the new element)
            newHeaderIsn = 0;
            // newHeaderIsn starts at 0, and the override may set it and replace CurrentItem.
            CurrentItem = CalcNewParkableItemLineManipulation(lineManipulationType, CurrentItem, ref newHeaderIsn);

            // A null current item is passed on as index 0.
            int currentItemIndex = CurrentItem != null ? dataElementCollection.Isn2DisplayIdx(CurrentItem.Isn) : 0;

            return LineManipulationUtils.OrderAndCheckRange(ref fromIndex, ref toIndex, currentItemIndex, lineManipulationType, totalItemsCount);
        }

        /// <summary>
        /// Checks from and to display indices for the given manipulation. Any failure adds
        /// CodeLineManipulationIllegalRange to the range-ordering result, and currentItem may be
        /// replaced.
        /// </summary>
        internal virtual ValidationResult CheckLineManipulationData(LineManipulationType lineManipulationType, ref ITableElement currentItem, ElementReferenceBase from, ElementReferenceBase to, int totalItemsCount)
        {
            // Initialization
            int newHeaderIsn = 0;
            // Calculate the new range from and to based on parent and child relation
            int fromIndex = from.DisplayIndex;
            // Display indices are 1-based, and 0 means no element.
            int toIndex = to.DisplayIndex;
            // Don't forget to update the refrence
            ValidationResult orderAndCheckRangeResult = OrderAndCheckRange(ref fromIndex, ref toIndex, ref currentItem, lineManipulationType, ref newHeaderIsn, totalItemsCount);
            if (orderAndCheckRangeResult.IsValid)
            {
                // Get the displayIndex of the CurrentItem to calc a new header isn
                int currentItemIndex = currentItem != null ? this.GetElementReference(currentItem).DisplayIndex : 0;
                //First step - Initialization of all attributes
                bool check1 = false;
                bool check2 = false;
                bool check3 = false;
                bool resultCheck = true;
                switch (lineManipulationType)
                {
                    //Move Line
                    case LineManipulationType.Move:
                        // Move adds no checks beyond the range ordering.
                        break;
                    //Copy line
                    case LineManipulationType.Copy:
                    //Move To
                    case LineManipulationType.MoveTo:
                        // Both ends must be set and in order. check3 passes when either fromIndex
                        // is positive or toIndex is within the item count.
                        check1 = fromIndex != 0 && toIndex != 0;
                        check2 = fromIndex <= toIndex;
                        //Check if the range is valid
                        check3 = fromIndex > 0 || toIndex <= totalItemsCount;
                        // The current item may sit on either end of the range but not strictly
                        // inside it. For example, with range 3..6, current item 4 fails while 3 or
                        // 6 passes.
                        bool isNotInsideRange = !(currentItemIndex > fromIndex && currentItemIndex < toIndex);
                        resultCheck = check1 && check2 && check3 && isNotInsideRange;
                        if (lineManipulationType == LineManipulationType.MoveTo)
                        {
                            // When the current item is the last row of the range, that row
                            // (0-based toIndex - 1) is compared with the new header.
                            if (currentItemIndex == toIndex)
                            {
                                ITableElement targetItem = dataElementCollection[toIndex - 1];
                                if (newHeaderIsn == targetItem.HeaderIsn || (newHeaderIsn == 0 && targetItem.HeaderIsn <= 0))
                                {
                                    // We can't move displayed node previos to a different item - loosing it's header and children?!
                                    resultCheck = false;
                                }

                                // Trying hard: If current item refers to "to" item from different header or no header we can't create copy 
                                // of the same parent for it previous to it!
                                if (targetItem == currentItem && newHeaderIsn != targetItem.HeaderIsn)
                                {
                                    resultCheck = false;
                                }


                            }
                            // When the current item is the row just before the range start, the
                            // first row of the range is compared with the new header.
                            if (currentItemIndex+1 == fromIndex)
                            {
                                ITableElement targetItem = dataElementCollection[fromIndex - 1];
                                if (newHeaderIsn == targetItem.HeaderIsn || (newHeaderIsn == 0 && targetItem.HeaderIsn <= 0))
                                {
                                    // We can't move displayed node next to a different item - loosing it's header and children?!
                                    resultCheck = false;
                                }
                            }
                        }
                        // Every failure is reported with the same message code, added to whatever
                        // errors the range ordering produced.
                        if (!resultCheck)
                        {
                            ValidationError errorMessage = new ValidationError(StudioDllWrapper.MESSAGE_CODE.CodeLineManipulationIllegalRange);
                            orderAndCheckRangeResult.AddError(errorMessage);
                        }
                        return orderAndCheckRangeResult;
                    //Line to Top
                    case LineManipulationType.MoveToTop:
                        // MoveToTop needs a start index, and the current item must not be the
                        // first row of the range.
                        check1 = fromIndex != 0;
                        check2 = currentItemIndex != fromIndex;
                        //Check if the range is valid
                        check3 = fromIndex > 0 || toIndex <= totalItemsCount;
                        resultCheck = check1 && check2 && check3;
                        if (!resultCheck)
                        {
                            ValidationError errorMessage = new ValidationError(StudioDllWrapper.MESSAGE_CODE.CodeLineManipulationIllegalRange);
                            orderAndCheckRangeResult.AddError(errorMessage);
                        }
                        return orderAndCheckRangeResult;
                }
            }
            return orderAndCheckRangeResult;
        }

        /// <summary>
        /// Returns true if child managers should use jump to row functionality.
        /// </summary>
        public virtual bool SupportJumpToRow()
        {
            return true;
        }

        /// <summary>
        /// returns true if lineManipulation (Move, Copy) is supported for requested entry
        /// </summary>
        /// <param name="CurrentItem">Current item on collection</param>
        public virtual bool SupportLineManipulation(LineManipulationType lineManipulationType, ITableElement CurrentItem)
        {
            // No manipulation is supported unless a manager overrides this.
            return false;
        }

        public virtual bool SupportMultiSelection()
        {
            return false;
        }

        /// <summary>
        /// A null destination blocks only MoveToTop. MoveTo and MoveToTop need at least two items,
        /// and Copy needs at least one.
        /// </summary>
        internal virtual bool CanDoLineManipulation(LineManipulationType lineManipulationType, ITableElement destinationItem)
        {
            if (destinationItem == null)
            {
                if (lineManipulationType == LineManipulationType.MoveToTop)
                {
                    return false;
                }
            }
            else
            {
                switch (lineManipulationType)
                {
                    case LineManipulationType.MoveTo:
                    case LineManipulationType.MoveToTop:
                        if (dataElementCollection.Items.Count <= 1)
                        {
                            return false;
                        }
                        break;
                    case LineManipulationType.Copy:
                        if (dataElementCollection.Items.Count == 0)
                        {
                            return false;
                        }
                        break;
                }
            }
            return true;
        }
        #region IEnumerableHierarchy implementation
        public IHierarchyTraversingEnumerator GetHierarchyTraversingEnumerator()
        {
            // The enumerator is built lazily and cached. The first collection change drops it, so
            // the next call rebuilds it from the current items.
            if (hierarchyTraversingEnumerator == null)
            {
                CreateHierarchyTraversingEnumerator();
                dataElementCollection.Items.CollectionChanged += Items_CollectionChanged;
            }

            return hierarchyTraversingEnumerator;
        }

        protected virtual void CreateHierarchyTraversingEnumerator()
        {
            // By default - plain hierarchy
            hierarchyTraversingEnumerator = new FlatHierarchyEnumerator(this.EnumerableCollection);
        }
        #endregion

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Unsubscribing before clearing the cache keeps a single subscription when the
            // enumerator is built again.
            this.DataElementCollection.Items.CollectionChanged -= Items_CollectionChanged;
            this.hierarchyTraversingEnumerator = null;
        }

        public virtual IEnumerator GetEnumerator()
        {
            // Each call builds a new flat enumerator and does not use the cached hierarchy
            // enumerator.
            return new FlatHierarchyEnumerator(this.EnumerableCollection);
        }

        protected void SetDirty()
        {
            IsDirty = true;
        }

        public override void Close()
        {
            // The base close runs before the item properties are cleared.
            base.Close();
            ClearPropertiesForAllCollection();
        }

        private void ClearPropertiesForAllCollection()
        {
            // IsDataValid is held true while the items are cleared and then set back to its
            // earlier value.
            bool currentIsDataValid = this.DataElementCollection.IsDataValid;
            this.DataElementCollection.IsDataValid = true;
            this.DataElementCollection.InvalidateItemsClear();
            foreach (IPropertyListContainer p in this.Items.OfType<IPropertyListContainer>().Select(p => p))
            {
                p.ClearProperties(false);
            }
            this.DataElementCollection.IsDataValid = currentIsDataValid;
            // Removing a handler that was never added does nothing, so this also works when no
            // enumerator was built.
            UnregisterEventHandlers();
        }

        public virtual DataChangeEventArgs GetDataChangeEventArgs(string propertyName)
        {
            return new PropertyDataChangeEventArgs(propertyName);
        }
        public virtual void ExecuteChecker(ICheckerResultNode currentResultsNode, ITableElement tableElement, List<TorriMex.Studio.Navigation.NavigationHintBase> navigationHints)
        {
            // Elements that are not IValidatable are skipped without adding a hint. The line hint
            // is added before the checker runs so its results can navigate to the row by Isn.
            if (tableElement is IValidatable)
            {
                navigationHints.Add(new TorriMex.Studio.Navigation.NavigateToLineHint(new TorriMex.Studio.Navigation.FindItemByISN(tableElement.Isn)));
                ((IValidatable)tableElement).ExecuteChecker(currentResultsNode, navigationHints);
            }
        }
        public virtual void ExecuteChecker(ICheckerResultNode currentResultsNode, List<TorriMex.Studio.Navigation.NavigationHintBase> navigationHints)
        {
            foreach (ITableElement tableElement in this.Items)
            {
                // Each element gets its own copy of the hints, so the line hint added for one row
                // is not passed to the next.
                ExecuteChecker(currentResultsNode, tableElement, new List<TorriMex.Studio.Navigation.NavigationHintBase>(navigationHints));
            }
        }

        #region Reference

        public ElementReferenceBase GetElementReference(int itemIsn)
        {
            return GetElementReference(dataElementCollection.ByIsn(itemIsn));
        }

        public virtual ElementReferenceBase GetElementReference(ITableElement item)
        {
            // With a null item the reference keeps key 0, so IsKeyEmpty is true.
            DataElementReference reference = new DataElementReference(this.DataElementCollection);

            if (item != null)
            {
                reference.ReferencedElementKey = item.Isn;
            }

            return reference;
        }

        #endregion

        /// <summary>
        /// Only the collection-changed handler is removed. Per-line handlers are removed through
        /// UnregisterLineEventHandlers.
        /// </summary>
        public void UnregisterEventHandlers()
        {
            this.dataElementCollection.Items.CollectionChanged -= Items_CollectionChanged;
        }
    }
}
