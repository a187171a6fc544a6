/*
 * Supplies the Android phone skin: ten frame images, four status-bar images, and a navigation-bar
 * builder whose shape depends on orientation. Each property getter builds a new definitions object
 * on every read. The portrait branch returns a horizontal bar docked under the form area. The
 * landscape branch returns a vertical bar docked to the form area's right. MobilePhoneImageBuilder
 * later sizes and places whichever builder is returned.
 */
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Program.MobilePreview.Frame
{
    internal class AndroidOsTypeStrategy : OsTypeStrategy
    {
        internal override FrameImageDefinitions FrameImageDefinitions
        {
            get
            {
                var imageDefinitions = new FrameImageDefinitions();
                imageDefinitions.TopLeftCornerImage = Properties.Resources.android1;
                imageDefinitions.TopMiddleBorderImage = Resources.android2;
                imageDefinitions.TopRightCornerImage = Properties.Resources.android3;
                imageDefinitions.TopBorderImage = Properties.Resources.android4;
                imageDefinitions.LeftBorderImage = Properties.Resources.android5;
                imageDefinitions.RightBorderImage = Properties.Resources.android6;
                imageDefinitions.BottomLeftCornerImage = Properties.Resources.Android_7;
                imageDefinitions.BottomMiddleBorderImage = Properties.Resources.Android_8;
                imageDefinitions.BottomRightCornerImage = Properties.Resources.Android_9;
                imageDefinitions.BottomBorderImage = Resources.android10;
                return imageDefinitions;
            }
        }

        /// <summary>
        /// Read once by CreateFrameConfigurator to feed the status bar's HorizontalBarBuilder; the
        /// four slots are left corner, middle, right corner and border.
        /// </summary>
        internal override HorizontalBarImageDefinitions StatusBarImageDefinitions
        {
            get
            {
                var
                imageDefinitions = new HorizontalBarImageDefinitions();
                imageDefinitions.LeftCornerImage = Resources.Android_11trans;
                imageDefinitions.MiddleBorderImage = Resources.Android_12trans;
                imageDefinitions.RightCornerImage = Resources.Android_13trans;
                imageDefinitions.BorderImage = Resources.Android_14trans;
                return imageDefinitions;
            }
        }

        /// <summary>
        /// Orientation picks both the bar shape and its docking: only Portrait gets the horizontal
        /// bar, and every other value, Landscape included, gets the vertical one.
        /// </summary>
        internal override IElementBuilder GetNavigationBarBuilder(MobilePreviewOrientation orientation)
        {
            if (orientation == MobilePreviewOrientation.Portrait)
            {
                // LeftCornerImage and BorderImage share one resource here.
                var elementImageDefinitions = new HorizontalBarImageDefinitions
                {
                    LeftCornerImage = Resources.Android15phone,
                    MiddleBorderImage = Resources.Android_16,
                    RightCornerImage = Resources.Android17,
                    BorderImage = Resources.Android15phone
                };

                // Places the bar directly below the form area that MobilePhoneImageBuilder
                // computes.
                var dockingStragegy = new DockToBotomStrategy();

                return new HorizontalBarBuilder { ElementImageDefinitions = elementImageDefinitions, DockingStrategy = dockingStragegy };
            }
            else
            {
                // Top corner, bottom corner and border all use the same image; only the middle
                // differs.
                var veritcalImageDefinitions = new VerticalElementImageDefinitions
                {
                    BottomCornerImage = Resources.Android_19,
                    MiddleBorderImage = Resources.Android_18,
                    TopCornerImage = Resources.Android_19,
                    BorderImage = Resources.Android_19
                };

                // Docking right also shortens the status bar by the bar's width and lengthens the
                // bar by the status bar's height, so the bar runs up beside the status bar instead
                // of overlapping it.
                var dockingStragegy = new DockToRightStrategy();

                return new VerticalBarBuilder { ElementImageDefinitions = veritcalImageDefinitions, DockingStrategy = dockingStragegy };
            }
        }
    }
}
