/*
 * Base preview renderer for a check box, drawn either as an image from the mobile image list or as
 * a switch: a rounded outline with a filled ellipse over its left part, with the label to its
 * right. PaintBackground decides which form applies and stores it in isImageCheckBox, which
 * PaintForeground then reads to choose the text area. The background must therefore be painted
 * before the foreground in each paint pass. Multiline labels go through the renderer's
 * measure-and-clip path, single-line labels through the base class. Subclasses can move the switch
 * and the text through the virtual offset, width, left-edge and check-mark hooks.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using com.torrimex.controls;
using com.torrimex.util;
using Controls.com.torrimex.support;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls;
using TorriMex.Studio.Program.MobilePreview.Controls.PropertyStrategies;
using TorriMex.Studio.Program.MobilePreview.Utils;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PreviewCheckBox
{
    internal abstract class PreviewCheckBox : PreviewLogicalControl
    {
        /// <summary>
        /// Static brush shared by all check box previews, used to fill the switch's inner ellipse.
        /// </summary>
        private static Brush ellipseBrush = new SolidBrush(SystemColors.ControlLight);

        /// <summary>
        /// Largest switch size; a control smaller than this shrinks the switch to fit (see
        /// GetSwicthRectangle).
        /// </summary>
        protected const int SWITCH_WIDTH = 30;
        private const int SWITCH_HEIGHT = 20;

        /// <summary>
        /// Rewritten on each PaintBackground call and read afterwards by PaintForeground and
        /// subclasses to place the text; false until the first background paint.
        /// </summary>
        protected bool isImageCheckBox = false;

        /// <summary>
        /// With the default 33 and a 30-pixel switch at the control's left edge, the label starts 3
        /// pixels past the switch's right edge.
        /// </summary>
        protected virtual int XAxisTextOffset { get { return 33; } }

        protected override string ControlText
        {
            get { return propList.Label; }
        }

        protected override ControlStyle Style
        {
            get { return ControlStyle.STYLE3D | ControlStyle.STYLE3D_VAL3D; }
        }

        public PreviewCheckBox(ControlData controlData)
            : base(controlData)
        {
            // Only Multiline comes from the property list; word wrap is forced on and
            // right-to-left off.
            Multiline = propList.Multiline;
            WordWrap = true;
            RightToLeft = false;
        }

        internal override void PaintBackground(Graphics graphics, Rectangle controlRectangle, Color bgColor, Color fgColor, bool keepColor)
        {
            // The base background is painted first so the image or switch is drawn over it.
            base.PaintBackground(graphics, controlRectangle, bgColor, fgColor, keepColor);

            Image displayImage;
            // The image is looked up on every paint, and the outcome is recorded for
            // PaintForeground.
            isImageCheckBox = IsImageCheckBox(out displayImage);
            if (isImageCheckBox)
            {
                ControlRenderer.DrawImage(graphics, controlRectangle, displayImage, 0, 0);
                // An image check box draws no switch at all.
                return;
            }

            PaintCheckMark(graphics);
        }

        internal override void PaintForeground(Graphics graphics, Rectangle controlRectangle, Color fgColor)
        {
            Rectangle textRectangle = Rectangle.Empty;

            // An image check box gives the whole control to the text because no switch takes
            // space; otherwise the text is shifted right by XAxisTextOffset.
            if (isImageCheckBox)
            {
                textRectangle = controlRectangle;
            }
            else
            {
                textRectangle = CalculateTextRectangle(controlRectangle);
            }

            PrintText(graphics, textRectangle, fgColor, ControlText);
        }

        internal override void PrintText(Graphics graphics, Rectangle controlRectangle, Color fgColor, string text)
        {
            int textX = 0, textY = 0;

            // Multiline text is laid out against the client rectangle to find its start point,
            // then drawn clipped to the full control rectangle.
            if (Multiline)
            {
                Rectangle rClientRect = GetClientRectangle(controlRectangle);
                FontDescription fd = new FontDescription(Font);
                ControlRenderer.GetTextInformation(graphics, ref rClientRect, ref fgColor, fd, text, Multiline, Alignment, true, WordWrap, true, false, RightToLeft, true, out textX, out textY);
                ControlRenderer.ClipSupportingDrawText(graphics, fgColor, controlRectangle, textX, FontOrientation, fd, text, Alignment, textY, RightToLeft);
            }
            else
            {
                base.PrintText(graphics, controlRectangle, fgColor, text);
            }
        }

        /// <summary>
        /// Hook for subclasses to draw a different check mark; the default draws the switch.
        /// </summary>
        protected virtual void PaintCheckMark(Graphics graphics)
        {
            PaintSwitchBox(graphics);
        }

        /// <summary>
        /// Returns the top Y for a mark of the given height from the vertical alignment, with a
        /// 2-pixel inset at top and bottom. Example: rectangle Y=10, Height=40 and mark height 20
        /// give TOP 12, CENTER 10+20-10=20 and BOTTOM 10+40-20-2=28. Any other alignment value
        /// yields 0.
        /// </summary>
        protected int CalculateYAxisForCheckMarkRectangle(Rectangle controlRectangle, int checkMarkHeight)
        {
            int yAxis = 0;
            switch (propList.VerticalAlignment)
            {
                case AlignmentTypeVert.TOP:
                    yAxis = controlRectangle.Y + 2;
                    break;
                case AlignmentTypeVert.CENTER:
                    yAxis = controlRectangle.Y + (controlRectangle.Height / 2) - (checkMarkHeight / 2);
                    break;
                case AlignmentTypeVert.BOTTOM:
                    yAxis = controlRectangle.Y + controlRectangle.Height - checkMarkHeight - 2;
                    break;
            }

            return yAxis;
        }

        /// <summary>
        /// The text area spans the full control height and starts XAxisTextOffset pixels in. With
        /// the defaults, a control at X=5 and width 120 gives a text area at X=38 with width 87.
        /// </summary>
        protected Rectangle CalculateTextRectangle(Rectangle controlRectangle)
        {
            Rectangle textRectangle = Rectangle.Empty;
            textRectangle.X = controlRectangle.X + XAxisTextOffset;

            textRectangle.Width = GetTextRectangleWidth(controlRectangle);

            textRectangle.Y = controlRectangle.Y;
            textRectangle.Height = controlRectangle.Height;

            return textRectangle;
        }

        protected virtual int GetTextRectangleWidth(Rectangle controlRectangle)
        {
            return controlRectangle.Width - XAxisTextOffset;
        }

        /// <summary>
        /// True only when a mobile image list file name is set and an image was obtained for the
        /// current rectangle; otherwise displayImage is null.
        /// </summary>
        private bool IsImageCheckBox(out Image displayImage)
        {
            bool isImageCheckBox = false;
            displayImage = null;

            if (!string.IsNullOrEmpty(propList.MobileImageListFileName))
            {
                displayImage = PreviewImageUtils.GetDisplayImage(propList.MobileImageListFileName, getRectangle(), false);
                if (displayImage != null)
                {
                    isImageCheckBox = true;
                }
            }

            return isImageCheckBox;
        }

        protected void PaintSwitchBox(Graphics graphics)
        {
            const ulong cornerRadius = 80;
            Rectangle controlRectangle = getRectangle();
            Rectangle switchRectangle = GetSwicthRectangle(controlRectangle);
            // Smoothing is raised only for the ellipse fill and restored before the outline is
            // drawn, so the rounded rectangle and any later drawing use the caller's mode.
            SmoothingMode oldGraphicsSmoothingMode = graphics.SmoothingMode;
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            Rectangle innerRectangle = GetInnerRectangle(switchRectangle);
            graphics.FillEllipse(ellipseBrush, innerRectangle);
            graphics.SmoothingMode = oldGraphicsSmoothingMode;
            ControlRenderer.DrawRoundedRectangle(graphics, switchRectangle, SystemColors.ActiveBorder, 1, cornerRadius);
        }

        /// <summary>
        /// Width is capped at SWITCH_WIDTH. A control shorter than SWITCH_HEIGHT gets a switch of
        /// its full height at its own top; otherwise the switch is 20 high and placed by the
        /// vertical alignment. Example: a 25x15 control yields a 25x15 switch at the control's Y.
        /// </summary>
        private Rectangle GetSwicthRectangle(Rectangle controlRectangle)
        {
            Rectangle switchRectangle = Rectangle.Empty;
            switchRectangle.X = GetSwitchRectangleLeft(controlRectangle);
            if (controlRectangle.Width < SWITCH_WIDTH)
            {
                switchRectangle.Width = controlRectangle.Width;
            }
            else
            {
                switchRectangle.Width = SWITCH_WIDTH;
            }

            if (controlRectangle.Height < SWITCH_HEIGHT)
            {
                switchRectangle.Y = controlRectangle.Y;
                switchRectangle.Height = controlRectangle.Height;
            }
            else
            {
                switchRectangle.Y = CalculateYAxisForCheckMarkRectangle(controlRectangle, SWITCH_HEIGHT);
                switchRectangle.Height = SWITCH_HEIGHT;
            }

            return switchRectangle;
        }

        /// <summary>
        /// Hook that lets subclasses move the switch horizontally; by default it sits at the
        /// control's left edge.
        /// </summary>
        protected virtual int GetSwitchRectangleLeft(Rectangle controlRectangle)
        {
            return controlRectangle.X;
        }

        /// <summary>
        /// The ellipse covers the left 60% of the switch at full height, truncated to an integer: a
        /// 30-pixel switch gives 18 pixels, a 25-pixel one 15.
        /// </summary>
        private Rectangle GetInnerRectangle(Rectangle switchRectangle)
        {
            return new Rectangle { X = switchRectangle.X, Y = switchRectangle.Y, Width = (int)(switchRectangle.Width * 0.6), Height = switchRectangle.Height };
        }
    }
}
