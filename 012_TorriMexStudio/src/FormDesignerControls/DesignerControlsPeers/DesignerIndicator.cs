/*
 * Wraps a Label used as a visual marker. It is shown by giving it a parent control and hidden by
 * clearing that parent, and its placement and color are set through Rectangle and BackColor.
 * Placement on a table header is handed over to the table control.
 */
using System.Windows.Forms;
using com.torrimex.controls;
using System.Drawing;

namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
    public class DesignerIndicator
    {
        protected Control indicator = new Label();

        public Color BackColor
        {
            get { return indicator.BackColor; }
            set { indicator.BackColor = value; }
        }

        public void Hide()
        {
            // Clearing Parent detaches the label without disposing it, so it can be shown again.
            // Only Dispose releases it for good.
            indicator.Parent = null;
        }

        public void Show(Control parent)
        {
            indicator.Parent = parent;
        }

        public void ShowOnHeader(DesignerTableControl tableControl)
        {
            ((TableControl)tableControl).ShowIndicatorOnHeader(indicator);
        }

        public Rectangle Rectangle
        {
            get { return indicator.Bounds; }
            set { indicator.Bounds = value; }
        }

        public void Dispose()
        {
            indicator.Dispose();
        }
    }
}
