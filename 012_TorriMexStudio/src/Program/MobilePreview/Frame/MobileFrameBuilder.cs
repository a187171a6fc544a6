/*
 * Renders the frame images to a bitmap by laying them out in a temporary MobileFrame control and
 * drawing it. The orientation strategy then rotates the result.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TorriMex.Studio.Program.MobilePreview.Frame
{
    class MobileFrameBuilder
    {
        internal FrameImageDefinitions FrameImageDefinitions { get; set; }

        internal Bitmap BuildMobileFrame(MobileFrameOrientationStrategy orientationStrategy, Size frameSize)
        {
            Bitmap result;
            using (var mobileFrame = new MobileFrame())
            {
                mobileFrame.SetImageDefinitions(FrameImageDefinitions);
                // The orientation strategy decides the drawing size, which for landscape is the
                // frame size with its axes swapped.
                mobileFrame.Size = orientationStrategy.getBitmapSize(frameSize);

                // The caller owns the returned bitmap; the control is disposed when the using
                // block ends.
                result = new Bitmap(mobileFrame.Width, mobileFrame.Height);
                mobileFrame.DrawToBitmap(result, new Rectangle(Point.Empty, mobileFrame.Size));
                orientationStrategy.LayoutBitmapAccrodingToOrientation(result);
            }
            return result;
        }
    }
}
