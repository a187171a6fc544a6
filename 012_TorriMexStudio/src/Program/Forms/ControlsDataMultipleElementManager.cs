using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using log4net;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Forms;

namespace TorriMex.Studio.Program.Forms
{
    /// <summary>
    /// Wraps the native control collection of one form. Each structural change goes through the
    /// native layer by the form's Handle and then marks the program dirty.
    /// </summary>
    public class ControlsDataMultipleElementManager : TaskMultipleElementManager
    {
        /// <summary>
        /// Collects all Parameters that should be passed to DeferChangeItemProperty call together.
        /// </summary>
        /// <exclude/>
        private class DeferChangeItemPropertyData : IDisposable
        {
            public PropertyValueChangedEventArgs args;
            public ControlData controlData;

            public DeferChangeItemPropertyData(PropertyValueChangedEventArgs args, ControlData controlData)
            {
                this.args = args;
                this.controlData = controlData;
            }

            public void Dispose()
            {
                controlData.DeferChangeItemProperty = false;
            }
        }

        public FormData ParentForm { get; set; }

        /// <summary>
        /// If reordering is required(when we modify a layer order X and other properties such as Height and Width), 
        /// it will be saved in each modifiaction in this flag
        /// </summary>
        private bool reorderRequired;

        /// <summary>
        /// Holds only DeferChangeItemPropertyData entries, because
        /// DisposeDeferChangeItemPropertyData casts every element to that type.
        /// </summary>
        private List<IDisposable> deferChangeItemPropertyData = new List<IDisposable>();

        public ControlsDataMultipleElementManager(FormData parentForm, int handle)
            : base(parentForm.Task, DllObjectType.Control)
        {
            ParentForm = parentForm;
            // CreateControl is the factory for each loaded element, so every element gets its line
            // event handlers when it is created.
            DataElementCollection = new DataElementCollection(CreateControl, Log, SetDirty);
            DataElementCollection.Open(handle, ParentForm.Isn, DllObjectType.Control);
        }

        /// <summary>
        /// Set Program dirty/undirty
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                return Task.Program.IsDirty;
            }

            set
            {
                // Both flags change only when the program flag actually changes. Setting false
                // clears the form designer flag too.
                if (Task.Program.IsDirty != value)
                {
                    Task.Program.IsDirty = value;
                    Task.Program.IsFormDesignerDirty = value;
                }
            }
        }

        /// <summary>
        /// Save the state of the reorder. if opertion is required we just mark that required is true
        /// </summary>
        /// <param name="value"></param>
        public void SetReorderRequired(bool value)
        {
            reorderRequired = value;
        }

        public override void InitData()
        {
            // if reordering is required, It will be performed once(at the first refresh time).
            // don't care care about return value.
            if (reorderRequired)
                StudioDllWrapper.Instance.ReorderControls(Handle);
            base.InitData();

            // set ContainerParentIsn in clsinfo when not only for expression editor,
            // because needed for qualified unique name of form controls
            if (!ProjectManager.Instance.IsForExpressionEditorOnly)
            {
                for (int i = 0; i < Items.Count; i++) // for each element in the collection
                    ((ControlData)Items[i]).ComputeAndSetContainerParentIsn();
            }
        }

        /// <summary>
        /// When creating new element in the display,  add the element with the source element as input.
        /// We MUST create the real control in the dll (by calling CreateControl).
        /// </summary>
        public int CreateNewControl(ModelType modelType, StudioDllWrapper.ControlSubType controlSubType, int afterIsn,
                                     int parentIsn, Point location, Size size, byte layer,
                                     bool isTableHeaderChild, ComplexIsn model)
        {
            // Marked dirty before the native call, whatever the call returns.
            IsDirty = true;
            StudioDllWrapper.COMPLEX_ISN modelComplexIsn = new StudioDllWrapper.COMPLEX_ISN();
            model.ConvertToDllElement(ref modelComplexIsn);

            return StudioDllWrapper.Instance.CreateControl(Handle, (int)modelType, controlSubType, afterIsn, parentIsn, location.X, location.Y,
                size.Width, size.Height, layer, isTableHeaderChild, modelComplexIsn);
        }

        public int DeleteControl(ControlData control)
        {
            // if the control to be deleted is column child, make it's parent child be child of its parent,
            // otherwise when the column will be deleted the child will be deleted as well
            if (control.ContainerParent != null && control.ContainerParent.IsTable && !control.IsColumn)
            {
                List<int> controlIsns = new List<int>();
                controlIsns.Add(control.Isn);
                DetachControls(controlIsns);
            }

            int ret = StudioDllWrapper.Instance.DeleteControl(Handle, control.Isn);
            IsDirty = true;
            return ret;
        }

        public int DeleteControls(List<int> controlIsns)
        {
            // The ISN buffer is freed right after the call, so the native side must copy it if it
            // keeps it. The same applies to the other array-passing calls.
            IntPtr isns = MarshalObject.ArrayToIntPtr(controlIsns.ToArray());
            int ret = StudioDllWrapper.Instance.DeleteControls(Handle, isns, controlIsns.Count);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(isns);
            IsDirty = true;
            return ret;
        }
        public int AddColumn(int layer, string name, int initialWidth)
        {
            IntPtr intPtrName = MarshalObject.MarshalStringUni(name);
            int ret = StudioDllWrapper.Instance.AddColumn(Handle, layer, intPtrName, initialWidth);
            IsDirty = true;
            // The name buffer is freed after the call. The native layer must not keep the pointer.
            System.Runtime.InteropServices.Marshal.FreeCoTaskMem(intPtrName);
            return ret;
        }

        public void CreateRowEditingButtons()
        {
            StudioDllWrapper.Instance.CreateRowEditingButtons(Handle);
            IsDirty = true;
        }

        /// <summary>
        /// create a control looking at the attributes of the source element
        /// </summary>
        private ControlData CreateControl(IntPtr marshalledData, object DataManager)
        {
            ControlData controlData = new ControlData(ParentForm);
            RegisterLineEventHandlers(controlData);
            return controlData;
        }

        internal override StudioDllWrapper.MESSAGE_CODE DeleteLine(ITableElement element, object operationArgs)
        {
            // Handlers are removed before the base delete, so the removed element no longer
            // reports property changes to this manager.
            UnregisterLineEventHandlers(element);
            return base.DeleteLine(element, operationArgs);
        }

        /// <summary>
        /// An edited control is written back to the native collection of its form.
        /// </summary>
        public override void CommitChanges(object currentEdit)
        {
            UpdateElement(Handle, currentEdit as IDataElement);
        }

        /// <summary>
        /// A control's checker results lead to the form designer.
        /// </summary>
        protected override NavigationHintBase NavigationHint
        {
            get { return new NavigateToFormDesignerHint(); }
        }

        #region interface ITable

        internal override Type ElementType
        {
            get
            {
                return typeof(ControlData);
            }
        }

        #endregion

        /// <summary>
        /// Tell the parent manager that the screen has changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void ScreenPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.ScreenPropertyChanged(sender, e);
            // when the control is attached to some parent (Change parent or group will be called) we do not need to referesh the GUI,
            // because it is not visible (whenever child is closed, refresh of parent is called)
            var propertyValueChangedArgs = e as PropertyValueChangedEventArgs;
            if (propertyValueChangedArgs != null)
            {
                var propartyBase = propertyValueChangedArgs.NewValue;
                var controlData = sender as ControlData;
                bool shouldReorder = false;
                // Only a change whose PropertyName is "PropertyValue" is pushed to the native
                // layer for geometry, layer and tab order. Data, SourceTable, Autocomplete and
                // ShowLastDivider are always pushed.
                switch (propartyBase.propType)
                {
                    case PropType.Left:
                    case PropType.Top:
                        {
                            if (propertyValueChangedArgs.PropertyName.Equals("PropertyValue"))
                                shouldReorder = true;
                            // This is set for any Left or Top notification, even one that is not
                            // pushed, so the next InitData still reorders.
                            reorderRequired = true;
                            // Children move by the same delta as their container, also when the
                            // change itself is not pushed.
                            MoveChildControls(controlData, propertyValueChangedArgs, propartyBase);
                            break;
                        }
                    case PropType.Width:
                    case PropType.Height:
                        {
                            if (propertyValueChangedArgs.PropertyName.Equals("PropertyValue"))
                                shouldReorder = true;
                            reorderRequired = true; // if the height or the width have been changed, we should perform reorder
                            break;
                        }
                    case PropType.Layer:
                    case PropType.TabOrder:
                        if (propertyValueChangedArgs.PropertyName.Equals("PropertyValue"))
                            shouldReorder = true;
                        break;

                    case PropType.Data:
                    case PropType.SourceTable:
                    case PropType.AutocompleteMode:
                    case PropType.AutocompleteModeForWc:
                        shouldReorder = true;
                        break;
                    case PropType.ScrollBar:
                        {
                            // table horizontal scrollbar visibility ("always" or "as needed") are supported in RTL and 3D tables only
                            if (controlData.IsTable && (controlData.PropList.Hebrew || controlData.PropList.Style3d != ControlStyle.UNICOLOR))
                                shouldReorder = true;
                            break;
                        }

                    // These change which properties exist, so the descriptors are rebuilt instead
                    // of pushing the value.
                    case PropType.Model:
                    case PropType.DotnetObject:
                        ((IPropertyListContainer)sender).ClearProperties( /* recalculate= */ true);  // invalidate all property descriptors so they are recreated now
                        break;

                    case PropType.ShowLastDivider:
                        shouldReorder = true;
                        break;
                }
                if (shouldReorder)
                {
                    // While deferral is on for this control, the change is queued. It is applied
                    // later by DisposeDeferChangeItemPropertyData.
                    if (controlData.DeferChangeItemProperty )
                        AddDeferChangeItemPropertyData(propertyValueChangedArgs, controlData);
                    else
                    {
                        ChangeItemProperty((ITableElement)sender, propertyValueChangedArgs.PropertyName,
                                                       propertyValueChangedArgs.NewValue, propertyValueChangedArgs.OldValue);
                        /* InitControlsInfo is needed when Show Border, Show Label or Show Scroll Bar (for table) are changed from inside of frameset,
                         * because they are reflected in height of child controls to be preserved
                        */
                        if (propartyBase.propType == PropType.ShowLastDivider)
                            ParentForm.InitControlsInfo(true);

                        RefreshProperties();
                    }
                }
            }
        }

        public void AddDeferChangeItemPropertyData(PropertyValueChangedEventArgs args, ControlData controlData)
        {
            // Only the first queued change per control is kept, compared by reference. Later
            // changes for the same control are dropped until the queue is flushed.
            if (!deferChangeItemPropertyData.Cast<DeferChangeItemPropertyData>().Any(x => (object)x.controlData == (object)controlData))
                deferChangeItemPropertyData.Add(new DeferChangeItemPropertyData(args, controlData));
        }

        public void DeferChangeItemProperty(ControlData controlData)
        {
            // Deferral stays on until the queued entry for this control is disposed.
            controlData.DeferChangeItemProperty = true;
        }

        public void DisposeDeferChangeItemPropertyData()
        {
            // Each queued change is applied, then the properties are refreshed, then deferral ends
            // for that control. After that the queue is emptied.
            foreach (DeferChangeItemPropertyData deferChangeItemPropertyDataArgs in deferChangeItemPropertyData)
            {
                ChangeItemProperty((ITableElement)deferChangeItemPropertyDataArgs.controlData, deferChangeItemPropertyDataArgs.args.PropertyName,
                                                       deferChangeItemPropertyDataArgs.args.NewValue, deferChangeItemPropertyDataArgs.args.OldValue);
                RefreshProperties();
                deferChangeItemPropertyDataArgs.Dispose();
            }

            deferChangeItemPropertyData.Clear();
        }

        private void MoveChildControls(ControlData controlData, PropertyValueChangedEventArgs propertyValueChangedEventArgs, PropertyBase propertyBase)
        {
            var childrenControlCollection = controlData.Children;
            // With no children there is nothing to shift. For example, Left going from 100 to 130
            // gives a change of 30, and every child moves 30 along the same axis.
            if (childrenControlCollection != null && childrenControlCollection.Count > 0)
            {
                var newValue = propertyValueChangedEventArgs.NewValue.GetTypedValue<long>();
                var oldValue = propertyValueChangedEventArgs.OldValue.GetTypedValue<long>();
                var change = newValue - oldValue;
                controlData.MoveChildControls(propertyBase.propType, change);
            }
        }

        /// <summary>
        /// In this method we have to update the controls info held in the parent object,
        /// because desiners see this object, and not the real controls objects.
        /// </summary>
        internal override void AfterChangeItemProperty(object sendCrrentItem, string property, object newValue)
        {
            ControlData controlData = (ControlData)sendCrrentItem;
            PropType propType = ((Property.Property)newValue).propType;

            switch (propType)
            {
                // in case of moving or resizing we have to update the form's controls geometry info
                case PropType.Left:
                case PropType.Top:
                case PropType.Width:
                case PropType.Height:
                case PropType.Layer:
                case PropType.TabOrder: // in case of dragging the control we have to update screen designer
                    // Tables and framesets rebuild the controls info with the table flag, so their
                    // child geometry is recalculated too.
                    bool isTable = ((ControlData)sendCrrentItem).IsTable || ParentForm.IsFrameSet;
                    controlData.ParentForm.InitControlsInfo(isTable);
                    break;
                case PropType.Data:    // if a radio button  is deleted we change the type to type 2 - we need the IsRadio flag
                    // Radio controls rebuild the info because the designer needs the current
                    // IsRadio flag.
                    if (controlData.PropList.ModelType.IsRadio())
                        controlData.ParentForm.InitControlsInfo(false);
                    break;
            }            
            base.AfterChangeItemProperty(controlData, property, newValue);
        }

        internal override Type GetMarshalPropertyType(string property)
        {
            return typeof(Property.Property);
        }
       
        #region Attach Detach controls

        /// <summary>
        /// Attach control to group/table.
        /// </summary>
        /// <param name="parentIsn">parenIsn of child controls that should be attached to parent</param>
        /// <param name="childIsns"></param>
        /// <param name="layer">layer of afterIsn (if exists)</param>
        /// <param name="considerAsTableHeaderChild">whether child is attached to table, next to column</param>
        internal void AttachControls(int parentIsn, List<int> childIsns, int layer, bool considerAsTableHeaderChild)
        {
            // Layer is the layer of the control the children follow. considerAsTableHeaderChild
            // places them in a table next to a column.
            IntPtr isns = MarshalObject.ArrayToIntPtr(childIsns.ToArray());
            StudioDllWrapper.Instance.AttachControls(Handle, parentIsn, isns, childIsns.Count, layer, considerAsTableHeaderChild);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(isns);
            IsDirty = true;
        }

        /// <summary>
        /// Attach control to group/table.
        /// </summary>
        /// <param name="childIsns">child controls Isn</param>
        /// <param name="locations">new controls location</param>
        internal void AddControlsInContainer(int parentIsn, int layer, List<int> childIsns, List<Point> locations)
        {
            // locations must be parallel to childIsns, since only childIsns.Count is passed.
            IntPtr isns = MarshalObject.ArrayToIntPtr(childIsns.ToArray());
            IntPtr locationsPtr = MarshalObject.ArrayToIntPtr(locations.ToArray());
            StudioDllWrapper.Instance.AddControlsInContainer(Handle, parentIsn, layer, isns, locationsPtr, childIsns.Count);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(isns);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(locationsPtr);
            IsDirty = true;
        }

        internal void DetachControls(List<int> childIsns)
        {
            IntPtr isns = MarshalObject.ArrayToIntPtr(childIsns.ToArray());
            StudioDllWrapper.Instance.DetachControls(Handle, isns, childIsns.Count);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(isns);
            IsDirty = true;
        }

        internal void ChangeControlZOrder(int childIsn, int newOrder)
        {
            StudioDllWrapper.Instance.ChangeControlZOrder(Handle, childIsn, newOrder);
            IsDirty = true;
        }

        internal void ChangeAutomaticZOrTabOrder()
        {
            StudioDllWrapper.Instance.ChangeAutomaticZOrTabOrder(Handle);
        }
        #endregion

        #region Copy Paste

        public StudioDllWrapper.MESSAGE_CODE CopyControls(int[] controls, out IntPtr dataHandle)
        {
            IntPtr isnArr = MarshalObject.ArrayToIntPtr(controls);

            IntPtr msgInfo = IntPtr.Zero;
            // dataHandle comes from the native layer and is what PasteControls expects. The
            // message structure is read before its buffer is freed.
            dataHandle = StudioDllWrapper.Instance.CopyControls(Handle, isnArr, controls.Length, out msgInfo);
            StudioDllWrapper.MESSAGE_INFO info = (StudioDllWrapper.MESSAGE_INFO)System.Runtime.InteropServices.Marshal.PtrToStructure(msgInfo, typeof(StudioDllWrapper.MESSAGE_INFO));

            System.Runtime.InteropServices.Marshal.FreeHGlobal(isnArr);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(msgInfo);

            return info.Code;
        }

        public StudioDllWrapper.MESSAGE_CODE PasteControls(IntPtr dataHandle, int xy, int containerIsn, int layer, out int[] pastedControls)
        {
            IntPtr msgInfo = IntPtr.Zero;
            pastedControls = null;

            // pastedControls stays null when the paste fails.
            bool success = StudioDllWrapper.Instance.PasteControls(Handle, dataHandle, xy, containerIsn, layer, out msgInfo);
            StudioDllWrapper.MESSAGE_INFO info = (StudioDllWrapper.MESSAGE_INFO)System.Runtime.InteropServices.Marshal.PtrToStructure(msgInfo, typeof(StudioDllWrapper.MESSAGE_INFO));

            System.Runtime.InteropServices.Marshal.FreeHGlobal(msgInfo);

            if (success)
            {
                IsDirty = true;
                object[] messageObjects;
                MessageFormatter.GetFormattedMessage(info, out messageObjects);
                // Every message object must be a boxed int. Otherwise the cast throws
                // InvalidCastException.
                pastedControls = Array.ConvertAll(messageObjects, o => (int)o);
            }

            return info.Code;
        }
        #endregion

        #region Columns Reorder
        /// <summary>
        /// Reorder columns and change controls layer accordingly.
        /// </summary>
        /// <param name="orgLayer">original layer of the column.</param>
        /// <param name="newLayer">new layer of the column.</param>
        internal void ColumnReorder(int orgLayer, int newLayer)
        {
            // Moving a column onto its own layer changes nothing.
            if (orgLayer == newLayer)
                return;

            var columnsReorderData = GatherReorderColumnsData(orgLayer, newLayer);
            var firstColumn = columnsReorderData[0];

            // Handlers are detached while location and layer are rewritten, and attached again
            // after.
            foreach (var columnData in columnsReorderData)
            {
                foreach (var control in columnData.Controls)
                {
                    UnregisterLineEventHandlers(control);
                    columnData.UpdateLocation(control);
                    columnData.UpdateLayer(control);
                    RegisterLineEventHandlers(control);
                }

                if (columnData != firstColumn)
                {
                    UnregisterLineEventHandlers(columnData.Column);
                    columnData.UpdateColumnLayer();
                    RegisterLineEventHandlers(columnData.Column);
                }
            }

            // The moved column takes its new layer only after every shifted column has taken its
            // own.
            firstColumn.UpdateColumnLayer();

            IsDirty = true;
        }

        /// <summary>
        /// Gathers info need to reorder columns.
        /// </summary>
        /// <returns>info needed to reorder columns and it's controls</returns>
        private List<ColumnReorderer> GatherReorderColumnsData(int orgLayer, int newLayer)
        {
            // Entry 0 is the moved column. The rest are the columns between it and newLayer, each
            // shifted one layer toward orgLayer. Take orgLayer 2 and newLayer 5: layers 3, 4 and 5
            // become 2, 3 and 4. Each moves by minus the moved column's width. The moved column
            // moves by plus the sum of their widths. Take orgLayer 3 and newLayer 1: layers 1 and
            // 2 become 2 and 3. The moved column moves by minus the sum of their widths. A column
            // must exist at orgLayer and at every affected layer. Otherwise the width lookup
            // throws.
            int layerIncDirection;
            long totalMovedBy = 0;

            ControlData column = GetColumnByLayer(orgLayer);
            List<ColumnReorderer> columnsReorderData = new List<ColumnReorderer>();

            var moveColReorder = new ColumnReorderer();
            moveColReorder.Column = column;
            moveColReorder.Controls = GetColumnControls(orgLayer);
            moveColReorder.NewLayer = newLayer;
            columnsReorderData.Add(moveColReorder);

            int lastAffectedLayer;
            if (newLayer < orgLayer)
            {
                lastAffectedLayer = newLayer;
                layerIncDirection = 1;
            }
            else //  newLayer > orgLayer
            {
                lastAffectedLayer = orgLayer + 1;
                layerIncDirection = -1;
            }

            // indirect moved columns
            for (int count = Math.Abs(newLayer - orgLayer), layer = 0; layer < count; layer++)
            {
                var indirectMoveCol = new ColumnReorderer();
                indirectMoveCol.Column = GetColumnByLayer(lastAffectedLayer);
                indirectMoveCol.Controls = GetColumnControls(lastAffectedLayer);
                indirectMoveCol.NewLayer = lastAffectedLayer + layerIncDirection;
                indirectMoveCol.MoveBy = layerIncDirection * column.PropList.Width;

                totalMovedBy += (-layerIncDirection) * indirectMoveCol.Column.PropList.Width;

                lastAffectedLayer++;

                columnsReorderData.Add(indirectMoveCol);
            }

            columnsReorderData[0].MoveBy = totalMovedBy;

            return columnsReorderData;
        }

        private List<ControlData> GetColumnControls(int layer)
        {
            // Collects controls inside a table under the column at this layer. The column itself
            // is left out.
            return Items.Where(v => (((ControlData)v).IsDescendentOfTable && ((ControlData)v).AncestorLayer == layer &&
                !((ControlData)v).PropList.ModelType.IsColumn())).Select(v => (ControlData)v).ToList();
        }

        /// <summary>
        /// Returns the first column with this layer, or null when there is none.
        /// </summary>
        public ControlData GetColumnByLayer(int layer)
        {
            foreach (ControlData control in Items)
            {
                if (control.PropList.ModelType.IsColumn() && control.PropList.Layer == layer)
                    return control;
            }

            return null;
        }
        #endregion
        /// <summary>
        /// controls is enumerated several times, so it must give the same items each time.
        /// Duplicate ISNs throw in Dictionary.Add.
        /// </summary>
        public void FitControlsSize(IEnumerable<ControlData> controls, bool fromFitControlSizeMenu)
        {
            List<int> list = new List<int>();
            Dictionary<int, Size> originControlSizeDict = new Dictionary<int, Size>();
            foreach (ControlData control in controls)
            {
                originControlSizeDict.Add(control.Isn, new Size((int)control.PropList.Width, (int)control.PropList.Height));
            }

            foreach (ControlData control in controls)
            {
                // Controls with an image fit to it locally. All others are fitted by the native
                // layer in one batch.
                if (control.HasImage)
                {
                    control.FitSizeToImage();
                    continue;
                }

                list.Add(control.Isn);
            }

            if (list.Count > 0)
            {
                IntPtr controlsIsns = MarshalObject.ArrayToIntPtr(list.ToArray());
                StudioDllWrapper.Instance.FitControlsSize(Handle, controlsIsns, list.Count, fromFitControlSizeMenu);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(controlsIsns);

                foreach (ControlData control in controls)
                {
                    // change control properties in size by fit to image
                    control.ClearProperties(true);
                    var props = control.Properties;

                    // When set Fit to Image attribute we should add image width to Height by Const -ZoomButtonWidth
                    if (control.PropList.IsEditWithImageZoomButton())
                    {
                        control.AddZoomButtonImageWidth();
                    }
                }
            }

            foreach (ControlData control in controls)
            {
                // if one of size properties changed, set project dirty
                if (originControlSizeDict[control.Isn] != new Size((int)control.PropList.Width, (int)control.PropList.Height))
                {
                    IsDirty = true;
                    break;
                }
            }
        }

        public void SaveUndoData(List<int> controlsIsns)
        {
            IntPtr controlsArr = IntPtr.Zero;
            // An empty list passes a null pointer with count 0. FreeHGlobal on IntPtr.Zero does
            // nothing.
            if (controlsIsns.Count > 0)
                controlsArr = MarshalObject.ArrayToIntPtr(controlsIsns.ToArray());

            StudioDllWrapper.Instance.SaveUndoData(Handle, controlsArr, controlsIsns.Count);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(controlsArr);
        }

        /// <summary>
        /// Returns the ISNs of the controls the native undo or redo changed. The list is empty when
        /// size is 0.
        /// </summary>
        public List<int> DoUndoRedo(UndoRedoAction actionType)
        {
            IntPtr list;
            int size = StudioDllWrapper.Instance.DoUndoRedo(Handle, actionType, out list);
            int[] modifiedControlsArray = new int[size];
            if (size > 0)
            {
                MarshalObject.IntPtrToArray(list, modifiedControlsArray);
                // The native buffer is freed only when it holds items.
                System.Runtime.InteropServices.Marshal.FreeCoTaskMem(list);
            }
            return modifiedControlsArray.ToList();
        }
        public void CreateNewControlVariable(int x, int y, ReferencedKey variableInfo, int parentIsn, ModelType modelType, StudioDllWrapper.ControlSubType controlSubType, bool isShiftKeyPressed, byte layer, out int[] controlDataIsns, bool createAsTableHeaderChild) 
        {
            // Marked dirty before the native call, whatever it creates.
            IsDirty = true;

            IntPtr pVariableInfo = MarshalObject.MarshalConvertible<StudioDllWrapper.TASK_ELEMENT_ID>(variableInfo);
            IntPtr retValueIsns;
            int retValueSize = StudioDllWrapper.Instance.CreateNewControlForVariable(Handle, x, y, pVariableInfo, parentIsn, (int)modelType, controlSubType, isShiftKeyPressed, layer, out retValueIsns, createAsTableHeaderChild);

            // get return value : array contains all inserted control's isn.
            // this array contains 1 value for most cases, except from <de>x: Mark <en>x: Mark<xe> source to image
            controlDataIsns = new int[retValueSize]; 
            if (retValueSize > 0)
            {
                MarshalObject.IntPtrToArray(retValueIsns, controlDataIsns);
                // free return value buffer created by the dll
                System.Runtime.InteropServices.Marshal.FreeCoTaskMem(retValueIsns);
            }

            System.Runtime.InteropServices.Marshal.FreeCoTaskMem(pVariableInfo);
        }

        public string GetExpandedFormat(int controlIsn)
        {
            // The native call writes into this preallocated 255-character buffer, so the expanded
            // format cannot be longer.
            IntPtr p = System.Runtime.InteropServices.Marshal.StringToCoTaskMemUni(new string(' ', 255));
            StudioDllWrapper.Instance.GetExpandedFormat(Handle, controlIsn, p);
            return MarshalObject.UnmarshalAndFreeUnicode(p);
        }
    }
}
