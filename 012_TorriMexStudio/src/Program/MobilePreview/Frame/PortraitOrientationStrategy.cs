/*
 * Portrait layout adds both side borders to the width and the top and bottom pieces to the height,
 * and keeps the base's unrotated bitmap.
 */
using System.Drawing;

namespace TorriMex.Studio.Program.MobilePreview.Frame
{
    class PortraitOrientationStrategy : MobileFrameOrientationStrategy
    {
        internal override Size getFrameSize(Size deviceSize, FrameImageDefinitions imageDefinitions)
        {
            return new Size(deviceSize.Width + imageDefinitions.LeftBorderImage.Width * 2,
                      deviceSize.Height + imageDefinitions.TopMiddleBorderImage.Height + imageDefinitions.BottomMiddleBorderImage.Height);
        }

        /// <summary>
        /// The status bar sits just inside the left border and just below the top piece.
        /// </summary>
        internal override Point getMagicStatusBarLocation(FrameImageDefinitions imageDefinitions)
        {
            return new Point(imageDefinitions.LeftBorderImage.Width, imageDefinitions.TopMiddleBorderImage.Height);
        }
    }
}
