/*
 * Landscape layout draws the frame as if it were portrait and then rotates it. Sizes are computed
 * in screen axes, the bitmap is drawn with width and height swapped, and the result is turned 270
 * degrees.
 */
using System.Drawing;

namespace TorriMex.Studio.Program.MobilePreview.Frame
{
    class LandscapeOrientationStrategy : MobileFrameOrientationStrategy
    {
        internal override Size getFrameSize(Size deviceSize, FrameImageDefinitions imageDefinitions)
        {
            // Top and bottom pieces end up at the sides, so their heights widen the frame; for
            // example, a device 800x480 with top 60, bottom 70 and side 20 gives 930x520.
            return new Size(deviceSize.Width + imageDefinitions.TopMiddleBorderImage.Height + imageDefinitions.BottomMiddleBorderImage.Height,
                      deviceSize.Height + imageDefinitions.LeftBorderImage.Width * 2);
        }

        internal override Point getMagicStatusBarLocation(FrameImageDefinitions imageDefinitions)
        {
            return new Point(imageDefinitions.TopMiddleBorderImage.Height, imageDefinitions.LeftBorderImage.Width);
        }

        /// <summary>
        /// Swapped so that the portrait-drawn frame has this size after rotation.
        /// </summary>
        internal override Size getBitmapSize(Size frameSize)
        {
            return new Size(frameSize.Height, frameSize.Width);
        }

        internal override void LayoutBitmapAccrodingToOrientation(Bitmap bitmap)
        {
            bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
        }
    }
}
