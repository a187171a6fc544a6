/*
 * Indicator tinted with the system highlight color at alpha 75 of 255, a translucent background
 * shared by all instances and applied in the constructor.
 */
using System.Drawing;

namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers {
    public class DesignerParentIndicator : DesignerIndicator {
        internal static Color InsertIndicateParentColor = Color.FromArgb(75, SystemColors.Highlight);

        public DesignerParentIndicator() {
            BackColor = InsertIndicateParentColor;
        }
    }
}
