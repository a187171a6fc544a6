/*
 * iOS check box preview that switches multiline text off once an image check box has been painted.
 */
using System.Drawing;
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PreviewCheckBox
{
    internal class PreviewiOSCheckBox : PreviewCheckBox
    {
        public PreviewiOSCheckBox(ControlData controlData) : base(controlData)
        {
        }

        internal override void PaintForeground(Graphics graphics, Rectangle controlRectangle, Color fgColor)
        {
            // The result is stored in Multiline itself, so it also steers PrintText, which
            // branches on that flag.
            Multiline = Multiline && !isImageCheckBox;
            base.PaintForeground(graphics, controlRectangle, fgColor);
        }
    }
}
