/*
 * Draws a combo box in the mobile preview. The base background is painted first, then a small
 * filled triangle is drawn in a 20-pixel strip at the right edge. The text is the designer combo
 * box's selected item, translated to the current language, and it is printed left-aligned with a
 * 4-pixel left padding.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Environment;
using TorriMex.Studio.FormDesignerControls;

namespace TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls
{
    class PreviewComboBox : PreviewLogicalControl
    {
        private const int DROPDOWN_RECT_WIDTH = 20;
        private const int DROPDOWN_TRIANGLE_HEIGHT = 4;
        /// <summary>
        /// The pen and brush are static, so all combo previews share one pair for the drop-down
        /// triangle.
        /// </summary>
        private static Pen pen = new Pen(SystemColors.ControlDarkDark);
        private static Brush brush = new SolidBrush(Color.Black);             

        public PreviewComboBox(ControlData controlData)
            : base(controlData)
        {
            // Forces left-to-right layout whatever the control data says, so the text stays on the
            // left while the drop-down strip is always drawn on the right.
            this.RightToLeft = false;
        }

        public override void SetAlignment(bool platformSupportsVerticalAlignment)
        {
            this.Alignment = ContentAlignment.MiddleLeft;
        }

        internal override void PaintBackground(Graphics graphics, Rectangle rect, Color bgColor, Color fgColor, bool keepColor)
        {
            base.PaintBackground(graphics, rect, bgColor, fgColor, keepColor);

            // DropDown Button
            DrawDropDownRectangle(graphics, rect);
        }

        internal override void PrintText(Graphics graphics, Rectangle rect, Color fgColor, string text)
        {
            // The text area is narrowed only for a system background colour: a 100-pixel rect
            // becomes 76 pixels wide, and the shift below then places it 4 pixels in from the left
            // edge.
            if (BackGroundColor.IsSystemColor) rect.Width -= (DROPDOWN_RECT_WIDTH + 4);
            rect.X += 4; // 4 Pixels padding from left
            base.PrintText(graphics, rect, fgColor, text);
        }

        public override void SetPreviewControlProperties(Control designerControl)
        {
            // The casts require the designer control to be a DesignerFlexiHeightComboBox whose
            // inner combo box holds strings; any other type throws InvalidCastException.
            String itemString = (String)((ComboBox)(((DesignerFlexiHeightComboBox)designerControl).MgComboBox)).SelectedItem;
            this.text = StudioEnvironment.TranslateStringWithLanguage(itemString);
        }

        private void DrawDropDownRectangle(Graphics graphics, Rectangle controlRectangle)
        {
            // creating rectangle
            Rectangle dropDownRect;
                dropDownRect = new Rectangle();
                dropDownRect.Height = controlRectangle.Height;
                dropDownRect.Width = DROPDOWN_RECT_WIDTH;
                dropDownRect.X = (controlRectangle.X + controlRectangle.Width) - DROPDOWN_RECT_WIDTH;
                dropDownRect.Y = controlRectangle.Y;
            // creating triangle // 
                Point[] trianglePoints = new Point[3];
                // Worked example: a strip at X=80, Y=0 and height 20 gives the points (86,8),
                // (94,8) and (90,12), which form an 8-pixel-wide, 4-pixel-tall downward arrow.
                Point firstPoint = new Point((dropDownRect.X) + 6, (dropDownRect.Y + (controlRectangle.Height) / 2) - 2);
                Point secondPoint = new Point(firstPoint.X + 8, firstPoint.Y);
                Point thirdPoint = new Point((dropDownRect.X + 10), firstPoint.Y + 4);
                trianglePoints[0] = firstPoint;
                trianglePoints[1] = secondPoint;
                trianglePoints[2] = thirdPoint;
            // painting
                graphics.DrawPolygon(pen, trianglePoints);
                graphics.FillPolygon(brush, trianglePoints);
        }
    }
}
