/*
 * Groups the left, middle and right controls of a horizontal border; it holds references only.
 */
using System.Windows.Forms;

namespace TorriMex.Studio.Program.MobilePreview.Frame
{
    class HorizontalBorderControls
    {
        public Control Left { get; set; }

        public Control Middle { get; set; }

        public Control Right { get; set; }
    }
}
