/*
 * Keeps an ordered list of table elements, keyed by isn, in step with lines supplied by the base
 * collection, and raises collection-change notifications when lines are added, removed, replaced
 * or reloaded. Elements come from the base class's GetDataLine and CreateLine, get
 * setDirtyDelegate attached, and are placed in Items through the add, insert and remove overrides.
 * Positions use two schemes, 0-based list indexes and 1-based display indexes, with isn as the
 * key, and several methods convert between them. A reload runs BeforeInitData (free, dispose,
 * clear) and later AfterInitData (init hook, reset event). Reading Items first calls
 * EnsureDataIsValid, so most members can trigger validation.
 */
using log4net;
using TorriMex.Common.Utils;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.LineManipulation;
using TorriMex.Studio.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using static TorriMex.Studio.Bridge.StudioDllWrapper;

namespace TorriMex.Studio.DataElement
{
    public class DataElementCollection : DataElementCollectionBase
    {
        /// <summary>
        /// Backing store for Items; DeleteItem and SepereateRange read it directly, which skips the
        /// EnsureDataIsValid call made by the Items getter.
        /// </summary>
        KeyedTableElementCollection items;
        /// <summary>
        /// Attached to every element that passes through the GetDataLine override or AddNewElement,
        /// so edited elements can report themselves dirty.
        /// </summary>
        SetDirtyDelegate setDirtyDelegate;

        /// <summary>
        /// Called once per element in BeforeInitData, before that element is disposed.
        /// </summary>
        public FreeItemDelegate FreeItemDelegate { private get; set; }
        public InitItemDelegate InitItemDelegate { private get; set; }

        public DataElementCollection(CreateNewDelegate<IDataElement> createNew, ILog log, SetDirtyDelegate setDirtyDelegate = null)
            : base(createNew, log)
        {
            this.setDirtyDelegate = setDirtyDelegate;
            FreeItemDelegate = FreeItemDelegate;
            InitItemDelegate = InitItemDelegate;
            Items = new KeyedTableElementCollection();
        }

        internal override IDataElement GetDataLine(int isn, IDataElement item)
        {
            // The override attaches the dirty delegate to each line fetched through it, whether
            // new or refilled from item.
            IDataElement retVal = base.GetDataLine(isn, item);
            retVal.SetDirtyDelegate = setDirtyDelegate;
            return retVal;
        }

        //Only re-read will fix the collection internally. Use Get/AddDataLine if eligible
        public ITableElement GetObjectByIsn(int isn)
        {
            // Calls base.GetDataLine directly, so the override is skipped: the result has no dirty
            // delegate attached and is not stored in Items.
            return (ITableElement)base.GetDataLine(isn, null);
        }

        #region Item acees
        public ITableElement ByDisplayIndex(int index) // index is 1-based
        {
            // Display index 0 means "no line", matching the 0 that DisplayIdxByItem and
            // Isn2DisplayIdx return when nothing is found.
            if (index == 0) return null;
            if (Items == null || Items.Count == 0) return null;
            if (index >= 1 && index <= Items.Count)
                return Items[index - 1];
            return null;
        }

        public KeyedTableElementCollection Items
        {
            get
            {
                EnsureDataIsValid();
                return items;
            }
            set
            {
                items = value;
            }
        }

        public ITableElement this[int index]
        {
            get
            {
                ITableElement retVal = null;
                // Out-of-range indexes, negative ones included, return null instead of throwing.
                if (index >= 0 && index < Items.Count)
                {
                    retVal = Items[index];
                }
                return retVal;
            }
        }
        #endregion

        #region Protected
        protected override void BeforeInitData()
        {
            if (Items != null)
            {
                // Freeing runs as a separate pass before any disposal, so the delegate always sees
                // elements that have not been disposed yet.
                if (FreeItemDelegate != null)
                    foreach (var element in Items)
                        FreeItemDelegate(element);

                foreach (var element in Items)
                    if (element is IDisposable)
                        ((IDisposable)element).Dispose();

                Items.Clear();
            }
            else Items = new KeyedTableElementCollection();
            log.Debug("Start InitData " + Items.GetType());
        }

        protected override void AfterInitData()
        {
            // The init hook runs before RaiseResetEvent, so listeners that react to the reset see
            // already-initialised elements.
            if (InitItemDelegate != null)
                foreach (var element in Items)
                    InitItemDelegate(element);

            Items.RaiseResetEvent();
            log.Debug("End InitData " + Items.GetType());
        }

        internal override void GetLine(int isn, int insertAfterIsn)
        {
            ITableElement line = (ITableElement)GetDataLine(isn, null);
            // For example, with keys [10, 20, 30] and insertAfterIsn 20, GetInsertPosition returns
            // 2 and the line goes between 20 and 30.
            Items.Insert(GetInsertPosition(insertAfterIsn), line);
        }

        protected override void AddNewElement(IDataElement element)
        {
            element.SetDirtyDelegate = setDirtyDelegate;
            Items.Add((ITableElement)element);
        }
        #endregion

        #region Internals
        internal void RefreshDataCollection()
        {
            // Passes createNew true, so every line is fetched without reusing the existing element
            // and the slot gets the new one.
            for (int i = 0; i < Items.Count; i++)
                RefreshDataLineByIndex(i, true, false);
        }

        internal ITableElement RefreshDataLineByIsn(int isn)
        {
            int index = Isn2DisplayIdx(isn);
            return RefreshDataLineByIndex(index - 1, false, false);
        }

        internal ITableElement RefreshDataLineByIndex(int index, bool createNew, bool clearProperties)
        {
            ITableElement existingValue = null;
            // Passing the current element at this slot lets GetDataLine refill it; with createNew
            // true, null is passed and GetDataLine works without an existing element.
            if (!createNew)
                existingValue = ByDisplayIndex(index + 1);

            // The result is written back into the same slot, so the list keeps its order even when
            // GetDataLine returns a different object.
            ITableElement retVal = (ITableElement)GetDataLine(Items[index].Isn, existingValue);
            Items[index] = retVal;

            if (clearProperties && retVal is IPropertyListContainer)
                ((IPropertyListContainer)retVal).ClearProperties(false);
            return retVal;
        }

        internal MESSAGE_CODE DeleteLine(ITableElement element, object dataInfo)
        {
            MESSAGE_CODE retVal = base.DeleteLine(element.Isn, element, dataInfo);
            // Listeners get a Remove event only when the base delete reports SUCCESS; on any other
            // code the list view is not notified.
            if (retVal == MESSAGE_CODE.SUCCESS)
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, element));
            return retVal;
        }

        internal ITableElement CreateLine(int afterElementIsn, int inHeaderIsn)
        {
            int isn = base.CreateLine(afterElementIsn, inHeaderIsn);

            // This check only affects logging; the method still returns the lookup result, which
            // is null when the isn is not in Items.
            if (Items.GetItemByKey(isn) != null)
            {
                log.LogBooleanResult(isn > 0, "CreateLine: create line of type {0}", Items.GetItemByKey(isn).ToString());
            }
            else
            {
                log.ErrorFormat("CreateLine: Unexpected isn returned from CreateLine(). related line could not be found based on a given isn. isn=[{0}]",isn);
            }

            // No Add event is raised for an isn of 0 or below.
            if (isn > 0)
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, Items.GetItemByKey(isn)));

            return Items.GetItemByKey(isn);
        }

        internal int DoLineManipulation(LineManipulationDataDescription lineManipulationDataDescription)
        {
            int isn = LineManipulation(lineManipulationDataDescription);
            // A single Reset event is raised instead of per-item events.
            if (isn > 0)
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

            return isn;
        }

        internal ITableElement CreateLine(ITableElement element, int inHeaderIsn)
        {
            // A null element becomes -1 as the "after" isn for the base CreateLine.
            int isn = element == null ? -1 : element.Isn;
            return CreateLine(isn, inHeaderIsn);
        }

        internal int DisplayIdxByItem(Object item)
        {
            // Linear search using Equals; returns the 1-based position, or 0 when the item is
            // absent.
            for (int index = 0; index < Items.Count; index++)
            {
                if (Items[index].Equals(item))
                    return index + 1;
            }
            return 0;
        }

        internal int Isn2Idx(int isn)
        {
            return Isn2DisplayIdx(isn) - 1;
        }

        internal override void RemoveItem(int key, IDataElement item)
        {
            Items.Remove((ITableElement)item);
        }

        internal override void AddItem(IDataElement item)
        {
            Items.Add((ITableElement)item);
        }

        internal override void InsertItem(int index, IDataElement item)
        {
            Items.Insert(index, (ITableElement)item);
        }

        private int GetInsertPosition(int afterElemIsn)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                // Returns the slot after the matching key; when no key matches, 0 puts the line at
                // the front.
                if (Items.GetKey(Items[i]) == afterElemIsn)
                    return i + 1;
            }
            return 0;
        }
        #endregion

        public override System.Collections.IEnumerator GetEnumerator()
        {
            // Enumerates Items, so enumeration also goes through EnsureDataIsValid.
            return ((IEnumerable)Items).GetEnumerator();
        }

        public int DisplayIdx2Isn(int idx) //1 based
        {
            int retVal = 0;
            // Out-of-range display indexes give isn 0.
            if (idx > 0 && idx - 1 < Items.Count)
                retVal = Items[idx - 1].Isn;

			return retVal;
        }

        public int Isn2DisplayIdx(int isn)
        {
            return Items.IndexOf(Items.GetItemByKey(isn)) + 1;
        }

        public ITableElement ByIsn(int isn)
        {
            return Items.GetItemByKey(isn);
        }

        public void ReplaceItem(ITableElement newValue, ITableElement oldValue, int isn)
        {
            if (oldValue != newValue)
            {
                // The slot is located by isn, so isn must still map to oldValue's position; the !=
                // test compares references.
                Items[Isn2Idx(isn)] = newValue;
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, newValue, oldValue));
            }
        }

        internal virtual List<ITableElement> SortByIndex(IList selectedItems)
        {
            List<ITableElement> retVal = new List<ITableElement>();
            foreach (var item in selectedItems)
            {
                // Entries that are not ITableElement are dropped from the result.
                if (item is ITableElement)
                    retVal.Add((ITableElement)item);
            }
            retVal.Sort((ITableElement a, ITableElement b) =>
            {
                // Each comparison scans Items twice; items not in the collection get index 0 and
                // sort first.
                int indexOfSelectedItem = DisplayIdxByItem(a);
                int indexOfOtherItem = DisplayIdxByItem(b);
                return indexOfSelectedItem.CompareTo(indexOfOtherItem);
            });

            return retVal;
        }

        /// <summary>
        /// arranges all selected rows into pairs of first and last 
        /// index of sucsessive rows in selectedItems list
        /// used for copy row and deleterow commands
        /// if last is the same as first it means that there are no successive selections.
        /// hence it is the only row selected in that range
        /// </summary>
        /// <param name="selectedItems"></param>
        /// <returns></returns>
        internal List<IList> SepereateRange(IList selectedItems)
        {
            List<IList> ranges = new List<IList>();
            int i = 0;
            // Example: entries at display indexes 3, 4, 5, 8 give i=0 with pairs 3-4 and 4-5
            // joined (end becomes 5, i=3), then 5-8 splits (i=3), so the range is [3,5]; i=3 is
            // the last entry, giving [8,8]. The result is [[3,5],[8,8]].
            while (i < selectedItems.Count)
            {
                bool areSeperated = false;
                int indexOfSecond = -1;
                ITableElement tableElemStart = null;
                ITableElement tableElemEnd = null;
                tableElemEnd = tableElemStart = selectedItems[i] as ITableElement;

                if (i < selectedItems.Count - 1)
                {
                    // Only neighbouring entries are compared, so a run is found only when its
                    // items follow each other in selectedItems order as well as in display order.
                    for (int j = i; j < selectedItems.Count - 1 && !areSeperated; j++)
                    {
                        ITableElement first = selectedItems[j] as ITableElement;
                        ITableElement second = selectedItems[j + 1] as ITableElement;
                        int indexOfFirst = DisplayIdxByItem(first);
                        indexOfSecond = DisplayIdxByItem(second);
                        if (indexOfFirst + 1 == indexOfSecond)
                        {
                            // Reads the field at 0-based position indexOfSecond-1, which is the
                            // element at display index indexOfSecond.
                            tableElemEnd = items[indexOfSecond - 1];
                            i = j + 2;
                        }
                        else
                        {
                            areSeperated = true;
                            // The entry that broke the run becomes the start of the next range.
                            i = j + 1;
                        }
                    }
                }
                else //only one element left
                    i = selectedItems.Count;

                List<ITableElement> tmpRange = new List<ITableElement>();
                tmpRange.Add(tableElemStart);
                tmpRange.Add(tableElemEnd);
                ranges.Add(tmpRange);
            }
            return ranges;
        }

        public override void RefreshLineData(int isn, bool clearProperties)
        {
            int idx = Isn2Idx(isn);
            // An isn missing from Items yields a negative index here and the refresh is skipped.
            if (idx >= 0)
            {
                RefreshDataLineByIndex(idx, false, clearProperties);
                // The property notification is raised with the element now stored for the isn,
                // which may be a new object after the refresh.
                OnElementPropertyChanged(ByIsn(isn), true);
            }
        }

        public override void DeleteItem(int itemIsn)
        {
            var itemToRemove = items.GetItemByKey(itemIsn);
            items.Remove(itemToRemove);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, itemToRemove));
        }

        public override void InsertItem(int itemIsn, int afterItemIsn)
        {
            // GetLine both fetches and inserts the line, so the lookup below finds it at its new
            // position for the indexed Add event.
            GetLine(itemIsn, afterItemIsn);
            var itemToInsert = items.GetItemByKey(itemIsn);
            int index = items.IndexOf(itemToInsert);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, itemToInsert, index));
        }

        public void EnsureFormsDataIsValid(InitCollectionDelegate initFormDataCollectionDelagate, ChangeTypeInvalidateDelegate ChangeTypeInvalidateDelegate)
        {
            // A full refresh is delegated to the caller's init delegate and ends the method;
            // invalidated items are not handled in that case.
            if (NeedToRefreshData)
            {
                initFormDataCollectionDelagate();
                return;
            }

            if (InvalidateItems.Count() > 0)
            {
                // The change-type delegate is set only while RefreshInvalidateItems runs and then
                // cleared, so it does not stay in effect for later refreshes.
                ChangeTypeInvalidatedelegate = ChangeTypeInvalidateDelegate;
                RefreshInvalidateItems();
                ChangeTypeInvalidatedelegate = null;
                return;
            }

            // Reading Items runs EnsureDataIsValid; the value itself is not used.
            var temp = Items;
        }
    }
}
