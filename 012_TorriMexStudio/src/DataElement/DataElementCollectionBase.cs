/*
 * Keeps a managed copy of a line collection that lives in a native library, reached through
 * StudioDllWrapper, which knows this collection by Handle. Derived classes hold the items and
 * supply AddNewElement, GetLine, RemoveItem, the Before/AfterInitData hooks and enumeration. This
 * base drives opening, loading, creating, deleting, manipulating and saving lines, and saves at
 * once after each change when SupportRollback is false. Staleness is tracked at two levels:
 * Invalidate marks the whole collection so the next EnsureDataIsValid reloads everything through
 * InitData, while InvalidateItem, AddItemToDelete and AddItemToInsert queue per-line changes that
 * EnsureDataIsValid replays in order. Readers must call EnsureDataIsValid before iterating, and
 * listeners learn of changes through CollectionChanged, PropertyValueChanged and
 * CollectionInvalidated.
 */
using System;
using System.Collections;
using TorriMex.Common.Utils;
using TorriMex.Studio.Bridge;
using log4net;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using TorriMex.Studio.Utils;
using TorriMex.Studio.LineManipulation;
using System.Reflection;
using TorriMex.Studio.Property;


namespace TorriMex.Studio.DataElement
{
	/*
     * This class is a wrapper of the DllCollection objects. The DllCollection are similar to the DllDataVector, 
     * but some semantics should be different.
     * 
     * When the Dlls dataCtlData object is re-constructed as part of the ResetData, the All the proper collections,
     * that the data element contains will invalidate. When the .Net is asked for this collection (any change operation, and also for the display), 
     * the .Net object is getting updated from the Dll.
     */

    /// <summary>
    /// Base class for collections of data elements. Each deriving class must know how to create its items.
    /// </summary>
    public abstract class DataElementCollectionBase : INotifyCollectionChanged, IEnumerable
    {
        #region InvalidateItems
        //struct ChangedItems list change type (invalidate/delete/add with item isn and after
        //item isn, in order to recover from a CancelNew.
        public delegate void ChangeTypeInvalidateDelegate(int isn);

        public delegate void InitCollectionDelegate();

        /// <summary>
        /// Called with a line's isn while an Invalidate entry is replayed, after RefreshLineData
        /// has reloaded that line; when null, the replay only reloads.
        /// </summary>
        public ChangeTypeInvalidateDelegate ChangeTypeInvalidatedelegate { get; set; }

        /// <summary>
        /// One queued per-line change; AfterIsn is set only by AddItemToInsert and gives the line
        /// the new one is placed after.
        /// </summary>
        public struct ChangedItems
        {
            public enum ChangeType
            {
                Invalidate,
                Add,
                Delete
            };
            public ChangeType changeType;
            public int Isn;
            public int AfterIsn;
        };

        /// <summary>
        /// Pending per-line changes in the order they were recorded; duplicates are kept, so an isn
        /// invalidated twice is reloaded twice on replay.
        /// </summary>
        protected List<ChangedItems> invalidateItems = new List<ChangedItems>();
        public bool HasInvalidateItems { get { return invalidateItems.Count > 0; } }

        /// <summary>
        /// Copy of the queue as it stood at the last replay; Close clears it.
        /// </summary>
        private List<ChangedItems> savedInvalidateItems = new List<ChangedItems>();
        public List<ChangedItems> InvalidateItems { get { return invalidateItems; } }
        public List<ChangedItems> SavedInvalidateItems { get { return savedInvalidateItems; } }


        /// <summary>
        /// Only records the request; the line is not reloaded until RefreshInvalidateItems runs.
        /// </summary>
        public void InvalidateItem(int isn)
        {
            invalidateItems.Add(new ChangedItems() { changeType = ChangedItems.ChangeType.Invalidate, Isn = isn });
        }

        public void AddItemToDelete(int isn)
        {
            invalidateItems.Add(new ChangedItems() { changeType = ChangedItems.ChangeType.Delete, Isn = isn });
        }

        public void AddItemToInsert(int itemIsn, int afterIsn)
        {
            invalidateItems.Add(new ChangedItems() { changeType = ChangedItems.ChangeType.Add, Isn = itemIsn, AfterIsn = afterIsn });
        }
        public void InvalidateItemsClear()
        {
            invalidateItems.Clear();
        }

        public void RefreshInvalidateItems()
        {
            if (invalidateItems.Count > 0)
            {
                savedInvalidateItems = new List<ChangedItems>(invalidateItems);
                InvalidateItemsClear();

                foreach (var changedItem in savedInvalidateItems)
                {
                    switch (changedItem.changeType)
                    {
                        case ChangedItems.ChangeType.Add:
                            InsertItem(changedItem.Isn, changedItem.AfterIsn);
                            break;
                        case ChangedItems.ChangeType.Delete:
                            DeleteItem(changedItem.Isn);
                            break;
                        case ChangedItems.ChangeType.Invalidate:
                            // Invalidate entries reload the line with clearProperties set to true
                            // before the callback sees it.
                            RefreshLineData(changedItem.Isn, clearProperties: true);
                            if (ChangeTypeInvalidatedelegate != null)
                                ChangeTypeInvalidatedelegate(changedItem.Isn);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The base versions of these three hooks do nothing, so queued entries have an effect only
        /// in a derived class that overrides them.
        /// </summary>
        public virtual void DeleteItem(Int32 itemIsn)
        {
        }

        public virtual void InsertItem(Int32 itemIsn, Int32 afterItemIsn)
        {
        }

        public virtual void RefreshLineData(Int32 isn, bool clearProperties)
        {
        }
        #endregion


        /// <summary>
        /// Never null after construction: a null logger passed to the constructor is replaced by
        /// one for this class.
        /// </summary>
        protected readonly ILog log;

        /// <summary>
        /// Context passed to every element's UnmarshalData; it stays null when the two-argument
        /// constructor is used.
        /// </summary>
        protected readonly object marshalingData;

        /// <summary>
        /// SupportRollback starts true, so nothing is saved to the native side until Save is called
        /// or a derived class turns rollback off.
        /// </summary>
        public DataElementCollectionBase(CreateNewDelegate<IDataElement> createNew, ILog log)
        {
            if (log == null)
            {
                log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            }
            this.log = log;
            SupportRollback = true;
            CreateNewDataElement = createNew;
            IsDataValid = true;
        }

        //this constructor is needed when the collection is a secondary data vector (and not a regular table), like a foreign keys.
        public DataElementCollectionBase(CreateNewDelegate<IDataElement> createNew, ILog log, object marshalingData)
            : this(createNew, log)
        {
            // A readonly field can be set only in a constructor; the chained constructor has
            // already set the logger, the factory and the flags.
            this.marshalingData = marshalingData;
            IsDataValid = true;
        }


        public bool SupportRollback { get; set; }

        /// <summary>
        /// The native side identifies this collection by this number, so it must be the same from
        /// Open through Close; it is whatever GetHashCode returns for this instance.
        /// </summary>
        public int Handle
        {
            get { return GetHashCode(); }
        }

        public CreateNewDelegate<IDataElement> CreateNewDataElement { get; set; }

        public bool IsDataValid { get; set; }

        /// <summary>
        /// Fetches line isn from the native side and unmarshals it into oldItem when one is given,
        /// updating it in place, or into a new element otherwise. The wrapper's boolean is only
        /// logged, and unmarshalling goes ahead either way.
        /// </summary>
        internal virtual IDataElement GetDataLine(int isn, IDataElement oldItem)
        {
            IntPtr marshalledData;
            bool res = StudioDllWrapper.Instance.GetLine(Handle, isn, out marshalledData);

            IDataElement element = UnMarshalData(marshalledData, marshalingData, oldItem);
            log.LogBooleanResult(res, "GetDataLine of a {0} element.", element.GetType().ToString());

            return element;
        }

        /// <summary>
        /// The factory is called only when no element is passed and receives the DataManager
        /// argument, while the element is always filled using this collection's marshalingData.
        /// </summary>
        protected virtual IDataElement UnMarshalData(IntPtr marshalledData, Object DataManager, IDataElement elem)
        {
            if (elem == null)
                elem = CreateNewDataElement(marshalledData, DataManager);
            elem.UnmarshalData(marshalledData, marshalingData);

            return elem;
        }

        /// <summary>
        /// Opens this collection as the child of parentHandle for the line primaryIsn. The native
        /// message is read back. On failure its formatted text goes to an error box, or, when that
        /// text is empty, the failure is logged. The buffer is freed in finally even if reading it
        /// throws, and the wrapper's boolean is returned.
        /// </summary>
        internal Boolean Open(Int32 parentHandle, Int32 primaryIsn, DllObjectType childType)
        {
            IntPtr messageInfo;
            bool res = StudioDllWrapper.Instance.OpenChildCollection(parentHandle, Handle, primaryIsn, (Int32)childType, out messageInfo);
            try
            {
                StudioDllWrapper.MESSAGE_INFO messageInfoStruct =
                    (StudioDllWrapper.MESSAGE_INFO)Marshal.PtrToStructure(messageInfo, typeof(StudioDllWrapper.MESSAGE_INFO));
                if (messageInfoStruct.Code != StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS)
                {   //error
                    Object[] args;
                    string message = MessageFormatter.GetFormattedMessage(messageInfoStruct, out args);
                    if (!string.IsNullOrEmpty(message))
                    {
                        MgMessageBox.ErrorBox(message);
                    }
                    else
                    {
                        log.LogBooleanResult(res, "Open secondary collection type of {0} of {1}",
                                             childType.ToString(), Handle.ToString());
                    }
                }
            }
            finally
            {
                //free the messageInfo pointer
                Marshal.FreeHGlobal(messageInfo);
            }

            return res;
        }

        /// <summary>
        /// Clears the replay copy, closes the native handle, then detaches every CollectionChanged
        /// subscriber so no listener remains on a closed collection.
        /// </summary>
        internal void Close()
        {
            bool result;
            SavedInvalidateItems.Clear();
            {
                result = StudioDllWrapper.Instance.Close(Handle);
                if (CollectionChanged != null)
                {
                    UnregisterEventListeners(CollectionChanged.GetInvocationList());
                }
            }

            log.LogBooleanResult(result, "Close the collection ");
        }

        internal void Save()
        {
            bool res = StudioDllWrapper.Instance.Save(Handle);
            log.LogBooleanResult(res, "Save of DataElementCollection");
        }

        /// <summary>
        /// A positive isn from the native side means the line exists, and GetLine then pulls it
        /// into the derived store after afterElementIsn. The native value is returned as is, so
        /// callers see zero or a negative number on failure.
        /// </summary>
        protected Int32 CreateLine(Int32 afterElementIsn, Int32 inHeaderIsn)
        {
            int newIsn = -1;
            {
                newIsn = StudioDllWrapper.Instance.CreateLine(Handle, afterElementIsn, inHeaderIsn);
                if (newIsn > 0)
                {
                    GetLine(newIsn, afterElementIsn);

                    // Without rollback, every successful change is committed right away.
                    if (!SupportRollback)
                    {
                        Save();
                    }
                }
            }
            return newIsn;
        }

        /// <summary>
        /// Sends the manipulation type, destination key, header isn and marshalled range with its
        /// count in one native call, and returns the resulting isn. It does not touch the managed
        /// items, and it saves only when the isn is positive and rollback is off.
        /// </summary>
        protected int LineManipulation(LineManipulationDataDescription lineManipulationDataDescription)
        {
            int newIsn = StudioDllWrapper.Instance.LineManipulation(Handle,
                (int)lineManipulationDataDescription.LineManipulationType,
                lineManipulationDataDescription.DestinationItemErb.MarshalKey(), lineManipulationDataDescription.inHeaderIsn,
                lineManipulationDataDescription.ConvertRangeToDllElement(), lineManipulationDataDescription.GetRangeCount);
            if (newIsn > 0 && !SupportRollback)
            {
                Save();
            }
            return newIsn;
        }

        /// <summary>
        /// Deletes line key on the native side and returns the native code. On success, RemoveItem
        /// drops it from the managed store, the change is saved when rollback is off, and an item
        /// that is a property list container has its properties cleared. On failure, only a
        /// non-empty formatted message is logged. The message buffer is always freed.
        /// </summary>
        protected virtual StudioDllWrapper.MESSAGE_CODE DeleteLine(Int32 key, IDataElement item, Object dataInfo)
        {
            StudioDllWrapper.MESSAGE_CODE answer;
            IntPtr messageInfo = new IntPtr();
            StudioDllWrapper.Instance.DeleteLine(Handle, key, out messageInfo);
            try
            {
                StudioDllWrapper.MESSAGE_INFO messageInfoStructure =
                    (StudioDllWrapper.MESSAGE_INFO)Marshal.PtrToStructure(messageInfo, typeof(StudioDllWrapper.MESSAGE_INFO));
                answer = messageInfoStructure.Code;
                if (answer == StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS)
                {
                    RemoveItem(key, item);
                    if (!SupportRollback)
                    {
                        Save();
                    }
                    var propertyList = item as IPropertyListContainer;
                    //If the element has no property list, there is no checkout to delete the props
                    if (propertyList != null)
                    {
                        propertyList.ClearProperties(false);
                    }
                }
                else
                {
                    Object[] args;
                    string message = MessageFormatter.GetFormattedMessage(messageInfoStructure, out args);
                    if (!string.IsNullOrEmpty(message))
                    {
                        log.LogBooleanResult(messageInfoStructure.Code == StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS, message);
                    }
                }
            }
            finally
            {
                //free the messageInfo pointer
                Marshal.FreeHGlobal(messageInfo);
            }
            log.LogBooleanResult(answer == StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS, "Delete line of key {0}", key.ToString());

            return answer;
        }

        internal virtual void ReInitSpecificDataInDll()
        {
            StudioDllWrapper.Instance.ReInitSpecificDataInDll(Handle);
        }


        /// <summary>
        /// True only while InitData runs; NeedToRefreshData and EnsureDataIsValid check it so that
        /// reads made by the hooks during a load start neither a nested reload nor a replay.
        /// </summary>
        protected bool isInitializingData;

        /// <summary>
        /// Full reload in a fixed order: the derived store is emptied in BeforeInitData, lines are
        /// pulled, the data is marked valid, and AfterInitData runs. The loading flag is then
        /// dropped, and the queue is discarded because the fresh lines already include those
        /// changes. Reset is raised last, so handlers that read through EnsureDataIsValid find
        /// valid data and trigger no second load.
        /// </summary>
        public virtual void InitData()
        {
            isInitializingData = true;
            BeforeInitData();
            GetLines();
            IsDataValid = true;
            AfterInitData();
            isInitializingData = false;
            InvalidateItemsClear();
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// The native call returns a count and an array of 4-byte entries, one buffer pointer per
        /// line; each line is unmarshalled into a new element and handed to AddNewElement. For
        /// example, nLines 3 reads the entries at offsets 0, 4 and 8. Only the array itself is
        /// freed here, with FreeCoTaskMem.
        /// </summary>
        internal void GetLines()
        {
            IntPtr marshaledLines;
            //need to free it

            int nLines = StudioDllWrapper.Instance.GetLines(Handle, out marshaledLines);
            IntPtr temp = marshaledLines;
            IntPtr marshalledData = IntPtr.Zero;
            for (int cnt = 0; cnt < nLines; cnt++)
            {
                // Each entry is read as a 32-bit value and turned into a pointer.
                marshalledData = new IntPtr(Marshal.ReadInt32(temp));
                IDataElement newElem = UnMarshalData(marshalledData, marshalingData, null);

                AddNewElement(newElem);
                temp += 4;//size of isn
            }
            Marshal.FreeCoTaskMem(marshaledLines);
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;
        protected abstract void AddNewElement(IDataElement element);

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (CollectionChanged != null)
            {
                CollectionChanged(this, e);
            }
        }
        public event PropertyValueChangedEventHandler PropertyValueChanged;

        protected virtual void OnElementPropertyChanged(PropertyValueEventArgs e)
        {
            if (PropertyValueChanged != null)
            {
                PropertyValueChanged(this, e);
            }
        }

        public void OnElementPropertyChanged(String propertyName, Object newValue, Object oldValue)
        {
            OnElementPropertyChanged(new PropertyValueEventArgs(propertyName, newValue, oldValue));
        }

        public void OnElementPropertyChanged(object sender, bool refreshGuiOnly)
        {
            OnElementPropertyChanged(new PropertyValueEventArgs(sender, refreshGuiOnly));
        }

        /// <summary>
        /// Only flags the data and notifies; the reload waits for the next EnsureDataIsValid.
        /// </summary>
        public void Invalidate()
        {
            IsDataValid = false;
            OnCollectionInvalidated();
        }


        public event EventHandler CollectionInvalidated;


        protected virtual void OnCollectionInvalidated()
        {
            if (CollectionInvalidated != null)
            {
                CollectionInvalidated(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// True when the collection was invalidated and no load is already running.
        /// </summary>
        public bool NeedToRefreshData
        {
            get { return !IsDataValid && !isInitializingData; }
        }

        //*must* be called before iterating over a data element collection
        public virtual void EnsureDataIsValid()
        {
            // A call does either a full reload or a queue replay, never both; the reload clears
            // the queue, since the fresh data already includes it.
            if (NeedToRefreshData)
            {
                InitData();
            }
            else
            {
                //RefreshInvalidateItems must return atomatically if we are in InitData
                if (!isInitializingData)
                {
                    RefreshInvalidateItems();
                }
            }
        }

        protected abstract void BeforeInitData();

        protected abstract void AfterInitData();

        /// <summary>
        /// Removes from CollectionChanged each delegate in the list that the predicate accepts, and
        /// all of them when no predicate is given; each is cast to
        /// NotifyCollectionChangedEventHandler.
        /// </summary>
        protected void UnregisterEventListeners(IEnumerable<Delegate> invocationList,Predicate<Delegate> toRemove = null)
        {
            if(toRemove == null)
                toRemove = delegate(Delegate x){ return true;};
            
            foreach (var del in invocationList)
            {
                var t = toRemove(del);
                if (!t) continue;
                
                CollectionChanged -= (NotifyCollectionChangedEventHandler)del;
            }
        }

        /// <summary>
        /// Derived classes load line key, new or existing, into their store, placed after
        /// insertAfterKey.
        /// </summary>
        internal abstract void GetLine(Int32 key, Int32 insertAfterKey);
        internal abstract void RemoveItem(Int32 key, IDataElement item);

        internal virtual void AddItem(IDataElement item)
        {
        }

        internal virtual void InsertItem(int index, IDataElement item)
        {
        }

        #region IEnumerable Members

        public abstract IEnumerator GetEnumerator();

        #endregion

        /*Internal api for RecordCollection*/

        /// <summary>
        /// Raises a NotifyCollectionChangedEventArgs event with NotifyCollectionChangedAction.Reset.
        /// </summary>
        public void RaiseCollectionReset()
        {
            // Tells listeners to rebuild their view without reloading anything from the native
            // side.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
