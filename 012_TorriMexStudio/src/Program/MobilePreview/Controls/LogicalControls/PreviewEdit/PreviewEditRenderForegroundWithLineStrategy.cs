/*
 * Paints an edit control's text through the base strategy. Then it draws a one-pixel light-gray
 * line along the bottom edge of the rectangle, which underlines the field.
 */
using System.Drawing;
using com.torrimex.controls;
using com.torrimex.util;
using Point = System.Drawing.Point;

namespace TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls.PreviewEdit
{
    class PreviewEditRenderForegroundWithLineStrategy:PreviewEditRenderingForegroundStrategyBase
    {
        private const float lineWidth = 1;

        public PreviewEditRenderForegroundWithLineStrategy(IPreviewControl control, string controlText)
            : base(control, controlText)
        {
        }

        public override void PaintForeground(Graphics graphics, Rectangle rect, Color fgColor)
        {
            base.PaintForeground(graphics, rect, fgColor);
            // The line lies on y = rect.Y + rect.Height - 1, the last pixel row inside the
            // rectangle. For example, Y = 10 and Height = 20 put it on row 29.
            ControlRenderer.PaintLineForeGround(graphics, Color.LightGray, ControlStyle.CTL_STYLE_FLAT, 1, CtrlLineType.CTR_LINE_TYPE_SINGLE, new Point(rect.X, rect.Y + rect.Height - 1), new Point(rect.X + rect.Width, rect.Y + rect.Height - 1), lineWidth);
        }
    }
}
