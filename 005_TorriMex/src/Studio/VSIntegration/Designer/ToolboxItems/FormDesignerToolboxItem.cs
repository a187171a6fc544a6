/*
 * Toolbox item that turns a drop on the form designer into a new control in the form's data model,
 * instead of letting the host build the control directly. The two-argument CreateComponentsCore
 * runs first. It reads Location, Size, Parent and the drag arguments from the default values, and
 * SetControlParentIsnAndLocation stores the parent Isn, layer, UOM location, UOM size and snap
 * directions in instance fields. The base implementation then calls the one-argument overload.
 * That overload reads those fields to create the ControlData, looks up the designer control built
 * for it by Isn, and clears the per-drop state. OnComponentsCreated then fixes z-order, and
 * Serialize/Deserialize persist the designer control type and model type with the toolbox.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;

using log4net;
using TorriMex.Studio.DataElement;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories.Models;

namespace Studio.VSIntegration.Designer.ToolboxItems
{
    /// <summary>
    /// Marked serializable so the toolbox can persist the item; the private constructor taking
    /// SerializationInfo and the Deserialize override restore its state.
    /// </summary>
    [Serializable]
    public class FormDesignerToolboxItem : ToolboxItem
    {
        #region members
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// A drag offset whose absolute value is 20 pixels or more on an axis is ignored when
        /// placing the control; smaller offsets shift the drop point.
        /// </summary>
        private static int MAX_OFFSET = 20;
        /// <summary>
        /// Requested control size in UOM, filled by SetControlParentIsnAndLocation and set back to
        /// empty at the start of each drop.
        /// </summary>
        private Size size;
        /// <summary>
        /// Form borders the drop snapped to, read from the drag arguments; Right and Bottom make
        /// CreateControlData put the control's far edge on the drop point.
        /// </summary>
        protected SnapDirection snapDirection;
        /// <summary>
        /// Isn of the data element that will own the new control; it keeps its previous value when
        /// the parent has no ControlData, and is set back to 0 after each creation.
        /// </summary>
        protected int parentIsn;
        /// <summary>
        /// Layer passed to CreateControl: the 1-based tab index for tab pages, the column layer for
        /// tables, otherwise 0 after a reset.
        /// </summary>
        protected byte layer;
        /// <summary>
        /// Set by reference in CreateAndGetColumnLayer; for drops on a table it decides whether the
        /// drop position is used at all.
        /// </summary>
        protected bool createAsTableHeaderChild;
        /// <summary>
        /// Drop location converted to UOM, clamped at zero and aligned to the grid; it stays empty
        /// for ordinary table column children.
        /// </summary>
        protected Point locationInUom = Point.Empty;
        /// <summary>
        /// Drop location in form pixels with the form offset added, kept because the snap
        /// calculations in CreateControlData work in pixels.
        /// </summary>
        protected Point locationInPixels = Point.Empty;
        #endregion members
        #region properties
        /// <summary>
        /// Returned by GetType, so it is the type the creation path uses; it also selects the
        /// control sub type and is written by Serialize.
        /// </summary>
        public Type DesignerControlType { get; set; }
        /// <summary>
        /// Model type passed to CreateControl; CtrlRichClientContainer is handled differently on
        /// mobile design forms.
        /// </summary>
        public ModelType ModelType { get; set; }
        public override string ComponentType => null;
        public override string Version => null;
        #endregion properties
        #region constructors
        /// <summary>
        /// Clears any Description and Company the base constructor took from the control type.
        /// </summary>
        public FormDesignerToolboxItem(Type baseControlType)
            : base(baseControlType)
        {
            this.Description = null;
            this.Company = null;
        }
        public FormDesignerToolboxItem()
        {
        }
        #endregion constructors
        #region interface methods
        /// <summary>
        /// Ignores the requested assembly and type name and always returns DesignerControlType,
        /// even though the item was constructed from a different base control type.
        /// </summary>
        protected override Type GetType(IDesignerHost host, AssemblyName assemblyName, string typeName, bool reference)
        {
            return DesignerControlType;
        }

        /// <summary>
        /// Runs from the base two-argument overload after SetControlParentIsnAndLocation has filled
        /// the fields. The component is taken from the form's peer by Isn once the control data
        /// exists, and is not created through the host. If no control data is created, the array
        /// holds a single null.
        /// </summary>
        protected override IComponent[] CreateComponentsCore(IDesignerHost host)
        {
            IComponent createdComponent = null;
            DesignerForm form = ((IDesignerContainer)host.RootComponent).CurrentEditableForm;
            ControlData createdControlData = null;

            createdControlData = CreateControlData(host, parentIsn, locationInUom, size);
            if (createdControlData != null)
            {
                createdComponent = GetCreatedComponent(form, createdControlData);
            }
            // Runs after the lookup, so the peer already holds the new control when its table
            // column is brought into view.
            ScrollToNewColumn(form, createdControlData);

            return new IComponent[] { createdComponent };
        }

        /// <summary>
        /// Only table children are handled. The new control is found in the form peer by Isn, its
        /// grandparent is treated as the table control panel, and the column matching the control's
        /// Layer is shown.
        /// </summary>
        protected void ScrollToNewColumn(DesignerForm form, ControlData addedControlData)
        {
            if (addedControlData.IsTableChild)
            {
                var designerFormPeer = (DesignerFormPeer)form.DesignerComponentPeer;
                var visualTableControlPanel = ((Control)designerFormPeer.FindChildControl(x => x.Isn == addedControlData.Isn)).Parent.Parent as IDesignerComponent;
                var designerTablePanel = ((DesignerTableControlPanel)visualTableControlPanel).DesignerComponentPeer as DesignerTablePanelPeer;
                designerTablePanel.ShowColumn((int)addedControlData.PropList.Layer);
            }
        }
        protected IComponent GetCreatedComponent(DesignerForm form, ControlData createdControlData)
        {
            IComponent createdComponent = ((DesignerFormPeer)form.DesignerComponentPeer).FindChildControl(x => x.Isn == createdControlData.Isn);
            ((IDesignerComponent)createdComponent).DesignerComponentPeer.SetInitialized();
            // Clears the stored parent, location, layer and header flag so the next drop starts
            // from defaults; this happens only once the control has been found.
            ResetParentIsnAndLocation();
            return createdComponent;
        }

        /// <summary>
        /// Entry point for a drop; when no Location is supplied, it returns null and nothing is
        /// created.
        /// </summary>
        protected override IComponent[] CreateComponentsCore(IDesignerHost host, System.Collections.IDictionary defaultValues)
        {
            // Clearing per-drop values here means an early return in this method or in
            // SetControlParentIsnAndLocation leaves them empty rather than holding the previous
            // drop's values.
            size = Size.Empty;
            locationInUom = Point.Empty;
            locationInPixels = Point.Empty;
            snapDirection = SnapDirection.None;
            DesignerForm form = ((IDesignerContainer)host.RootComponent).CurrentEditableForm;
            FormData formData = (FormData)form.DesignerComponentPeer.PropertyListContainer;
            // A missing Size becomes an empty size, which later leaves a table's width untouched
            // in CreateControlData.
            Size newControlSize = defaultValues["Size"] == null ? new Size() : (Size)defaultValues["Size"];
            if (defaultValues["Location"] == null)
            {
                return null;
            }

            // On mobile design forms a rich client container is always parented to the form
            // itself, whatever control it was dropped on.
            if (formData.IsMobileDesignForm() && ModelType == ModelType.CtrlRichClientContainer)
            {
                defaultValues["Parent"] = form;
            }

            // A drop on a table control panel is redirected to the panel's parent control.
            if (defaultValues["Parent"] is DesignerTableControlPanel)
            {
                defaultValues["Parent"] = ((DesignerTableControlPanel)defaultValues["Parent"]).Parent;
            }
            SetControlParentIsnAndLocation(host, (Control)defaultValues["Parent"],
                (Point)defaultValues["Location"], newControlSize,
                (DragEventArgs)defaultValues["ToolboxSnapDragDropEventArgs"]);
            // The base implementation calls the one-argument CreateComponentsCore, which uses the
            // fields set above.
            return base.CreateComponentsCore(host, defaultValues);
        }

        /// <summary>
        /// Works out which control data owns the drop and turns the screen point into a
        /// grid-aligned UOM location. Tab pages use their tab control's data with layer
        /// SelectedIndex + 1, so the third tab (index 2) gives layer 3. Table controls use the
        /// enclosing panel's data and a column layer from the table panel peer. Any other parent
        /// must be an IDesignerComponent.
        /// </summary>
        protected void SetControlParentIsnAndLocation(IDesignerHost host, Control parent, Point screenPoint, Size newControlSize, DragEventArgs de)
        {
            DesignerForm form = ((IDesignerContainer)host.RootComponent).CurrentEditableForm;
            FormData formData = (FormData)form.DesignerComponentPeer.PropertyListContainer;

            ControlData parentControlData;
            if (parent is TabPage)
            {
                DesignerTabControl tabControl = (DesignerTabControl)parent.Parent;
                parentControlData = tabControl.DesignerComponentPeer.ControlData;
                layer = (byte)(tabControl.SelectedIndex + 1);
            }
            else if (parent is DesignerTableControl)
            {
                var tablePanel = parent.Parent as DesignerTableControlPanel;
                // This call may add a column titled by GetColumnTitle, and it sets
                // createAsTableHeaderChild by reference.
                layer = (byte)tablePanel.DesignerTablePanelPeer.CreateAndGetColumnLayer(screenPoint, GetColumnTitle(), ref createAsTableHeaderChild);
                parentControlData = tablePanel.DesignerComponentPeer.ControlData;
            }
            else
            {
                parentControlData = ((IDesignerComponent)parent).DesignerComponentPeer.ControlData;
            }

            if (parentControlData != null)
            {
                parentIsn = parentControlData.Isn;
            }

            // A plain column child has no free position, so the location stays empty and the drag
            // offset, snap directions and size are not computed.
            if (parent is DesignerTableControl && !createAsTableHeaderChild)
            {
                locationInUom = Point.Empty;
                return;
            }

            Point locationInForm = form.PointToClient(screenPoint);
            if (de != null)
            {
                // The offset and snap directions are private instance fields, read by reflection
                // from the runtime type of the drag arguments.
                FieldInfo fieldInfo = de.GetType().GetField("offset", BindingFlags.NonPublic | BindingFlags.Instance);
                Point offset = (Point)fieldInfo.GetValue(de);
                // Example: an offset of (5, 35) moves X by 5 and leaves Y alone, since 35 is not
                // below MAX_OFFSET.
                if (Math.Abs(offset.X) < MAX_OFFSET)
                {
                    locationInForm.X += offset.X;
                }
                if (Math.Abs(offset.Y) < MAX_OFFSET)
                {
                    locationInForm.Y += offset.Y;
                }
                fieldInfo = de.GetType().GetField("snapDirections", BindingFlags.NonPublic | BindingFlags.Instance);
                snapDirection = (SnapDirection)fieldInfo.GetValue(de);
            }

            locationInPixels.X = locationInForm.X + formData.GetOffset(com.torrimex.util.Axis.X);
            locationInPixels.Y = locationInForm.Y + formData.GetOffset(com.torrimex.util.Axis.Y);
            if (createAsTableHeaderChild)
            {
                // For table header children the table's X corner is added to the pixel X before
                // conversion.
                locationInPixels.X += ((DesignerTableControl)parent).getXCorner();
            }
            // A negative position, such as a drop left of or above the form origin, becomes 0
            // before grid alignment.
            locationInUom.X = Math.Max(0, (int)FormDesignerUtils.TransformPixToUom(null, formData, PropType.Left, locationInPixels.X, true));
            locationInUom.Y = Math.Max(0, (int)FormDesignerUtils.TransformPixToUom(null, formData, PropType.Top, locationInPixels.Y, true));

            locationInUom = FormDesignerUtils.AlignUomLocationToGrid(formData, locationInUom.X, locationInUom.Y);
            // Width is converted with the Left property type and height with Top, matching the
            // axis of each dimension.
            size.Width = (int)FormDesignerUtils.TransformPixToUom(null, formData, PropType.Left, newControlSize.Width, true);
            size.Height = (int)FormDesignerUtils.TransformPixToUom(null, formData, PropType.Top, newControlSize.Height, true);
        }

        /// <summary>
        /// Clears what SetControlParentIsnAndLocation set, except the size, pixel location and snap
        /// directions, which the next drop clears when it starts.
        /// </summary>
        protected void ResetParentIsnAndLocation()
        {
            parentIsn = 0;
            locationInUom = Point.Empty;
            layer = 0;
            this.createAsTableHeaderChild = false;
        }

        /// <summary>
        /// Only the first created component is handled; when it is a designer component with a
        /// designer parent, the parent peer places it in its children's z-order.
        /// </summary>
        protected override void OnComponentsCreated(ToolboxComponentsCreatedEventArgs args)
        {
            base.OnComponentsCreated(args);
            IDesignerComponent createdIDesigner = args.Components[0] as IDesignerComponent;
            if (createdIDesigner != null)
            {
                IDesignerComponent parentDesigner = createdIDesigner.DesignerComponentPeer.GetIDesignerComponentParent();
                if (parentDesigner != null)
                {
                    parentDesigner.DesignerComponentPeer.SetChildZOrder(createdIDesigner as Control);
                }
            }
        }

        /// <summary>
        /// Model handed to CreateControl for the new control; this default refers to the Form magic
        /// object, and subclasses may return another.
        /// </summary>
        protected virtual TorriMex.Studio.Utils.ComplexIsn GetModel()
        {
            return new TorriMex.Studio.Utils.ComplexIsn(MagicObjects.Form);
        }

        /// <summary>
        /// Creates the control in the form data and then applies snapping. For a Right snap with
        /// locationInPixels.X of 300 and a control width of 80 pixels, Left becomes 220 pixels
        /// converted to UOM, so the right edge lands on the drop point. Bottom works the same way
        /// with Top and height.
        /// </summary>
        private ControlData CreateControlData(IDesignerHost host, int parentIsn, Point location, Size size)
        {
            FormData formData = ((IDesignerContainer)host.RootComponent).CurrentEditableForm.DesignerComponentPeer.PropertyListContainer as FormData;
            ControlData controlData = formData.CreateControl(ModelType, GetControlSubType(), -1, parentIsn, location, size, layer, createAsTableHeaderChild, GetModel());
            if (snapDirection.HasFlag(SnapDirection.Right)) //we want to connect to the form border on right
            {
                if (!formData.IsMobileDesignForm() || ModelType != ModelType.CtrlRichClientContainer) //mobile forms don't support setting and getting left/ right anchors of forms
                {
                    long controlWidth = FormDesignerUtils.WinUomToPix(controlData.ParentForm, controlData.PropList.Width, com.torrimex.util.Axis.X, controlData.ParentForm.PropList.Uom);
                    long left = (long)FormDesignerUtils.PixToUom(locationInPixels.X - controlWidth, controlData.ParentForm.PropList.Font, controlData.ParentForm.PropList.HorizontalFactor, controlData.ParentForm.PropList.Uom, com.torrimex.util.Axis.X);
                    controlData.PropList.Left = left;
                }
            }
            if (snapDirection.HasFlag(SnapDirection.Bottom)) //we want to connect to the form border on bottom
            {
                if (!formData.IsMobileDesignForm() || ModelType != ModelType.CtrlRichClientContainer) //mobile forms don't support setting and getting top/ bottom anchors of forms
                {
                    long controlHeight = FormDesignerUtils.WinUomToPix(controlData.ParentForm, controlData.PropList.Height, com.torrimex.util.Axis.Y, controlData.ParentForm.PropList.Uom);
                    long top = (long)FormDesignerUtils.PixToUom(locationInPixels.Y - controlHeight, controlData.ParentForm.PropList.Font, controlData.ParentForm.PropList.VerticalFactor, controlData.ParentForm.PropList.Uom, com.torrimex.util.Axis.Y);
                    controlData.PropList.Top = top;
                }
            }
            // A table gets the dropped width only when a non-empty size came with the drop.
            if (controlData.IsTable && !size.IsEmpty)
            {
                controlData.PropList.Width = size.Width;
            }
            controlData.ContainerParentIsn = parentIsn;
            // The control is fetched again from the form's collection by Isn, and that instance is
            // what SetAdditionalProperties receives and the method returns.
            controlData = (ControlData)formData.ControlsDataMEM.DataElementCollection.ByIsn(controlData.Isn);
            SetAdditionalProperties(controlData);
            formData.RefreshCollection();
            return controlData;
        }

        /// <summary>
        /// Hook for subclasses to set more properties on the stored control before the collection
        /// is refreshed; it does nothing here.
        /// </summary>
        protected virtual void SetAdditionalProperties(ControlData controlData)
        {
        }

        protected virtual ControlSubType GetControlSubType()
        {
            return GetControlSubType(DesignerControlType);
        }

        /// <summary>
        /// Maps designer control class names to sub types, and unknown names give 0. Shapes become
        /// Ellipse when DisplayName is "ellipse" in any letter case or equals the localized Ellipse
        /// resource, and Rectangle otherwise.
        /// </summary>
        protected ControlSubType GetControlSubType(Type designerControlType)
        {
            switch (designerControlType.Name)
            {
                case "DesignerGroup":
                    return ControlSubType.Group;
                case "DesignerLabel":
                    return ControlSubType.Text;
                case "DesignerRichText":
                    return ControlSubType.Web;
                case "DesignerShape":
                    // continue flow
                    if (DisplayName.ToLower() == "ellipse" ||
                        DisplayName == TorriMex.Studio.Properties.Resources.Ellipse_s)
                    {
                        return ControlSubType.Ellipse;
                    }
                    else
                    {
                        return ControlSubType.Rectangle;
                    }
                case "DesignerIOGroup":
                    return ControlSubType.Group;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Bit flags, so directions combine: Right | Bottom is 0x6, and HasFlag tests each one
        /// separately.
        /// </summary>
        [Flags]
        public enum SnapDirection
        {
            None = 0x0,
            Top = 0x1,
            Bottom = 0x2,
            Right = 0x4,
            Left = 0x8
        }
        #endregion Interface methods

        #region serialization
        /// <summary>
        /// Used by the serialization runtime when a persisted item is loaded; it hands the work to
        /// Deserialize.
        /// </summary>
        private FormDesignerToolboxItem(SerializationInfo information, StreamingContext context)
        {
            Deserialize(information, context);
        }

        /// <summary>
        /// The Serialization interfaces add specialized serialization support.
        /// While also overriding the Serialize() method, you must also run a custom constructor
        /// with signature matching the below if you wish to use Serialize().
        /// </summary>
        /// <param name="info">The information struct to be serialized.</param>
        /// <param name="context">The current context.</param>
        protected override void Serialize(SerializationInfo info, StreamingContext context)
        {
            base.Serialize(info, context);
            // Both values are read back by Deserialize under the same keys.
            info.AddValue("Type", DesignerControlType);
            info.AddValue("ModelType", ModelType);
        }

        /// <summary>
        /// This member function needs to be overridden.
        /// It's called when you load the toolbox from the persistent storage in 
        /// Visual Studio. You need to load your own variables from the 
        /// SerializationInfo when you encounter the loading of yours.
        /// </summary>
        /// <param name="info">The information struct to be deserialized.</param>
        /// <param name="context">The current context.</param>
        protected override void Deserialize(SerializationInfo info, StreamingContext context)
        {
            base.Deserialize(info, context);

            // With more than five entries, the Type and ModelType values are read; otherwise both
            // properties keep their defaults.
            if (info.MemberCount > 5) //magic default value 
            {
                DesignerControlType = info.GetValue("Type", typeof(Type)) as Type;
                ModelType = (ModelType)info.GetValue("ModelType", typeof(ModelType));
            }
        }

        /// <summary>
        /// Title used when a drop on a table creates a new column; it is empty here and subclasses
        /// may override it.
        /// </summary>
        protected virtual String GetColumnTitle()
        {
            return string.Empty;
        }

        #endregion serialization
    }
}
