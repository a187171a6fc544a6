/*
 * A logical container that keeps a list of child preview controls and paints them in list order
 * when it is asked to paint itself; the colour arguments are ignored. A child that throws while
 * painting does not stop the others. Its bounds are outlined in red, and the exception text and
 * stack trace are written inside them, so the failure is visible in the preview.
 */
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Program.MobilePreview.Controls.RealControls;
using System;
using System.Collections.Generic;

using global::Controls.com.torrimex;

using System.Drawing;
using System.Windows.Forms;
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls
{
    /// <exclude />
    public class PreviewLogicalContainerControlBase : PreviewLogicalControl
    {
        /// <exclude />
        public Point FormBasedLocation { get; set; }
        /// <exclude />
        public List<IPreviewControl> Children { get; private set; }

        /// <exclude />
        public PreviewLogicalContainerControlBase(ControlData controlData) : base(controlData) 
        {
            this.Children = new List<IPreviewControl>();
        }

        /// <exclude />
        public virtual void PaintChildren(Graphics graphics)
        {            
            foreach (IPreviewControl childNode in this.Children)
            {
                try
                {
                    childNode.DoPaint(graphics);
                }
                catch (Exception ex)
                {
                    graphics.DrawRectangle(Pens.Red, childNode.GetBounds());
                    graphics.DrawString(ex.ToString() + ex.StackTrace, this.Font, Brushes.Red, childNode.GetBounds());
                }
            }
        }

        /// <exclude />
        public override void DoPaint(Graphics graphics, Color backgroundColor, Color foregroundColor, bool keepColor)
        {
            this.PaintChildren(graphics);
        }

        /// <exclude />
        public virtual void SetBounds(Rectangle bounds)
        {
            // Copies the rectangle into position and size. PreviewLogicalForm overrides this to
            // only store the rectangle.
            this.X = bounds.X;
            this.Y = bounds.Y;
            this.Height = bounds.Height;
            this.Width = bounds.Width;
        }
    }
}
