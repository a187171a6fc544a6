/*
 * A container that paints its children clipped to its own form-based rectangle, so any part of a
 * child outside the container's width and height is cut off. The clip is intersected with the
 * current clip and restored afterwards. With no children, nothing is drawn and the clip is not
 * touched.
 */
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.MobilePreview.Controls.RealControls;
using TorriMex.Studio.Program.MobilePreview.Utils;
using System.Linq;

using global::Controls.com.torrimex;

using System.Drawing;
using System.Windows.Forms;

namespace TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls
{
    /// <exclude />
    public class PreviewLogicalContainerControl : PreviewLogicalContainerControlBase
    {
        /// <exclude />
        public PreviewLogicalContainerControl(ControlData controlData) : base(controlData)
        {
        }

        /// <exclude />
        public override void PaintChildren(Graphics graphics)
        {
            if (this.Children.Count > 0)
            {
                Region previousClip = graphics.Clip;

                this.SetControlClipping(graphics);
                base.PaintChildren(graphics);

                graphics.Clip = previousClip;
            }
        }

        /// <exclude />
        protected virtual void SetControlClipping(Graphics graphics)
        {
            // Subclasses can override this to use a different clip area. It relies on
            // FormBasedLocation having been set before painting.
            graphics.SetClip(new Rectangle(this.FormBasedLocation.X, this.FormBasedLocation.Y, this.Width, this.Height), System.Drawing.Drawing2D.CombineMode.Intersect);
        }
    }
}
