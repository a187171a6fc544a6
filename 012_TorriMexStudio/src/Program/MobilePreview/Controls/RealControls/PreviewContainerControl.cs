/*
 * A WinForms panel that stands for one container control from the form data and pairs with a
 * logical container that does the painting and coordination. Initialize runs in a fixed order. The
 * base hands the designer control and coordinator to the logical control, placement data is built
 * from the Placement property, and the panel becomes visible. Its bounds are then taken from the
 * design coordinates, and a PreviewPlacementLayout is created from them. Virtual hooks let
 * subclasses change the design bounds, the initial placement rectangle, the control the layout
 * acts on and the properties copied from the designer control.
 */
using System.Drawing;
using System.Windows.Forms;
using com.torrimex.controls;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls;
using TorriMex.Studio.Program.MobilePreview.Utils;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;


namespace TorriMex.Studio.Program.MobilePreview.Controls.RealControls
{
    public class PreviewContainerControl : PreviewContainerControlBase, IPreviewControl
    {
        #region Member Fields

        /// <summary>
        /// Cached from ControlData in the constructor, so ControlData must already hold its
        /// PropList when the panel is built.
        /// </summary>
        protected Studio.Property.MagicPropList propList;
        private Forms.ControlData controlData;

        #endregion

        #region Properties
        public global::Controls.com.torrimex.PlacementData PlacementData { get; set; }
        /// <summary>
        /// The coordinator lives on the logical control, so reading or writing it here is the same
        /// as doing so on PreviewLogicalControl.
        /// </summary>
        public global::Controls.com.torrimex.ICoordinator Coordinator { get { return PreviewLogicalControl.Coordinator; } set { PreviewLogicalControl.Coordinator = value; } }

        public override Forms.ControlData ControlData
        {
            get
            {
                return controlData;
            }
        }


        #endregion Properties

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="PreviewContainerControl" /> class.
        /// </summary>
        public PreviewContainerControl(Forms.ControlData controlData, PreviewLogicalContainerControlBase previewLogicalContainerControl) : base(previewLogicalContainerControl)
        {
            this.controlData = controlData;
            this.propList = ControlData.PropList;


        }
        #endregion Constructors

        public virtual void SetAlignment(bool platformSupportsVerticalAlignment)
        {
            this.PreviewLogicalControl.SetAlignment(platformSupportsVerticalAlignment);
        }

        /// <summary>
        /// Creates the placement data corresponding to the control.
        /// </summary>
        public void SetPlacementData()
        {
            // Placement rectangle might be missing for some controls, in which case it has no initial rectangle.
            Rectangle rectangle = Rectangle.Empty;
            // The rectangle stays empty unless all three checks pass. For example, Placement X=5,
            // Y=10, DX=100, DY=40 gives the rectangle (5,10,100,40).
            if (propList != null && propList.IsPropertyExistsInModel(PropType.Placement) && propList.Placement != null)
            {
                rectangle = new Rectangle(propList.Placement.X, propList.Placement.Y, propList.Placement.DX, propList.Placement.DY);
            }

            PlacementData = new global::Controls.com.torrimex.PlacementData(rectangle);
        }


        /// <summary>
        /// Initializes the preview control.
        /// </summary>
        /// <param name="designerControl">The designer control.</param>
        /// <param name="coordinator">The coordinator.</param>
        public override void Initialize(System.Windows.Forms.Control designerControl, global::Controls.com.torrimex.ICoordinator coordinator)
        {
            base.Initialize(designerControl, coordinator);
            // Placement data is rebuilt on every Initialize call, replacing any earlier value.
            SetPlacementData();

            Forms.FormData parentForm = ControlData.ParentForm;

            this.Visible = true;

            // Bounds must be set before SetPlacementLayout, because the default
            // GetInitialPlacementRectangle returns this.Bounds.
            InitializeBounds(parentForm);
            SetPlacementLayout(parentForm);

            if (designerControl != null)
            {
                SetPreviewControlProperties(designerControl);
            }
        }

        public Rectangle GetBounds()
        {
            // The position comes from the logical control's form-based location, but the size
            // comes from this panel.
            return new Rectangle(PreviewLogicalControl.FormBasedLocation.X, PreviewLogicalControl.FormBasedLocation.Y, this.Size.Width, this.Size.Height);
        }

        /// <summary>
        /// Sets the preview control properties.
        /// </summary>
        /// <param name="designerControl">The designer control.</param>
        public virtual void SetPreviewControlProperties(System.Windows.Forms.Control designerControl)
        {

        }

        internal virtual void InitializeBounds(Forms.FormData formData)
        {
            // SavedBounds keeps a copy of the design bounds alongside the live Bounds.
            this.SavedBounds = this.Bounds = GetDesignBounds(formData);
        }

        public virtual Rectangle GetDesignBounds(Forms.FormData formData)
        {
            return CoordinateUtils.GetDesignBounds(formData, ControlData);
        }

        protected virtual Rectangle GetInitialPlacementRectangle(Forms.FormData formData)
        {
            return this.Bounds;
        }
        protected virtual void SetPlacementLayout(Forms.FormData formData)
        {
            // Until this runs, PreviewPlacementLayout is null and layout passes skip placement
            // layout.
            this.PreviewPlacementLayout = new PreviewPlacementLayout(GetMainCompositeControl(), GetInitialPlacementRectangle(formData));
        }

        protected virtual System.Windows.Forms.Control GetMainCompositeControl()
        {
            // Subclasses return another control when the placement layout should act on it instead
            // of this panel.
            return this;
        }

    }
}
