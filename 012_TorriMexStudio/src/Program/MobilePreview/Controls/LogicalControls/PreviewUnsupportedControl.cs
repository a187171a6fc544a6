/*
 * Marks a control the preview cannot render: a white box with a red border, a red X drawn corner
 * to corner, and no text. It ignores the colors and keepColor passed in, so it looks the same
 * inside a table and on its own.
 */
using System.Drawing;
using TorriMex.Studio.Program.Forms;
using com.torrimex.controls;
using com.torrimex.util;

namespace TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls
{
    class PreviewUnsupportedControl : PreviewLogicalControl
    {
        /// <summary>
        /// One pen shared by every instance.
        /// </summary>
        private static readonly Pen pen = new Pen(Color.Red);

        public PreviewUnsupportedControl(ControlData controlData) : base(controlData)
        {
        }

        internal override void PaintBackground(Graphics graphics, Rectangle rect, Color bgColor, Color fgColor, bool keepColor)
        { 
            // Sets antialiasing on the caller's Graphics object, and it stays set for whatever
            // draws next.
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            ControlRenderer.PaintBackGround(graphics, rect, Color.White);
            BorderRenderer.PaintBorder(graphics, rect, Color.Red, ControlStyle.CTL_STYLE_FLAT, false, BorderType.PL_BORDER_FLAT);
            // This line and the next connect opposite corners, which forms the X.
            graphics.DrawLine(pen, rect.Right, rect.Y, rect.X, rect.Bottom);
            graphics.DrawLine(pen, rect.X, rect.Y, rect.Right, rect.Bottom);
        }

        /// <summary>
        /// Left empty so that no text is ever drawn.
        /// </summary>
        internal override void PaintForeground(Graphics graphics, Rectangle rect, Color fgColor)
        { }
    }
}
