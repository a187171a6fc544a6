/*
 * Orientation hooks: frame size and status bar position must be supplied, while bitmap size and
 * post-draw layout default to no change, which is what portrait uses.
 */
using System.Drawing;
namespace TorriMex.Studio.Program.MobilePreview.Frame
{
    abstract class MobileFrameOrientationStrategy
    {
        internal abstract Size getFrameSize(Size deviceSize, FrameImageDefinitions imageDefinitions);

        internal abstract Point getMagicStatusBarLocation(FrameImageDefinitions imageDefinitions);

        internal virtual Size getBitmapSize(Size frameSize)
        {
            return frameSize;
        }

        internal virtual void LayoutBitmapAccrodingToOrientation(Bitmap bitmap)
        {

        }
    }
}
