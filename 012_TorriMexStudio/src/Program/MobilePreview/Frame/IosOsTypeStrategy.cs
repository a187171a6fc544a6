/*
 * Supplies the iPhone skin: ten frame images and four status-bar images, each getter building a
 * new definitions object on every read. GetNavigationBarBuilder is not overridden, so the base
 * returns null. MobilePhoneImageBuilder then skips both the navigation bar and its size deduction
 * for these devices.
 */
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Program.MobilePreview.Frame
{
    internal class IosOsTypeStrategy : OsTypeStrategy
    {
        /// <summary>
        /// Slot order matches FrameImageDefinitions; the top middle and left border images also set
        /// the frame thickness used by the orientation strategies.
        /// </summary>
        internal override FrameImageDefinitions FrameImageDefinitions
        {
            get
            {
                var imageDefinitions = new FrameImageDefinitions();
                imageDefinitions.TopLeftCornerImage = Resources.iOS_1;
                imageDefinitions.TopMiddleBorderImage = Properties.Resources.iOS_2;
                imageDefinitions.TopRightCornerImage = Resources.iOS_3;
                imageDefinitions.TopBorderImage = Resources.iOS_4;
                imageDefinitions.LeftBorderImage = Resources.iOS_5;
                imageDefinitions.RightBorderImage = Resources.iOS_6;
                imageDefinitions.BottomLeftCornerImage = Resources.iOS_7;
                imageDefinitions.BottomMiddleBorderImage = Resources.iOS_8;
                imageDefinitions.BottomRightCornerImage = Resources.iOS_9;
                imageDefinitions.BottomBorderImage = Resources.iOS_10;
                return imageDefinitions;
            }
        }

        /// <summary>
        /// Read once when the status bar builder is created; slots are left corner, middle, right
        /// corner and border.
        /// </summary>
        internal override HorizontalBarImageDefinitions StatusBarImageDefinitions
        {
            get
            {
                var
                imageDefinitions = new HorizontalBarImageDefinitions();
                imageDefinitions.LeftCornerImage = Resources.ios_11trans;
                imageDefinitions.MiddleBorderImage = Resources.iOS_12trans;
                imageDefinitions.RightCornerImage = Resources.iOS_13trans;
                imageDefinitions.BorderImage = Resources.ios_14trans;
                return imageDefinitions;
            }
        }
    }
}
