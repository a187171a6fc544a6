/*
 * Holds the ten images that make up a device frame: three top pieces, a top border, left and right
 * borders, three bottom pieces and a bottom border.
 */
using System.Drawing;

namespace TorriMex.Studio.Program.MobilePreview.Frame
{
    class FrameImageDefinitions
    {
        internal Image TopLeftCornerImage { get; set; }
        /// <summary>
        /// Orientation strategies use this image's height as the top frame thickness.
        /// </summary>
        internal Image TopMiddleBorderImage { get; set; }
        internal Image TopRightCornerImage { get; set; }

        internal Image TopBorderImage { get; set; }
        /// <summary>
        /// Its width, counted twice, is taken as the total side border thickness.
        /// </summary>
        internal Image LeftBorderImage { get; set; }
        internal Image RightBorderImage { get; set; }

        internal Image BottomLeftCornerImage { get; set; }
        internal Image BottomMiddleBorderImage { get; set; }
        internal Image BottomRightCornerImage { get; set; }

        internal Image BottomBorderImage { get; set; }
    }
}
