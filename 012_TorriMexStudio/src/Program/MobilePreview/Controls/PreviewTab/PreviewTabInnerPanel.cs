/*
 * Real panel inside a tab preview whose bounds come from its parent PreviewTabControl rather than
 * from the design data. It suspends layout when built and resumes it only when the parent pushes
 * bounds through UpdateBounds, which also updates the logical panel. Its parent must be a
 * PreviewTabControl for the initial placement rectangle, or the cast throws.
 */
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls;
using TorriMex.Studio.Program.MobilePreview.Controls.RealControls;
using System.Drawing;
using System.Windows.Forms;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PreviewTab
{
    public class PreviewTabInnerPanel : PreviewContainerControl
    {
        public PreviewTabInnerPanel(ControlData controlData)
            : base(controlData, new PreviewLogicalTabInnerPanel(controlData))
        {
            this.SuspendLayout();
        }
        internal override void InitializeBounds(FormData formData)
        {
        }

        public override Rectangle GetDesignBounds(FormData formData)
        {
            return this.Bounds;
        }

        protected override Control GetMainCompositeControl()
        {
            // The composite control is the parent tab control, not the panel itself.
            return this.Parent;
        }

        protected override Rectangle GetInitialPlacementRectangle(FormData formData)
        {
            return ((PreviewTabControl)this.Parent).GetDesignBounds(formData);
        }

        internal void UpdateBounds(Rectangle rect)
        {
            this.ResumeLayout();
            Bounds = rect;
            PreviewLogicalControl.SetBounds(rect);
        }
    }
}
