/*
 * Maintains an index editor's two-level table, with keys as group headers in keyCollection and
 * their segments as child lines in the inherited dataElementCollection, both created, updated and
 * deleted through StudioDllWrapper handles. Dbh is resolved on demand from DbhReference and
 * supplies the limits (FmInfo) and the field, key and segment collections that the Can... checks
 * and the date-time helpers read. Rollback is off, so key creation and every commit save the
 * collections immediately. Property edits come in through ItemChangePropertyCallback, which
 * applies the change and commits it, and screen edits come in through ScreenPropertyChanged. When
 * a segment's field becomes or stops being a date field paired with a time field (PartOfDatetime),
 * DataPropertyChanged asks the view model to delete or create the following time segment, and
 * PostDependentLineCreation then points the new segment at the time field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using log4net;

using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Repositories.Tables.DB.Keys
{
    /// <summary>
    /// Key items are the group headers and IndexSegColumns are the lines under them; IsGroupItem,
    /// GetGroupIsn and GetHeaderIsn all tell them apart by runtime type.
    /// </summary>
    public class DbIndexManager : MultipleElementManager
    {
        /// <summary>
        /// Upper bound on segments per key, used with the file manager's segments-per-key limit.
        /// </summary>
        private const int MAXIMUM_SEGMENTS = Int16.MaxValue - 2;
        /// <summary>
        /// Dbh stays null until this reference is set and resolves, and methods such as
        /// CanCreateHeaderLine read Dbh.FmInfo directly, so it must be set before they are called.
        /// </summary>
        public ComponentElementReference DbhReference { get; set; }
        /// <summary>
        /// The factory lambda captures this and reads Dbh each time it builds a Key, so it picks up
        /// whatever DbhReference holds at that moment rather than at construction.
        /// </summary>
        public DataElementCollection BlankKeyCollection { get; set; }

        /// <summary>
        /// Unlike the segment collection built in the constructor, this factory uses the
        /// parameterless IndexSegColumns constructor.
        /// </summary>
        public DataElementCollection BlankSegCollection { get; set; }

        private DataElementCollection keyCollection;
        /// <summary>
        /// The setter reads the current keyCollection before replacing it, so a collection must
        /// already be assigned. The constructor assigns one. Handlers are moved from the old keys
        /// to the new ones, and the KeyCollection notification then runs InitKeyCollection through
        /// the OnPropertyChanged override.
        /// </summary>
        public DataElementCollection KeyCollection
        {
            get { return keyCollection; }
            set
            {
                foreach (Key keyRow in keyCollection.Items)
                {
                    UnregisterLineEventHandlers(keyRow);
                }
                keyCollection = value;
                foreach (Key keyRow in keyCollection.Items)
                {
                    RegisterLineEventHandlers(keyRow);
                }

                OnPropertyChanged("KeyCollection");
            }
        }

        /// <summary>
        /// type for event that is raised when data segment of date and time field is changed
        /// </summary>
        public delegate void DataPropertyChangedDelegate(bool shouldCreateDependentSegment, bool hasDependentSegment);

        /// <summary>
        /// event is raised when data segment of date and time field is changed
        /// </summary>
        public event DataPropertyChangedDelegate DataPropertyChanged;

        /// <summary>
        /// invokes DataPropertyChanged event
        /// </summary>
        /// <param name="shouldCreateDependentSegment"></param>
        /// <param name="hasDependentSegment"></param>
        protected void OnDataPropertyChanged(bool shouldCreateDependentSegment, bool hasDependentSegment)
        {
            if (DataPropertyChanged != null)
            {
                DataPropertyChanged(shouldCreateDependentSegment, hasDependentSegment);
            }
        }

        #region C'tor / D'tor
        /// <summary>
        /// The segment collection is assigned before Open() and InitData() are called, and
        /// keyCollection only after them.
        /// </summary>
        public DbIndexManager() : base(DllObjectType.IndexSegment)
        {
            // this collection is used to get blank KEY entities to avoid continues DLL openings/closemes
            BlankKeyCollection = new DataElementCollection(
            (System.IntPtr a, object b) => { return new Key(Dbh); },
            LogManager.GetLogger(GetType().Name),
            null);

            // this collection is used to get blank SEG entities to avoid continues DLL openings/closemes
            BlankSegCollection = new DataElementCollection(
            (System.IntPtr a, object b) => { return new IndexSegColumns(); },
            LogManager.GetLogger(GetType().Name),
            null);

            // I. Add the handles....
            dataElementCollection = new DataElementCollection(
            (System.IntPtr a, object b) => { return new IndexSegColumns(Dbh); },
            Log,
            null
            );

            // II. Open the datasource
            Open();

            // III. Finally - fetch the data
            InitData();

            // This assigns the field directly and bypasses the KeyCollection setter, so no key
            // handlers are registered and no KeyCollection notification is raised here.
            keyCollection = new DataElementCollection(
            (System.IntPtr a, object b) => { return new Key(Dbh); },
            Log,
            null
            );
        }
        #endregion C'tor / D'tor

		/// <summary>
		/// Returns null when the reference is unset or unresolved. Otherwise it casts the
		/// referenced element to DataSourceDefinition and its Dbh to DataSourceDBH, and either cast
		/// throws if the type differs.
		/// </summary>
		public DataSourceDBH Dbh
        {
            get
            {
                if (DbhReference == null || !DbhReference.HasReferencedElement)
                    return null;
                return (DataSourceDBH)((DataSourceDefinition)DbhReference.ReferencedElement).Dbh;
            }
        }

        /// <summary>
        /// CreateGroupHeaderLine and CommitChanges test this to decide whether to save at once, and
        /// InitKeyCollection copies it onto KeyCollection.
        /// </summary>
        public override bool SupportRollback
        {
            get
            {
                // Keys collection should not support rollback!!!
                // Application switch-case are dependant on this value and will not undo keys collection in the DataMgr
                return false;
            }
        }
        #region IDataSource

        /// <summary>
        /// A key is grouped by its own Isn and a segment by its HeaderIsn, so a key and its
        /// segments share one group number.
        /// </summary>
        internal override int GetGroupIsn(ITableElement o)
        {
            if (o is Key)
                return ((Key)o).Isn;

            return o.HeaderIsn;
        }

        internal override bool IsGroupItem(object o)
        {
            return o is Key;
        }

        internal override ITableElement CreateLine(InsertLocation insertLocation, ITableElement relatedItem)
        {
            return CreateSegmentLine(relatedItem, GetKeyIsn(relatedItem, insertLocation), insertLocation);
        }

        /// <summary>
        /// The result is true whenever the key count is below MaxKeys, or when FmInfo marks an SQL
        /// table. For example, with MaxKeys 4, four existing keys and a non-SQL table, it returns
        /// false.
        /// </summary>
        internal override bool CanCreateHeaderLine(ITableElement currentItem)
        {
            bool retVal = false;
            // Validate according to maximum number of keys
            var fmInfo = Dbh.FmInfo;
            if (Dbh.IsXMLSource && Dbh.KeyCollection.Items.Count < fmInfo.MaxKeys)
            {
                retVal = true;
            }
            else if (fmInfo.IsSQLTable || Dbh.KeyCollection.Items.Count < fmInfo.MaxKeys)
            {
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// A null current item allows the insert. For XML sources with room for another key,
        /// inserting before the first key is refused, whether the current item is that key or one
        /// of its segments. All other cases follow the same limit as CanCreateHeaderLine.
        /// </summary>
        internal override bool CanCreateHeaderLineBefore(ITableElement currentItem)
        {
            bool retVal = false;
            var fmInfo = Dbh.FmInfo;
            if (currentItem != null)
            {
                if (Dbh.IsXMLSource && Dbh.KeyCollection.Items.Count < fmInfo.MaxKeys)
                {
                    if (currentItem is Key && Dbh.KeyCollection.Items.IndexOf(currentItem) == 0)
                        //First key so Create 'Before' should be greyed out
                        retVal = false;
                    else
                    {
                        // For a segment this finds its owning key; for a key, GetHeaderIsn returns
                        // its own Isn, so the lookup finds the key itself.
                        var currentKey = Dbh.KeyCollection.Items.GetItemByKey(GetHeaderIsn(currentItem)) as Key;
                        if (Dbh.KeyCollection.Items.IndexOf(currentKey) == 0)
                            //First key so Create 'Before' should be greyed out
                            retVal = false;
                        else
                            retVal = true;
                    }
                }
                else if (fmInfo.IsSQLTable || Dbh.KeyCollection.Items.Count < fmInfo.MaxKeys)
                {
                    retVal = true;
                }
            }
            else
            {
                retVal = true;
            }

            return retVal;
        }

        internal override bool CanCreateLine(ITableElement currentItem)
        {
            bool retVal = false;
            if (currentItem != null)
                retVal = CanCreateSegmentLine(currentItem);
            return retVal;
        }

        /// <summary>
        /// A segment can't precede the key that owns it, so this returns false on a Key and true on
        /// a segment only when the key's segment limit allows it.
        /// </summary>
        internal override bool CanCreateLineBefore(ITableElement currentItem)
        {
            bool retVal = false;
            if (currentItem != null)
            {
                //it is not possible to create a Segment line before Key
                if (currentItem is Key)
                    retVal = false;
                else
                    retVal = CanCreateSegmentLine(currentItem);
            }
            return retVal;
        }

        internal override bool CanDeleteLine(ITableElement currentItem)
        {
            return currentItem != null;
        }

        /// <summary>
        /// Only the time half of a date-time pair is locked, because PostDependentLineCreation sets
        /// its field from the paired date field. All other items stay editable.
        /// </summary>
        internal override bool CanEditItem(ITableElement CurrentItem)
        {
            bool canEdit = true;
           
            if (CurrentItem is IndexSegColumns)
            {
                var indexSegmentColumn = (IndexSegColumns) CurrentItem;
                // disallow edit of the time segment that belongs to a date and time pair
                if (!indexSegmentColumn.FldReference.IsKeyEmpty)
                {
                    var fld = indexSegmentColumn.FldReference.ReferencedElement as Fld;
                    if (fld != null && fld.Attr == com.torrimex.util.StorageAttributeType.TIME &&
                        fld.PropList.PartOfDatetime != 0)
                    {
                        canEdit = false;
                    }
                }
            }

            return canEdit;
        }

        internal override bool CanExecuteChecker(ITableElement CurrentItem)
        {
            return false;
        }


        /// <summary>
        /// Determines if given item has displayable index
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public override bool HasDisplayIndex(object data)
        {
            return data is IndexSegColumns;
        }


        /// <summary>
        /// The DLL inserts the new key after afterKeyIsn. For a before-insert, the previous key's
        /// Isn is passed instead, which is 0 when the current key is first. For example, with keys
        /// 3, 7 and 9 and a segment of key 7 current, inserting before passes 3.
        /// </summary>
        internal override ITableElement CreateGroupHeaderLine(InsertLocation insertLocation, ITableElement orgCurrentItem)
        {
            int currentKeyIsn = 0;
            currentKeyIsn = GetHeaderIsn(orgCurrentItem);
            // we create a new key line before the current key - we need the previous key isn in this case
            int afterKeyIsn = currentKeyIsn;
            if (insertLocation == InsertLocation.BeforeCurrentItem)
                afterKeyIsn = GetPrevKeyIsn(currentKeyIsn);
            int newHandle = StudioDllWrapper.Instance.CreateLine(keyCollection.Handle, afterKeyIsn, -1);

            // The key collection is saved straight after the DLL call, even when creation failed.
            if (!SupportRollback)
            {
                //keleyCollection does not support rollback so save should be performed 
                keyCollection.Save();
            }

            // A non-positive handle means nothing was created and null is returned. Otherwise the
            // handle is also the key under which the new line is fetched and looked up.
            if (newHandle > 0)
            {
                IsDirty = true;
                keyCollection.GetLine(newHandle, afterKeyIsn);
                return keyCollection.Items.GetItemByKey(newHandle);
            }
            return null;
        }

        /// <summary>
        /// Keys are deleted through keyCollection. Segments are deleted through the segment
        /// collection, and the keys are refreshed only on success. Any other element is left alone
        /// and reported as success.
        /// </summary>
        internal override StudioDllWrapper.MESSAGE_CODE DeleteLine(ITableElement element, object operationArgs)
        {
            StudioDllWrapper.MESSAGE_CODE errCode = StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS;

            if (element is Key)
            {
                errCode = keyCollection.DeleteLine((Key)element, operationArgs);
                IsDirty = true;
            }

            else if (element is IndexSegColumns)
            {
                // I. at this point the delete already occurred at the studio - now we need to refresh the data...
                errCode = dataElementCollection.DeleteLine(element, operationArgs);
                if (errCode == StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS)
                {
                    keyCollection.RefreshDataCollection();
                }
            }

            return errCode;
        }

        /// <summary>
        /// No field-level validation is done here; every value is accepted.
        /// </summary>
        internal override bool ValidateFieldData(ITableElement item, string propertyName, object newValue, out string errorMessage)
        {
            errorMessage = null;
            return true;
        }

        #endregion Iser

        #region implementation of DataSource abstarct class
        protected override void CreateHierarchyTraversingEnumerator()
        {
            hierarchyTraversingEnumerator = new DbIndexHierarchyEnumerator(this);
        }

        public override IEnumerator GetEnumerator()
        {
            return new DbIndexHierarchyEnumerator(this);
        }
        /// <summary>
        /// Keys are written through the key collection's handle and everything else through the
        /// segment handle; a non-segment item reaches that call as null after the as-cast. Both
        /// collections are then saved, because rollback is off.
        /// </summary>
        public override void CommitChanges(object currentEdit)
        {
            if (currentEdit is Key)
                UpdateElement(KeyCollection.Handle, currentEdit as Key);
            else
                UpdateElement(Handle, currentEdit as IndexSegColumns);

            if (!SupportRollback)
            {
                // Since keleyCollection is turning 'SupportRollback' to false SAVE has to be called in order to SAVE changes
                keyCollection.Save();

                //Update segments collection
                Save();
            }
        }

        internal override Type ElementType { get { return typeof(IndexSegColumns); } }
        #endregion implementation of DataSource abstarct class
        #region DataMangerAware Interface

        /// <summary>
        /// Only PropertyValueEventArgs carry the old and new values used below; other event args
        /// skip straight to the KeyName check. dependingElement is null when the sender is a
        /// segment, and only the key property cases use it.
        /// </summary>
        public override void ScreenPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.ScreenPropertyChanged(sender, e);

            var eItemValue = e as PropertyValueEventArgs;

            // if property hasn't been changed than there is nothing to update
            if (eItemValue != null)
            {
                var dependingElement = sender as Key;

                if (sender is Key)
                    dependingElement = sender as Key;

                switch (eItemValue.PropertyName)
                {
                        // For SQL tables whose key has no database name yet, a name is derived
                        // from Name and cut to MaxObjectNameLen. For example, a 40-character name
                        // with a limit of 30 is converted with length 30.
                        case "Name":
                            var fmInfo = Dbh.FmInfo;
                            if (fmInfo.IsSQLTable && dependingElement.PropList != null && dependingElement.DbName.Length == 0)
                            {
                                // DataBase Key Name/ Data Base Index Name
                                int len = Math.Min(dependingElement.Name.Length, fmInfo.MaxObjectNameLen);
                                if (dependingElement.PropList != null)
                                {
                                    dependingElement.DbName = Dbh.ConvertNameToDataSourceName(dependingElement.Name, len);
                                    this.UpdateElement(KeyCollection.Handle, dependingElement);
                                }
                            }
                            break;
                        case "IsUnique":
                            KeyCollection.OnElementPropertyChanged(eItemValue.PropertyName, eItemValue.NewValue, eItemValue.OldValue);
                            break;
                        case "IsPrimaryKey":
                            UpdateElement(keyCollection.Handle, dependingElement);
                            KeyCollection.OnElementPropertyChanged(eItemValue.PropertyName, eItemValue.NewValue, eItemValue.OldValue);
                            break;
                        case "FldReference":
                        {
                            // OldValue and NewValue hold field isns. HasDependentSegment checks
                            // the old field, while ShouldCreateDependentSegment reads the
                            // segment's current field reference. The event is raised before Size
                            // is touched, so the view model can delete the stale time segment and
                            // add a new one first.
                            OnDataPropertyChanged(ShouldCreateDependentSegment(sender as IndexSegColumns), HasDependentSegment(sender as IndexSegColumns, (int)eItemValue.OldValue, out int dependentSegmentIsn));
                            IndexSegColumns segment = sender as IndexSegColumns;
                            var di = new DataElementReference(Dbh.FldCollection);
                            di.ReferencedElementKey = (int)eItemValue.NewValue;
                            short size = 0;
                            if (!di.IsKeyEmpty)
                            {
                                // Size takes the new field's length, or 0 when the reference was
                                // cleared.
                                size = (short)((Fld)di.ReferencedElement).PropList.Length;
                            }
                            segment.Size = size;
                            break;
                        }
                        // These key properties need no extra processing; the key is simply written
                        // back through the key collection handle.
                        case "IsClustered":
                        case "RangeMode":
                        case "Direction":
                        case "DbInfo":
                        case "DbName":
                        case "IndexType":
                        case "HasHint":
                        case "HintText":
                            this.UpdateElement(keyCollection.Handle, dependingElement);
                            break;
                }
                
                // And cast back so we are able to save the control collections....
                if (sender is Key)
                {
                    keyCollection.Save();
                }
            }

            // KeyName is re-raised as this manager's own property change whatever the event args
            // type.
            switch (e.PropertyName)
            {
                case "KeyName":
                    OnPropertyChanged(e.PropertyName);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only a key triggers a refresh, and then it reloads the whole key collection; segments
        /// and other items are ignored.
        /// </summary>
        internal override void RefreshData(object oldITableElement, object extraData, bool raiseRefresh, bool clearProperties = false)
        {
            if (oldITableElement is Key)
            {
                keyCollection.RefreshDataCollection();
            }
        }

        /// <summary>
        /// The handle tells UpdateElement which DLL collection to write to. An item that is neither
        /// a Key nor a segment gets 0.
        /// </summary>
        protected override int GetHandle(IDataElement item)
        {
            int handle = 0;
            if (item is Key)
                handle = KeyCollection.Handle;
            else if (item is IndexSegColumns)
                handle = Handle;
            return handle;
        }

        /// <summary>
        /// Size marshals as int, the two key flags as bool and SegOrder as char; any other property
        /// yields null here.
        /// </summary>
        internal override Type GetMarshalPropertyType(string property)
        {
            Type propType = null;
            switch (property)
            {
                case "Size":
                    propType = typeof(int);
                    break;
                case "IsUnique":
                case "IsPrimaryKey":
                    propType = typeof(bool);
                    break;
                case "SegOrder":
                    propType = typeof(char);
                    break;
                default:
                    base.GetMarshalPropertyType(property);
                    break;
            }
            return propType;
        }

        protected override DataElementCollection GetDataElementCollectionFromItem(IDataElement item)
        {
            if (item is Key)
            {
                return keyCollection;
            }
            return dataElementCollection;
        }

        #endregion DataMangerAware Interface

        #region IEventHandler registration methods

        /// <summary>
        /// Registration adds the base handlers before ItemChangePropertyCallback, and
        /// unregistration removes them in reverse order.
        /// </summary>
        public override void RegisterLineEventHandlers(ITableElement iTableElement)
        {
            base.RegisterLineEventHandlers(iTableElement);
            iTableElement.PropertyChangeDelegate += ItemChangePropertyCallback;
        }
        public override void UnregisterLineEventHandlers(ITableElement iTableElement)
        {
            iTableElement.PropertyChangeDelegate -= ItemChangePropertyCallback;
            base.UnregisterLineEventHandlers(iTableElement);
        }
        #endregion IEventHandler registration methods

        /// <summary>
        /// newSeg must sit directly after its date segment in dataElementCollection.
        /// FldReference.DisplayIndex is 1-based, hence the minus one. That field's PartOfDatetime
        /// is the isn of its paired time field, which is converted back to a display index. For
        /// example, a date at display index 5 reads Items[4], and a PartOfDatetime of 12 becomes
        /// Isn2DisplayIdx(12).
        /// </summary>
        internal void PostDependentLineCreation(IndexSegColumns newSeg)
        {
            var segBeforeNew = (IndexSegColumns) dataElementCollection.Items[dataElementCollection.Items.IndexOf(newSeg) - 1];
            var fld = Dbh.FldCollection.Items[segBeforeNew.FldReference.DisplayIndex - 1] as Fld;
            newSeg.FldReference.DisplayIndex = Dbh.FldCollection.Isn2DisplayIdx((int) fld.PropList.PartOfDatetime);
            UpdateElement(Handle, newSeg);
        }

        #region Utilities
        /// <summary>
        /// currentItem may be a key or a segment, since GetHeaderIsn resolves both to the owning
        /// key. Segments are counted across Dbh.IndexSegCollection by HeaderIsn, and SQL tables
        /// skip the limit entirely.
        /// </summary>
        bool CanCreateSegmentLine(ITableElement currentItem)
        {
            bool retVal = false;
            var fmInfo = Dbh.FmInfo;
            const int MAXIMUM_SEGMENTS = (0x7fff) - 2;

            var header = Dbh.KeyCollection.Items.GetItemByKey(GetHeaderIsn(currentItem)) as Key;

            // With a segments-per-key limit of 10, for example, a non-SQL key takes at most
            // min(32765, 10) = 10 segments.
            var maxSegments = Math.Min(MAXIMUM_SEGMENTS, fmInfo.MaxKeySegments);
            // Validate according to maximum number of segments in a key
            if (fmInfo.IsSQLTable ||
                Dbh.IndexSegCollection.Items.Where((x) => x.HeaderIsn == header.Isn).Count() < maxSegments)
            {
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Returns the key number that will contain a new DBH line.
        /// If currentItem is null, returns 0.
        /// If currentItem is of type IndexSegColumns, return its parent key's Isn
        /// If currentItem is of type Key, return the current key's Isn
        /// </summary>
        /// <param name="currentItem"></param>
        /// <returns></returns>
        int GetKeyIsn(object currentItem, InsertLocation insertLocation)
        {
            return GetHeaderIsn(currentItem);
        }

        /// <summary>
        /// The reference element decides where the line lands; null places it at the end of the
        /// key. After each insert the key collection is refreshed and the manager is marked dirty.
        /// </summary>
        ITableElement CreateSegmentLine(ITableElement afterItem, int headerIsn, InsertLocation insertLocation)
        {
            var refTableElement = GetReferenceElementForCreateLine(afterItem, insertLocation);
            var retElem = dataElementCollection.CreateLine(refTableElement, headerIsn);
            keyCollection.RefreshDataCollection();
            IsDirty = true;
            return retElem;
        }

        /// <summary>
        /// After a date segment whose paired time segment follows directly, the time segment is
        /// returned as the reference, so the new line goes after the pair instead of splitting it.
        /// Before-inserts use the preceding line of the whole segment list, which may belong to
        /// another key, or null at the top.
        /// </summary>
        ITableElement GetReferenceElementForCreateLine(ITableElement currentItem, InsertLocation insertLocation)
        {
            // if the <currentItem> is a key, then we'll always insert the new item at the end of the key
            if (currentItem is Key)
                return null;

            var currentItemSeg = currentItem as IndexSegColumns;
            switch (insertLocation)
            {
                case InsertLocation.AfterCurrentItem:
                    if (currentItemSeg.FldReference.HasReferencedElement)
                    {
                        var fld = currentItemSeg.FldReference.ReferencedElement as Fld;
                        if (IsFldDateAndHasPartOfDateTime(fld))
                        {
                            var nextSeg = GetNextSegmentForKey(currentItemSeg, Dbh.KeyCollection.Items.GetItemByKey(currentItemSeg.HeaderIsn) as Key);
                            if (nextSeg != null && nextSeg.FldReference.HasReferencedElement && (nextSeg.FldReference.ReferencedElement as Fld).Attr == com.torrimex.util.StorageAttributeType.TIME && Dbh.FldCollection[nextSeg.FldReference.DisplayIndex - 1].Isn == fld.PropList.PartOfDatetime)
                                return nextSeg;
                        }
                    }
                    break;
                case InsertLocation.BeforeCurrentItem:
                    int currentItemIndex = dataElementCollection.Items.IndexOf(currentItem);
                    if (currentItemIndex != 0)
                        return dataElementCollection.Items[currentItemIndex - 1];
                    return null;
            }

            return currentItem;
        }

        bool IsFldDateAndHasPartOfDateTime(Fld fld)
        {
            if (fld != null && fld.Attr == com.torrimex.util.StorageAttributeType.DATE &&
                fld.PropList.PartOfDatetime != 0)
                return true;
            return false;
        }

        /// <summary>
        /// A null item yields 0. Any other non-Key item is cast to IndexSegColumns and throws if it
        /// is something else.
        /// </summary>
        int GetHeaderIsn(object item)
        {
            if (item == null)
                return 0;

            if (item is Key)
                return ((Key)item).Isn;

            return ((IndexSegColumns)item).HeaderIsn;
        }

        /// <summary>
        /// Get the Isn of the header key that comes before <paramref name="currentKeyIsn"/>
        /// if no such key exists then return 0
        /// </summary>
        /// <param name="currentKeyIsn"></param>
        /// <returns></returns>
        int GetPrevKeyIsn(int currentKeyIsn)
        {
            int retIsn = 0;

            if (currentKeyIsn > 0)
            {
                // For example, with keys at indexes 0, 1 and 2 and currentKeyIsn at index 2, this
                // returns the Isn of the key at index 1; a key at index 0 yields 0.
                int index = keyCollection.Isn2Idx(currentKeyIsn);
                if (index > 0)
                    retIsn = ((Key)keyCollection.Items[index - 1]).Isn;
            }
            return retIsn;
        }

        /// <summary>
        /// True only when the segment now points at a date field with a paired time field and the
        /// next segment of the same key is missing, has no field, or refers to a different field
        /// than the paired time. For example, a date paired with time isn 12 followed by a segment
        /// on field isn 8 needs a new segment.
        /// </summary>
        bool ShouldCreateDependentSegment(IndexSegColumns seg)
        {
            bool retVal = false;

            if (seg.FldReference.HasReferencedElement)
            {
                var fld = seg.FldReference.ReferencedElement as Fld;
                if (IsFldDateAndHasPartOfDateTime(fld))
                {
                    var nextSeg = GetNextSegmentForKey(seg, Dbh.KeyCollection.Items.GetItemByKey(seg.HeaderIsn) as Key);
                    if (nextSeg == null)
                        retVal = true;
                    else if (!nextSeg.FldReference.HasReferencedElement ||
                        (nextSeg.FldReference.HasReferencedElement && Dbh.FldCollection[nextSeg.FldReference.DisplayIndex - 1].Isn != fld.PropList.PartOfDatetime))
                        retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// oldFldIsn is the field the segment pointed at before the change, and 0 or less means it
        /// had none. The result is true only if that old field was a paired date and the very next
        /// segment of the key holds its matching time field, whose Isn is returned in
        /// dependentSegmentIsn.
        /// </summary>
        bool HasDependentSegment(IndexSegColumns seg, int oldFldIsn, out int dependentSegmentIsn)
        {
            bool retVal = false;
            dependentSegmentIsn = 0;
            if (oldFldIsn > 0)
            {
                var fld = (Fld)Dbh.FldCollection.Items.GetItemByKey(oldFldIsn);
                if (fld != null && fld.Attr == com.torrimex.util.StorageAttributeType.DATE && fld.PropList.PartOfDatetime != 0)
                {
                    var nextSeg = GetNextSegmentForKey(seg, Dbh.KeyCollection.Items.GetItemByKey(seg.HeaderIsn) as Key);
                    if (nextSeg != null && nextSeg.FldReference.HasReferencedElement && (nextSeg.FldReference.ReferencedElement as Fld).Attr == com.torrimex.util.StorageAttributeType.TIME && Dbh.FldCollection[nextSeg.FldReference.DisplayIndex - 1].Isn == fld.PropList.PartOfDatetime)
                    {
                        retVal = true;
                        dependentSegmentIsn = nextSeg.Isn;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Only the immediate successor in Dbh.IndexSegCollection is examined. The result is null
        /// when the current segment is last or the next line belongs to a different key.
        /// </summary>
        IndexSegColumns GetNextSegmentForKey(IndexSegColumns currentSegment, Key key)
        {
            var currSegIndex = Dbh.IndexSegCollection.Items.IndexOf(currentSegment);
            IndexSegColumns retVal = null;
            if (currSegIndex < Dbh.IndexSegCollection.Items.Count - 1 && Dbh.IndexSegCollection.Items[currSegIndex + 1].HeaderIsn == key.Isn)
                retVal = Dbh.IndexSegCollection.Items[currSegIndex + 1] as IndexSegColumns;

            return retVal;
        }

        /// <summary>
        /// Every property change is applied and committed at once, which with rollback off also
        /// saves both collections.
        /// </summary>
        private void ItemChangePropertyCallback(object obj, string propertyName, object newVal)
        {
            ChangeItemProperty(obj as ITableElement, propertyName, newVal, null);
            CommitChanges(obj);
        }

        #endregion Utilities

        /// <summary>
        /// Installing createNewSeg wires segments the collection builds later. Existing items are
        /// unregistered before being registered again, so a repeated call adds no further
        /// subscription per item.
        /// </summary>
        void InitCollectionInfo()
        {
            dataElementCollection.CreateNewDataElement = this.createNewSeg;

            foreach (IndexSegColumns iseg in dataElementCollection.Items)
            {
                UnregisterLineEventHandlers(iseg);
            }

            foreach (IndexSegColumns iseg in dataElementCollection.Items)
            {
                RegisterLineEventHandlers(iseg);
            }
        }

        void InitKeyCollection()
        {
            // Rollback is copied from this manager, so it is off on the key collection as well.
            KeyCollection.SupportRollback = SupportRollback;
            KeyCollection.CreateNewDataElement = createNewKey;

            foreach (Key key in KeyCollection.Items)
            {
                UnregisterLineEventHandlers(key);
            }

            foreach (Key key in KeyCollection.Items)
            {
                RegisterLineEventHandlers(key);
            }
        }
        /// <summary>
        /// The collection setup runs before the base notification, so listeners of
        /// DataElementCollection or KeyCollection changes see the re-initialized collection.
        /// </summary>
        protected override void OnPropertyChanged(string propName)
        {
            if (propName == "DataElementCollection")
            {
                InitCollectionInfo();
            }
            else if (propName == "KeyCollection")
            {
                InitKeyCollection();
            }

            base.OnPropertyChanged(propName);
        }

        /// <summary>
        /// Both halves of a date-time pair count as related. isCurrentDependentSegment is true only
        /// for the time half, which is the one created and deleted automatically.
        /// </summary>
        internal bool HasRelatedSegment(IndexSegColumns seg, out bool isCurrentDependentSegment)
        {
            bool hasRelatedSeg = false;
            isCurrentDependentSegment = false;

            if (seg.FldReference.HasReferencedElement)
            {
                var parentDbh = (DataSourceDBH)((DataSourceDefinition)seg.ParentDbhReference.ReferencedElement).Dbh;
                var fld = seg.FldReference.ReferencedElement as Fld;
                if (fld != null && (fld.Attr == com.torrimex.util.StorageAttributeType.TIME || 
                                    fld.Attr == com.torrimex.util.StorageAttributeType.DATE) && 
                    fld.PropList.PartOfDatetime != 0)
                {
                    hasRelatedSeg = true;
                    if (fld.Attr == com.torrimex.util.StorageAttributeType.TIME)
                        isCurrentDependentSegment = true;
                }
            }

            return hasRelatedSeg;
        }

        #region Callback Methods from the DataElementCollection ITableElement
        /// <summary>
        /// InitCollectionInfo installs this as the segment collection's element factory, so
        /// segments are wired to the property callbacks as soon as they are built.
        /// </summary>
        public ITableElement createNewSeg(System.IntPtr marshalledData, object DataManager)
        {
            IndexSegColumns seg = new IndexSegColumns(Dbh);
            RegisterLineEventHandlers(seg);
            seg.PropertyChangeDelegate += ItemChangePropertyCallback;
            return seg;
        }

        /// <summary>
        /// InitKeyCollection installs this as the key collection's element factory; new keys get
        /// the same handlers as keys registered through the KeyCollection setter.
        /// </summary>
        public ITableElement createNewKey(System.IntPtr marshalledData, object DataManager)
        {
            Key key = new Key(Dbh);
            RegisterLineEventHandlers(key);
            return key;
        }
        #endregion Callback Methods from the DataElementCollection ITableElement

        /// <summary>
        /// Blob or memo fields are rejected, and so are Unicode fields when the source lacks
        /// Unicode support. The time half of a date-time pair is also rejected, because it enters a
        /// key only as the dependent segment of its date.
        /// </summary>
        public bool IsValidColumn(Fld fld)
        {
            bool retVal = false;
            if (!fld.StorageFldBlobOrMemo && 
                !(fld.Attr == com.torrimex.util.StorageAttributeType.UNICODE && !((DataSourceDBH)fld.Dbh).FmInfo.SupportsUnicode)  &&
                !(fld.Attr == com.torrimex.util.StorageAttributeType.TIME && fld.PropList.PartOfDatetime != 0)
            )
                retVal = true;
            return retVal;
        }
    }
}
