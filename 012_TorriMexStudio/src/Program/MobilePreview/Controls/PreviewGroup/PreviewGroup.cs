using com.torrimex.controls;
using com.torrimex.util;
using TorriMex.Studio.Program.MobilePreview.Controls.RealControls;
using TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls;
using TorriMex.Studio.Property;
using TorriMex.Studio.Program.Forms;
using com.torrimex.support;
using System.Drawing;
using TorriMex.Studio.Program.MobilePreview.Utils;
namespace TorriMex.Studio.Program.MobilePreview.Controls.PreviewGroup
{
    /// <summary>
    /// Represents a mobile preview group. A group is a control that contains other controls.
    /// </summary>
    public class PreviewGroup : PreviewContainerControl
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PreviewGroup" /> class.
        /// </summary>
        /// <param name="controlData">The control data.</param>
        public PreviewGroup(ControlData controlData) : base(controlData, new PreviewLogicalGroupControl(controlData))
        {
        }

        #endregion
    }

    /// <summary>
    /// Represents a preview group with logical containers.
    /// </summary>
    public class PreviewLogicalGroupControl : PreviewLogicalContainerControl
    {
        #region Properties
        protected override ControlStyle Style
        {
            get
            {
                return ControlStyle.MOBILE_GROUP;
            }
        }
        #endregion Properties

        /// <summary>
        /// Initializes a new instance of the <see cref="PreviewLogicalGroupControl"/> class.
        /// </summary>
        /// <param name="controlData">The control data.</param>
        public PreviewLogicalGroupControl(ControlData controlData) : base(controlData)
        {
            // The gradient style is read once, when the control is constructed.
            GradientStyle = propList.GradientStyle;
        }

        /// <summary>
        /// Paints the preview group on the graphics context.
        /// </summary>
        /// <param name="graphics">The graphics context.</param>
        /// <param name="backgroundColor">The background color to be used for painting.</param>
        /// <param name="foregroundColor">The foreground color to be used for painting.</param>
        /// <param name="keepColor">Flag indicating whether to keep the colors when the control is not active.</param>
        public override void DoPaint(Graphics graphics, System.Drawing.Color backgroundColor, System.Drawing.Color foregroundColor, bool keepColor)
        {
            var rectangle = new System.Drawing.Rectangle(FormBasedLocation.X, FormBasedLocation.Y, Width, Height);
            // The order matters: the background first, then the group's text, then the base
            // painting of the children on top.
            PaintBackground(graphics, rectangle, backgroundColor, foregroundColor, keepColor);
            PaintForeground(graphics, rectangle, foregroundColor);
            base.DoPaint(graphics, backgroundColor, foregroundColor, keepColor);
        }

        internal override void PaintForeground(Graphics graphics, System.Drawing.Rectangle controlRectangle, System.Drawing.Color fgColor)
        {
            if (!string.IsNullOrEmpty(text))
            {
                var textRectangle = controlRectangle;
                // The caption is inset by the border on every side. For example, a border of 2 on
                // a 100x50 area leaves 96x46 anchored at (2,2).
                var borderWidthToUse = (int)BorderWidth;
                textRectangle.X += borderWidthToUse;
                textRectangle.Y += borderWidthToUse;
                textRectangle.Width -= borderWidthToUse * 2;
                textRectangle.Height -= borderWidthToUse * 2;
                global::Controls.com.torrimex.support.FontDescription fontDesc = new global::Controls.com.torrimex.support.FontDescription(this.Font);
                global::com.torrimex.controls.ControlRenderer.PrintText(graphics, textRectangle, fgColor, fontDesc, text, true, System.Drawing.ContentAlignment.TopLeft, true, true, true, false, false, false, 0, true, false);
            }
        }

        /// <summary>
        /// Sets the control clipping region.
        /// </summary>
        /// <param name="graphics">The graphics context.</param>
        protected override void SetControlClipping(Graphics graphics)
        {
            var cornerRadiusValue = (int)BorderWidth;
            // The clip is inset by the border on every side, and its corners are rounded by
            // CornerRadius, so children cannot paint over the border.
            var rectangleF = new RectangleF(FormBasedLocation.X + cornerRadiusValue, FormBasedLocation.Y + cornerRadiusValue, Width - cornerRadiusValue * 2, Height - cornerRadiusValue * 2);


            GraphicsOperationsUtils.SetRoundedRectangleClip(graphics, rectangleF, CornerRadius);
        }
    }
}
