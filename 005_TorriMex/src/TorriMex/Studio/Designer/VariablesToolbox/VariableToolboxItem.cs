/*
 * Represents one task variable as a form-designer toolbox item and turns a drop of that item into
 * designer controls on the current form. When a drop starts, it records whether the target is
 * inside a table and picks the variable's control model for the form's interface type. During the
 * base creation call it asks the form data for the variable's control list. It then shifts those
 * controls for right or bottom snapping, assigns the parent, and creates and scrolls to a
 * component for each control. The same model lookup feeds the can-parent arguments used while
 * dragging. The display name, icon, colour and filter matching all come from the wrapped
 * DisplayedVariableItem.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using com.torrimex.controls.designers;
using com.torrimex.util;
using TorriMex.Studio;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Program;
using TorriMex.Studio.Property;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.Variables;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories.Models;
using TorriMex.Studio.Utils;
using Studio.VSIntegration.Designer.ToolboxItems;

namespace TorriMex.Studio.Designer.VariablesToolbox
{
    /// <summary>
    /// Display data is set up lazily by InitializeItem, and the DisplayedVariableItem link is
    /// cleared by Dispose.
    /// </summary>
    [Serializable]
    public class VariableToolboxItem : MagicToolboxItemBase, ICanParentArgsProvider, IToolBoxItem, IDisposable
    {
        public VariableToolboxItem()
            : base()
        {}

        /// <summary>
        /// The brushes are static, so every variable item shares them and none is disposed per
        /// item; brush is the fallback for operation types with no brush of their own.
        /// </summary>
        private static SolidBrush brush = new SolidBrush(Color.Black);
        private static SolidBrush ColumnBrush = new SolidBrush(Color.Black);
        private static SolidBrush ParameterBrush = new SolidBrush(Color.FromArgb(0, 128, 128));
        private static SolidBrush Virtualbrush = new SolidBrush(Color.FromArgb(95, 95, 255));

        /// <summary>
        /// Set only for the span of a creation or can-parent query and read by GetControlModelType
        /// to choose the table model over the plain model; each path resets it to false afterwards.
        /// </summary>
        private bool isDroppingOnTable = false;
        /// <summary>
        /// Guards InitializeItem so the display name and bitmap are computed once per item.
        /// </summary>
        private bool IsInitialized = false;

        private System.Type type { get; set; }

        // holds the models data
        private ModelsDataManager modelsDataManager
        {
            // Read through ProjectManager.Instance on every access rather than cached, so it
            // always reflects the currently loaded project data.
            get
            {
                return ProjectManager.Instance.ModelsDataManager;
            }
        }

        /// <summary>
        /// holds the DisplayedVariableItem instance
        /// </summary>
        public DisplayedVariableItem DisplayedVariableItem { get; set; }

        /// <summary>
        /// Creates and configures the components to add to the design surface when the current <see cref="T:System.Drawing.Design.ToolboxItem"/> is dropped on the design surface.
        /// </summary>
        /// <param name="host">An <see cref="T:System.ComponentModel.Design.IDesignerHost"/> that provides services for the development-time environment used to deploy the components.</param>
        /// <param name="defaultValues">An <see cref="T:System.Collections.IDictionary"/> containing default properties and values to apply to created components. The keys are property names and the values are property values.</param>
        /// <returns>
        /// An array of <see cref="T:System.ComponentModel.IComponent"/> instances.
        /// </returns>
        protected override IComponent[] CreateComponentsCore(IDesignerHost host, IDictionary defaultValues)
        {
            // Cleared first so a flag left over from an earlier query cannot affect this drop's
            // model choice.
            isDroppingOnTable = false;

            // The form's property container is assumed to be FormData; the cast throws if the
            // editable form holds anything else.
            var formData = (FormData)((IDesignerContainer)host.RootComponent).CurrentEditableForm.DesignerComponentPeer.PropertyListContainer;

            // WEB Designer
            if (formData.InterfaceType == ModelType.FormWebClient)
            {
                // For web forms the test is table ancestry of the parent's ControlData, so a drop
                // into a control nested anywhere under a table counts. A parent that is missing or
                // has no ControlData leaves the flag false.
                var parentComponent = defaultValues["Parent"] as IDesignerComponent;
                if (parentComponent != null && parentComponent.DesignerComponentPeer.ControlData != null)
                {
                    if (parentComponent.DesignerComponentPeer.ControlData.IsDescendentOfTable)
                    {
                        isDroppingOnTable = true;
                    }
                }
            }
            else if (defaultValues["Parent"] is FormDesignerControls.DesignerTableControl)
            {
                isDroppingOnTable = true;
            }

            // ModelType is set only for the duration of the base call, because the base creation
            // path reads it; it is reset to TypeNone afterwards so a later drop never reuses the
            // model chosen for this form and parent.
            ModelType = GetControlModelType(formData);
            var iComponents = base.CreateComponentsCore(host, defaultValues);
            ModelType = ModelType.TypeNone;
            return iComponents;
        }

        /// <summary>
        /// only create variables column
        /// </summary>
        /// <param name="host"></param>
        /// <returns></returns>
        protected override IComponent[] CreateComponentsCore(IDesignerHost host)
        {
            IComponent createdComponent = null;
            var createdComponentsList = new ArrayList();
            // Shift state is sampled at the moment of creation and passed to the form data, which
            // decides what a shift-drop creates.
            var isShiftKeyPressed = Control.ModifierKeys.HasFlag(Keys.Shift);
            var designerForm = ((IDesignerContainer)host.RootComponent).CurrentEditableForm;
            var formData = (FormData)designerForm.DesignerComponentPeer.PropertyListContainer;

            // The variable is addressed by its Isn together with the depth of its owning task,
            // since the Isn is read relative to that task.
            var taskDepth = DisplayedVariableItem.Task.GetTaskDepth();
            var variableInfo = new ReferencedKey(DisplayedVariableItem.Isn, taskDepth);
            var controlDataList = CreateVariableControlDataList(locationInUom.X, locationInUom.Y, variableInfo, parentIsn, isShiftKeyPressed, formData, createAsTableHeaderChild);

            #region Snapping Offset

            // Right snapping moves the control so its right edge lands on the drop point. Example:
            // Left 100 px, Width 50 px, drop X 180 px gives 50 + 100 - 180 = -30 px, converted to
            // form units, so Left grows by 30 px and the right edge moves from 150 to 180. The
            // second control, if any, is moved by the same amount to keep the pair's spacing.
            if (snapDirection.HasFlag(SnapDirection.Right))
            {
                var containerWidth = FormDesignerUtils.WinUomToPix(controlDataList[0].ParentForm, controlDataList[0].PropList.Left, Axis.X, controlDataList[0].ParentForm.PropList.Uom);
                var controlWidth = FormDesignerUtils.WinUomToPix(controlDataList[0].ParentForm, controlDataList[0].PropList.Width, Axis.X, controlDataList[0].ParentForm.PropList.Uom);
                var singleControlWidthForRightSnapping = FormDesignerUtils.PixToUom(controlWidth + containerWidth - locationInPixels.X, controlDataList[0].ParentForm.PropList.Font, controlDataList[0].ParentForm.PropList.HorizontalFactor, controlDataList[0].ParentForm.PropList.Uom, Axis.X);
                var controlWithOffset = controlDataList[0].PropList.Left - singleControlWidthForRightSnapping;
                controlDataList[0].PropList.Left = (long)controlWithOffset;
                if (controlDataList.Count > 1)
                {
                    var control2WithOffset = controlDataList[1].PropList.Left - singleControlWidthForRightSnapping;
                    controlDataList[1].PropList.Left = (long)control2WithOffset;
                }
            }

            // Bottom snapping sets Top so the control's bottom edge sits on the drop point.
            // Example: Height 20 px, drop Y 100 px gives a Top of 80 px in form units. A second
            // control uses its own height, so each bottom aligns with the same Y.
            if (snapDirection.HasFlag(SnapDirection.Bottom))
            {
                var containerHeight = FormDesignerUtils.WinUomToPix(controlDataList[0].ParentForm, controlDataList[0].PropList.Height, Axis.Y, controlDataList[0].ParentForm.PropList.Uom);
                var singleControlWidthForBottomSnapping = FormDesignerUtils.PixToUom(locationInPixels.Y - containerHeight, controlDataList[0].ParentForm.PropList.Font, controlDataList[0].ParentForm.PropList.VerticalFactor, controlDataList[0].ParentForm.PropList.Uom, Axis.Y);
                controlDataList[0].PropList.Top = (long)singleControlWidthForBottomSnapping;
                if (controlDataList.Count > 1)
                {
                    containerHeight = FormDesignerUtils.WinUomToPix(controlDataList[1].ParentForm, controlDataList[1].PropList.Height, Axis.Y, controlDataList[1].ParentForm.PropList.Uom);
                    singleControlWidthForBottomSnapping = FormDesignerUtils.PixToUom(locationInPixels.Y - containerHeight, controlDataList[1].ParentForm.PropList.Font, controlDataList[1].ParentForm.PropList.VerticalFactor, controlDataList[1].ParentForm.PropList.Uom, Axis.Y);
                    controlDataList[1].PropList.Top = (long)singleControlWidthForBottomSnapping;
                }
            }
            #endregion

            // update parent isn of all controls
            foreach (var controlData in controlDataList)
            {
                // Every created control gets the same container parent, including any second
                // control produced alongside the first.
                controlData.ContainerParentIsn = parentIsn;
            }

            // The collection is refreshed after positions and parents are final and before
            // components are built from the control data.
            formData.RefreshCollection();

            // create column
            if (controlDataList.Count() > 0)
            {
                foreach (var controlData in controlDataList)
                {
                    // Each control data gets its own component, and the view scrolls to it in list
                    // order, so the last control created ends up in view.
                    createdComponent = GetCreatedComponent(designerForm, controlData);
                    
                    createdComponentsList.Add(createdComponent);
                    ScrollToNewColumn(designerForm, controlData);
                }
            }

            // Cleared again so a later query starts from the non-table state even if the caller
            // skipped the reset in the other overload.
            isDroppingOnTable = false;
            return (IComponent[])createdComponentsList.ToArray(typeof(IComponent));
        }

        /// <summary>
        /// Returns the column title of the variable.
        /// </summary>
        /// <returns>
        /// The variable display name, or its name when no display name is set.
        /// </returns>
        protected override string GetColumnTitle()
        {
            // An empty or null display name falls back to the variable name; this value is the
            // title used when the variable becomes a column.
            string columnTitle = DisplayedVariableItem.VariableDisplayName;
            if (!string.IsNullOrEmpty(columnTitle))
            {
                return columnTitle;
            }

            return DisplayedVariableItem.Name;
        }

        public void InitializeItem()
        {
            // Later calls do nothing, so changes to the variable after the first call are not
            // reflected in the display name or icon.
            if (!IsInitialized)
            {
                SetDisplayProperty();
                SetBitmap();
                IsInitialized = true;
            }
        }

        internal override Brush GetToolboxItemColor()
        {
            // Any operation type not listed below keeps the black default brush.
            var Brush = brush;

            switch (DisplayedVariableItem.GetOperationType())
            {
                case DataViewOperationType.COLUMN:
                    Brush = ColumnBrush;
                    break;
                case DataViewOperationType.PARAMETER:
                    Brush = ParameterBrush;
                    break;
                case DataViewOperationType.VIRTUAL:
                    Brush = Virtualbrush;
                    break;
            }

            return Brush;
        }

        private void SetDisplayProperty()
        {
            // Column variables show the bound field as well, e.g. a variable Total bound to field
            // Amount is shown as "Total (Amount)"; other kinds show only the variable name.
            if (DisplayedVariableItem.GetOperationType() == DataViewOperationType.COLUMN)
            {
                string fieldName = DisplayedVariableItem.Fld.Name;
                string displayNameFormat = "{0} ({1})";
                DisplayName = string.Format(displayNameFormat, DisplayedVariableItem.Name, fieldName);
            }
            else
            {
                DisplayName = DisplayedVariableItem.Name;
            }
        }

        private void SetBitmap()
        {
            // Attribute types not listed leave Bitmap unchanged, so those items keep whatever
            // image the base class holds.
            switch (DisplayedVariableItem.ToolboxAttribute)
            {
                case StorageAttributeType.ALPHA:
                    Bitmap = TorriMex.Studio.Properties.Resources.alpha;
                    break;
                case StorageAttributeType.BLOB:
                    Bitmap = TorriMex.Studio.Properties.Resources.blob;
                    break;
                case StorageAttributeType.BOOLEAN:
                    Bitmap = TorriMex.Studio.Properties.Resources.logical;
                    break;
                case StorageAttributeType.DATE:
                    Bitmap = TorriMex.Studio.Properties.Resources.date;
                    break;
                case StorageAttributeType.NUMERIC:
                    Bitmap = TorriMex.Studio.Properties.Resources.numeric;
                    break;
                case StorageAttributeType.TIME:
                    Bitmap = TorriMex.Studio.Properties.Resources.time;
                    break;
                case StorageAttributeType.UNICODE:
                    Bitmap = TorriMex.Studio.Properties.Resources.unicode;
                    break;
                case StorageAttributeType.DOTNET:
                    // .NET variables get an icon worked out from the field's properties instead of
                    // a fixed resource.
                    Bitmap = GetDotNetToolboxBitmap(DisplayedVariableItem.Fld.PropList);
                    break;
            }
        }

        private List<ControlData> CreateVariableControlDataList(int x, int y, ReferencedKey variableInfo, int parentIsn, bool isShiftKeyPressed, FormData formData, bool createAsTableHeaderChild)
        {
            // Uses the ModelType property set around the base creation call, so this is only
            // meaningful while that call is running.
            var designerControlType = GetDesignerControlTypeDataByModelType(ModelType);
            return formData.CreateControlListForVariable(x, y, variableInfo, parentIsn, ModelType, GetControlSubType(designerControlType.BaseControlType),
                                                         isShiftKeyPressed, layer, createAsTableHeaderChild);
        }

        /// <summary>
        /// return the "can parent" args of the item
        /// </summary>
        /// <returns></returns>
        public CanParentArgs GetCanParentArgs(IDesignerHost host, bool isOnTable, DragOperationType dragOperationType)
        {
            // The table flag is raised just long enough for GetControlModelType to see it, then
            // cleared before the rest of the arguments are built.
            isDroppingOnTable = isOnTable;
            var formData = (FormData)((IDesignerContainer)host.RootComponent).CurrentEditableForm.DesignerComponentPeer.PropertyListContainer;
            var modelType = GetControlModelType(formData);
            var designerControlType = GetDesignerControlTypeDataByModelType(modelType);
            isDroppingOnTable = false;
            // The exposed-to-client setting is read from the task's variable entry found by Isn,
            // not from DisplayedVariableItem itself.
            var exposedToClient = ((Vee)DisplayedVariableItem.Task.veeCollection.ByIsn(DisplayedVariableItem.Isn)).VeeFld.PropList.ExposedToClient;
            // When no designer control type accepts the model, the created control type is passed
            // as null.
            return new CanParentVariableArgs(designerControlType != null ? designerControlType.CreatedControlType : null, null, dragOperationType, DisplayedVariableItem.Task.GetTaskDepth(), exposedToClient);
        }

        private ModelType GetControlModelType(FormData formData)
        {
            // The .NET check comes first and overrides the table choice for GUI0 and rich client
            // forms. For other interface types a .NET variable falls through to the table and
            // plain model rules below.
            if (DisplayedVariableItem.Fld.Attr == StorageAttributeType.DOTNET)
            {
                switch (formData.InterfaceType)
                {
                    case ModelType.FormGui0:
                        return ModelType.CtrlGui0Dotnet;

                    case ModelType.FormRichClient:
                        return ModelType.CtrlRichClientDotnet;
                }
            }

            // Inside a table the table-specific model of the field is used for each interface
            // type; a text form has no table model here and gives None.
            if (isDroppingOnTable)
            {
                switch (formData.InterfaceType)
                {
                    case ModelType.FormGui0:
                        return DisplayedVariableItem.Fld.PropList.ModelGuiIntTbl.ModelType;
                    case ModelType.FormGui1:
                        return DisplayedVariableItem.Fld.PropList.ModelGuiNiTbl.ModelType;
                    case ModelType.FormRichClient:
                        return DisplayedVariableItem.Fld.PropList.ModelRichClientTbl.ModelType;
                    case ModelType.FormWebClient:
                        return DisplayedVariableItem.Fld.PropList.ModelWebClientTbl.ModelType;
                    default:
                        return ModelType.TypeNone;
                }
            }

            // Outside a table each interface type maps to the matching plain model of the field;
            // only here does a text form have a model.
            switch (formData.InterfaceType)
            {
                case ModelType.FormGui0:
                    return DisplayedVariableItem.Fld.PropList.ModelGuiInt.ModelType;
                case ModelType.FormGui1:
                    return DisplayedVariableItem.Fld.PropList.ModelGuiNi.ModelType;
                case ModelType.FormRichClient:
                    return DisplayedVariableItem.Fld.PropList.ModelRichClient.ModelType;
                case ModelType.FormWebClient:
                    return DisplayedVariableItem.Fld.PropList.ModelWebClient.ModelType;
                case ModelType.FormText:
                    return DisplayedVariableItem.Fld.PropList.ModelTextbase.ModelType;
            }
            // Interface types with no mapping give TypeNone.
            return ModelType.TypeNone;
        }

        /// <summary>
        /// Returns the designer control type according to the given variable model type
        /// </summary>
        /// <param name="variableModelType"></param>
        /// <returns></returns>
        private DesignerControlTypeData GetDesignerControlTypeDataByModelType(ModelType variableModelType)
        {
            // get the designer control type by model type
            var designerControlTypeData =
                modelsDataManager.DesignerControlTypeDataList
                .Where<DesignerControlTypeData>(designerControlType => designerControlType.AllowedModelTypes.Contains(variableModelType));

            // When several designer control types allow the model, the first in
            // DesignerControlTypeDataList order wins; with none, null is returned.
            if (designerControlTypeData.Count() > 0)
            {
                return designerControlTypeData.First();
            }

            return null;
        }

        /// <summary>
        /// Filtering item name.
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public override bool MeetsCondition(string filter)
        {
            // Matching is a case-insensitive substring test on the variable name, so an empty
            // filter matches every item.
            return DisplayedVariableItem.Name.ToUpper().Contains(filter.ToUpper());
        }

        internal override string GetIndexItem()
        {
            // The index key is the variable's Literal, not its displayed name.
            return DisplayedVariableItem.Literal;
        }

        /// <summary>
        /// set DisplayedVariableItem to null when disposing to avoid cross-reference
        /// </summary>
        public void Dispose()
        {
            // Only the link is dropped; the shared static brushes and the bitmap are left
            // untouched.
            DisplayedVariableItem = null;
        }
    }
}
