/*
 * Real WinForms control for a tab preview that owns an inner panel child and keeps it sized to the
 * area the tab header leaves free. Layout is suspended in the constructor and resumed on the first
 * size change. On each size change the logical control's bounds and the inner panel's bounds are
 * refreshed. The inner panel's Y comes from the logical control, so the header can sit above or
 * below it. The casts assume the logical control is a PreviewLogicalTabControl.
 */
using System.Drawing;
using com.torrimex.controls;
using Controls.com.torrimex;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls;
using TorriMex.Studio.Program.MobilePreview.Controls.RealControls;
using System.Windows.Forms;
using DockStyle = System.Windows.Forms.DockStyle;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PreviewTab
{
    public class PreviewTabControl : PreviewContainerControl
    {
        public PreviewTabInnerPanel InnerPanel { get; private set; }

        public PreviewTabControl(ControlData controlData, PreviewLogicalContainerControlBase previewLogicalContainerControl)
            : base(controlData, previewLogicalContainerControl)
        {
            this.SuspendLayout();
            // Docked to the bottom by default so the header area stays above it; the iOS subclass
            // redocks it to the top.
            InnerPanel = new PreviewTabInnerPanel(controlData);
            InnerPanel.Dock = DockStyle.Bottom;
            AddChild(InnerPanel);
        }

        public PreviewTabControl(ControlData controlData)
            : this(controlData, new PreviewLogicalTabControl(controlData))
        {
        }

        /// <summary>
        /// Placement layout and bound initialization are intentionally empty here, so the
        /// size-change handler drives placement.
        /// </summary>
        protected override void SetPlacementLayout(FormData formData)
        {
        }

        /// <summary>
        /// Each resize saves the bounds, resumes layout and places the inner panel at the logical
        /// control's inner-panel Y with full width. Its height shrinks by 20 only when a header is
        /// painted: a 300x400 control with tab names gives a 380-high panel.
        /// </summary>
        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            SavedBounds = new Rectangle(Location.X, Location.Y, Size.Width, Size.Height);
            PreviewLogicalControl.SetBounds(new Rectangle(Location, Size));
            this.ResumeLayout();
            InnerPanel.UpdateBounds(new Rectangle(this.Left, ((PreviewLogicalTabControl)PreviewLogicalControl).GetInnerPanelY(), this.Width, ((PreviewLogicalTabControl)PreviewLogicalControl).ShouldPaintTabHeader() ? this.Height - PreviewLogicalTabControl.TAB_HEADER_HEIGHT : this.Height));
        }

        internal override void InitializeBounds(Forms.FormData formData)
        {
            
        }

        public override void Initialize(Control designerControl, ICoordinator coordinator)
        {
            base.Initialize(designerControl, coordinator);
        }

        /// <summary>
        /// Initializes the inner panel with itself as the designer control and the given
        /// coordinator; the inner panel exists from construction on.
        /// </summary>
        public void SetInnerPanelCoordinator(ICoordinator coordinator)
        {
            InnerPanel.Initialize(InnerPanel, coordinator);
        }

        public override void SetPreviewControlProperties(System.Windows.Forms.Control designerControl)
        {
            // Copies the designer's selected tab so the header draws the right page and highlight;
            // the designer control must be an MgTabControl or the cast throws.
            base.SetPreviewControlProperties(designerControl);
            ((PreviewLogicalTabControl) PreviewLogicalControl).SelectedIndex =
                ((MgTabControl)designerControl).SelectedIndex;
        }

        protected override bool ShouldPerformPlacementLayout()
        {
            return false;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            // Layout is forwarded to the inner panel with the same event arguments.
            InnerPanel.PerformLayout(levent);
        }

        /// <summary>
        /// True when the Label item list has any entries, regardless of display names or images.
        /// </summary>
        internal bool HasItemsInItemList()
        {
            System.Collections.Generic.List<string> itemList, displayList;
            System.Windows.Forms.ImageList imageList;
            ((PreviewLogicalTabControl)PreviewLogicalControl).GetTabHeaderInfo(out itemList, out displayList, out imageList);
            return itemList.Count > 0;
        }

        /// <summary>
        /// The iOS logical tab control uses this size to keep its header on screen.
        /// </summary>
        public void UpdateDeviceSize(Size deviceSize) {
            ((PreviewLogicalTabControl)PreviewLogicalControl).DeviceSize = deviceSize;
        }
    }
}
