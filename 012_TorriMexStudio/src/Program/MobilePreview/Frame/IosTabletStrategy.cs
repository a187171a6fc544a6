/*
 * Supplies the iPad skin by swapping in tablet frame images. The status-bar images and the null
 * navigation bar are inherited from IosOsTypeStrategy.
 */
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Program.MobilePreview.Frame
{
    class IosTabletStrategy : IosOsTypeStrategy
    {
        /// <summary>
        /// Frame size and status bar position are computed from these images' dimensions, so
        /// replacing a resource with one of a different size moves the whole layout.
        /// </summary>
        internal override FrameImageDefinitions FrameImageDefinitions
        {
            get
            {
                var imageDefinitions = new FrameImageDefinitions();
                imageDefinitions.TopLeftCornerImage = Resources.iOStablet_1;
                imageDefinitions.TopMiddleBorderImage = Resources.iOStablet_2;
                imageDefinitions.TopRightCornerImage = Resources.iOStablet_3;
                imageDefinitions.TopBorderImage = Resources.iOStablet_4;
                imageDefinitions.LeftBorderImage = Resources.iOStablet_5;
                imageDefinitions.RightBorderImage = Resources.iOStablet_6;
                imageDefinitions.BottomLeftCornerImage = Resources.iOStablet_7;
                imageDefinitions.BottomMiddleBorderImage = Resources.iOStablet_8;
                imageDefinitions.BottomRightCornerImage = Resources.iOStablet_9;
                imageDefinitions.BottomBorderImage = Resources.iOStablet_10;
                return imageDefinitions;
            }
        }
    }
}
