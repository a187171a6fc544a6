/*
 * Manages the editable list of field ranges that belong to one control. The constructor opens a
 * DataElementCollection on the native side under the control's properties handle and ISN and loads
 * the existing items, building each one through createFldRangeData as a FldRange tied to that
 * control. Grid edits (insert, delete, screen property changes) only touch the managed collection
 * and set IsDirty. Nothing reaches the native side until UpdateCollection marshals the whole list
 * and sends it in a single FldRangeUpdate call.
 */
using System;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Bridge;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using System.Linq;
using TorriMex.Studio.DataSource;
using TorriMex.Common.Forms;
using TorriMex.Studio.Navigation;

namespace TorriMex.Studio.Program.FieldRange
{
    public class FieldRangeManager : TaskMultipleElementManager
    {
        #region Fields

        /// <summary>
        /// The control the ranges belong to; it supplies the task, the native properties handle and
        /// ISN, and the SourceTable property.
        /// </summary>
        ControlData parent;
        /// <summary>
        /// Last ISN handed out, seeded from the last loaded item and incremented for each new line;
        /// it stays 0 when nothing was loaded, so the first new line then gets ISN 1.
        /// </summary>
        private int lastIsn;

        #endregion // Fields

        #region Constructors

        public FieldRangeManager(ControlData parent)
            : base(parent.Task, DllObjectType.FldRange)
        {
            this.parent = parent;
            // createFldRangeData is the item factory, so every element the collection builds is a
            // FldRange with this manager's line handlers attached.
            this.dataElementCollection = new DataElementCollection(createFldRangeData, Log, SetIsDirty);
            this.dataElementCollection.Open(this.parent.PropertiesParentHandle.Value, this.parent.Isn, DllObjectType.FldRange);

            // InitData fills Items from the collection opened just above, and lastIsn can only be
            // read after that.
            dataElementCollection.InitData();
            if (this.dataElementCollection.Items.Count > 0)
            {
                this.lastIsn = dataElementCollection.Items.Last().Isn;
            }
        }

        /// <summary>
        /// Callback handed to the collection; whenever it is invoked it clears IsDirty rather than
        /// setting it.
        /// </summary>
        private void SetIsDirty()
        {
            this.IsDirty = false;
        }

        #endregion // Constructors

        #region Methods

        protected override NavigationHintBase NavigationHint
        {
            get { return new NavigateToPropertyEditorHint(PropType.FieldRangeCnt); }
        }

        /// <summary>
        /// The marshalled data pointer and the manager argument are not read here.
        /// </summary>
        private FldRange createFldRangeData(IntPtr marshalledData, object DataManager)
        {
            FldRange data = new FldRange(parent);
            RegisterLineEventHandlers(data);
            return data;
        }

        /// <summary>
        /// Reads the control's current SourceTable property; the presenter hands it to the
        /// SelectDataSourceColumns zoom.
        /// </summary>
        public ComplexIsn GetSourceTable()
        {
            return (ComplexIsn)this.parent.PropertiesViewModel.GetPropertyValue(PropType.SourceTable);
        }

        /// <summary>
        /// Update collection in DLL. 
        /// Send the whole collection to the DLL and it updates the whole collection. 
        /// </summary>
        /// <param name="result">Result of the operation. (OK, Cancel)</param>
        public void UpdateCollection(CommandResult result)
        {
            // When nothing has changed the whole step is skipped, and the native side keeps its
            // current list.
            if (IsDirty)
            {
                // Marshal the collection:
                IntPtr dataPtr = MarshalObject.MarshalStructure(new FLD_RANGE_COLLECTION_DATA(dataElementCollection.Items.Count,
                                                                                              converToDllElement()));
                IntPtr errorPtr = IntPtr.Zero;
                // The native call receives this collection's handle and the marshalled count plus
                // item array, and reports failures through errorPtr.
                StudioDllWrapper.Instance.PerformDataCollectionAction(DataCollectionAction.FldRangeUpdate, this.Handle, ref dataPtr, out errorPtr);
                // An error from the native side is shown to the user and leaves the task as it was.
                if (ResultProcessor.ProcessResultMessageAndShowError(errorPtr))
                {
                    this.Task.IsDirty = true;
                }
            }
        }

        #endregion // Methods

        /// <summary>
        /// Builds one native FLD_RANGE_ITEM per item in list order, lets each FldRange fill its own
        /// entry, and returns the array as one unmanaged pointer for the collection structure.
        /// </summary>
        public IntPtr converToDllElement()
        {
            FLD_RANGE_ITEM[] itemsArray = new FLD_RANGE_ITEM[dataElementCollection.Items.Count];
            for (int i = 0; i < dataElementCollection.Items.Count; i++)
            {
                itemsArray[i] = new FLD_RANGE_ITEM();
                ((FldRange)dataElementCollection.Items[i]).ConvertToDllElement(itemsArray[i], this);
            }
            return MarshalObject.ArrayToIntPtr(itemsArray);
        }

        public override void RegisterLineEventHandlers(ITableElement iTableElement)
        {
            base.RegisterLineEventHandlers(iTableElement);
        }

        public override bool IsDirty { get; set; }

        internal override ITableElement CreateLine(InsertLocation insertLocation, ITableElement o)
        {
            FldRange fldRangeItem = new FldRange(parent);
            // Example: if the last loaded item has ISN 7, the next two inserted lines get 8 and 9.
            fldRangeItem.Isn = ++lastIsn;
            // The insert position is the display index of the line the user acted on.
            this.dataElementCollection.InsertItem(this.dataElementCollection.DisplayIdxByItem(o), fldRangeItem);
            IsDirty = true;
            return fldRangeItem;
        }

        internal override StudioDllWrapper.MESSAGE_CODE DeleteLine(ITableElement element, object dataInfo)
        {
            // Only the managed list changes; the native copy is rewritten on the next
            // UpdateCollection, and the call reports success in every case.
            this.dataElementCollection.Items.Remove(element);
            IsDirty = true;
            return StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS;
        }

        internal override bool CanDeleteLine(ITableElement CurrentItem)
        {
            // Any selected line may be deleted; no range is protected.
            return CurrentItem != null;
        }

        internal override Type ElementType
        {
            get { return typeof(FldRange); }
        }

        public override void CommitChanges(object currentEdit)
        {
            //no code is needed. 
        }

        public override void ScreenPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.ScreenPropertyChanged(sender, e);
            // Every screen edit flags the list for the next UpdateCollection.
            IsDirty = true;
        }
    }
}
