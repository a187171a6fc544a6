/*
 * Adapts the preview check box to Android by branching every override on
 * propList.CheckboxMainStyle. In SWITCH style it keeps the base check-mark painting, starts the
 * text 3 pixels in and places the switch after the text. In any other style it starts the text 16
 * pixels in, uses the base layout and draws its own empty bordered square sized like the Windows
 * check box glyph.
 */
using System.Drawing;
using System.Windows.Forms.VisualStyles;
using System.Windows.Forms;
using com.torrimex.controls;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.MobilePreview.Controls.RealControls;
using TorriMex.Studio.Property;
using com.torrimex.util;
using BorderType = com.torrimex.util.BorderType;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PreviewCheckBox
{
    /// <summary>
    /// Represents a mobile preview check box for Android.
    /// </summary>
    internal class PreviewAndroidCheckBox : PreviewCheckBox
    {
        /// <summary>
        /// The 16-pixel offset in the non-switch style leaves room for the box that PaintCheckBox
        /// draws at the control's left edge.
        /// </summary>
        protected override int XAxisTextOffset
        {
            get
            {
                if (propList.CheckboxMainStyle == CheckboxMainStyle.SWITCH)
                {
                    return 3;
                }
                else
                {
                    return 16;
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PreviewAndroidCheckBox" /> class.
        /// </summary>
        /// <param name="controlData">The control data.</param>
        public PreviewAndroidCheckBox(ControlData controlData) : base(controlData)
        {
        }

        /// <summary>
        /// Paints the check mark with a specific appearance.
        /// </summary>
        /// <param name="graphics">The graphics object.</param>
        protected override void PaintCheckMark(System.Drawing.Graphics graphics)
        {
            if (propList.CheckboxMainStyle == CheckboxMainStyle.SWITCH)
            {
                base.PaintCheckMark(graphics);
            }
            else
            {
                PaintCheckBox(graphics);
            }
        }

        /// <summary>
        /// In SWITCH style the switch begins where the text rectangle ends. For example, a control
        /// at X=10 with a text width of 80 puts the switch at 90.
        /// </summary>
        protected override int GetSwitchRectangleLeft(Rectangle controlRectangle)
        {
            if (propList.CheckboxMainStyle == CheckboxMainStyle.SWITCH)
            {
                var textRectangle = CalculateTextRectangle(controlRectangle);
                // The Max clamps a negative text width to zero, so the switch never starts left of
                // the control.
                var diff = System.Math.Max(0, textRectangle.Width);
                return controlRectangle.X + diff;
            }
            else
            {
                return base.GetSwitchRectangleLeft(controlRectangle);
            }
        }

        protected override int GetTextRectangleWidth(Rectangle controlRectangle)
        {
            if (propList.CheckboxMainStyle == CheckboxMainStyle.SWITCH)
            {
                // For example, a 200-pixel-wide control gives 200 - 3 - SWITCH_WIDTH, leaving the
                // switch its fixed width at the right.
                return controlRectangle.Width - XAxisTextOffset - SWITCH_WIDTH;
            }
            else
            {
                return base.GetTextRectangleWidth(controlRectangle);
            }
        }

        /// <summary>
        /// Paints the check box.
        /// </summary>
        /// <param name="graphics"></param>
        private void PaintCheckBox(System.Drawing.Graphics graphics)
        {
            var controlRectangle = getRectangle();

            // The glyph size comes from the WinForms CheckBoxRenderer in its unchecked state, so
            // the box follows the desktop visual style's size.
            var width = CheckBoxRenderer.GetGlyphSize(graphics, CheckBoxState.UncheckedNormal).Width;
            var height = CheckBoxRenderer.GetGlyphSize(graphics, CheckBoxState.UncheckedNormal).Height;

            // The vertical position is derived from the glyph height by the base helper, so the
            // box sits where the base layout expects the check mark.
            var yAxisForCheckMarkRectangle = CalculateYAxisForCheckMarkRectangle(controlRectangle, height);

            var rectangle = new System.Drawing.Rectangle(controlRectangle.X, yAxisForCheckMarkRectangle, width, height);

            // Only a thin square border on the window colour is painted here.
            BorderRenderer.PaintBorder(graphics, rectangle, SystemColors.Window, ControlStyle.SQUARE, false, BorderType.THIN);
        }
    }
}
