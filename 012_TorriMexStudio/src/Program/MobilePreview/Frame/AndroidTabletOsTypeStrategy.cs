/*
 * Supplies the Android tablet skin by replacing the frame images and navigation bar with tablet
 * versions. The phone status-bar images are inherited from AndroidOsTypeStrategy. Unlike the
 * phone, the tablet navigation bar does not depend on orientation: it is always a horizontal bar
 * docked below the form area.
 */
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Program.MobilePreview.Frame
{
    internal class AndroidTabletOsTypeStrategy : AndroidOsTypeStrategy
    {
        /// <summary>
        /// Same ten-slot layout as the phone frame, filled with tablet resources; a fresh object is
        /// built on each read.
        /// </summary>
        internal override FrameImageDefinitions FrameImageDefinitions
        {
            get
            {
                var imageDefinitions = new FrameImageDefinitions();
                imageDefinitions.TopLeftCornerImage = Resources.AndroidTablet_1;
                imageDefinitions.TopMiddleBorderImage = Resources.AndroidTablet_2;
                imageDefinitions.TopRightCornerImage = Resources.AndroidTablet_3;
                imageDefinitions.TopBorderImage = Resources.AndroidTablet_4;
                imageDefinitions.LeftBorderImage = Resources.AndroidTablet_5;
                imageDefinitions.RightBorderImage = Resources.AndroidTablet_6;
                imageDefinitions.BottomLeftCornerImage = Resources.AndroidTablet_7;
                imageDefinitions.BottomMiddleBorderImage = Resources.AndroidTablet_8;
                imageDefinitions.BottomRightCornerImage = Resources.AndroidTablet_9;
                imageDefinitions.BottomBorderImage = Resources.AndroidTablet_10;
                return imageDefinitions;
            }
        }

        /// <summary>
        /// The orientation argument does not affect the result here, so a landscape tablet also
        /// gets a bottom bar rather than the phone's right-hand vertical bar.
        /// </summary>
        internal override IElementBuilder GetNavigationBarBuilder(MobilePreviewOrientation orientation)
        {
            var elementImageDefinitions = new HorizontalBarImageDefinitions();
            elementImageDefinitions.LeftCornerImage = Resources.AndroidTablet_15;
            elementImageDefinitions.MiddleBorderImage = Resources.AndroidTablet_16;
            // Middle, right corner and border slots share one image.
            elementImageDefinitions.RightCornerImage = Resources.AndroidTablet_16;
            elementImageDefinitions.BorderImage = Resources.AndroidTablet_16;

            var dockingStragegy = new DockToBotomStrategy();

            return new HorizontalBarBuilder { ElementImageDefinitions = elementImageDefinitions, DockingStrategy = dockingStragegy };
        }
    }
}
