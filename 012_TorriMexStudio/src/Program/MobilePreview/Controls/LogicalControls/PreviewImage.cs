/*
 * Paints an image control in the preview. DoPaint first checks that the control's rectangle is
 * valid. It then paints the background only for non-native controls, draws the image, and paints
 * the foreground on top. The image is loaded from the property list's file name, fitted to the
 * rectangle by its image style, and positioned by PreviewImageUtils. It is drawn with the graphics
 * clip narrowed to the control, and the caller's clip is restored afterwards.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

using com.torrimex.controls;
using com.torrimex.support;
using com.torrimex.util;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.MobilePreview.Controls.PropertyStrategies;
using TorriMex.Studio.Program.MobilePreview.Utils;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls
{
    /// <exclude />
    internal class PreviewImage : PreviewLogicalControl
    {
        #region Constructor

        /// <exclude />
        public PreviewImage(ControlData controlData)
            : base(controlData)
        {
        }

        #endregion

        #region Operations

        /// <exclude />
        public override void DoPaint(Graphics graphics, Color backgroundColor, Color foregroundColor, bool keepColor)
        {
            Rectangle drawingRectangle = this.getRectangle();
            if (this.IsValidRectangle(drawingRectangle))
            {
                // Native controls skip the background, so only the image and the foreground are
                // drawn.
                if (this.backgroundColorStrategy.IsNativeControl == false)
                    this.PaintBackground(graphics, drawingRectangle, backgroundColor, foregroundColor, keepColor);
                this.DrawImage(graphics);
                this.PaintForeground(graphics, drawingRectangle, foregroundColor);
            }
        }

        #endregion

        #region Private methods

        [SuppressMessage("Microsoft.Maintainability",
            "CA1506:AvoidExcessiveClassCoupling", MessageId="TorriMex.Studio.Program.MobilePreview.Utils.PreviewImageUtils")]
        private void DrawImage(Graphics graphics)
        {
            // The rectangle is recomputed here rather than passed in; it is the same rectangle
            // that DoPaint already validated.
            Rectangle drawingRectangle = this.getRectangle();

            // With no file name, nothing is drawn in the image area, not even a placeholder.
            if (!string.IsNullOrEmpty(this.propList.ImageFilename))
            {
                Image image = ImageUtils.GetImageByStyle(ImageLoader.LoadImage(this.propList.ImageFilename, false), this.propList.ImageStyle, drawingRectangle.Size, false, new SizeF(), 1);
                if (image != null)
                {
                    // Clip to control's rectangle
                    Region previousClip = graphics.Clip;
                    Region controlClip = new Region(drawingRectangle);
                    // Intersecting keeps any clip a parent container already set, so the image is
                    // bounded by both the parent and this control.
                    graphics.SetClip(controlClip, CombineMode.Intersect);
                    // Calculate image rectangle and location
                    Rectangle imageRectangle;
                    Point imageLocation;
                    PreviewImageUtils.GetImageDrawingInformation(this.propList.ImageStyle, drawingRectangle, image.Size, 
                                                                 out imageRectangle, out imageLocation);
                    // Paint image
                    ControlRenderer.DrawImage(graphics, imageRectangle, image, imageLocation.X, imageLocation.Y);
                    // The saved clip must be restored because the following siblings paint on the
                    // same Graphics; otherwise they would be clipped to this image's rectangle.
                    graphics.Clip = previousClip;
                }
            }
        }

        #endregion
    }
}
