/*
 * Docks a bar flush under the form area, left-aligned with it; a form at (10, 40) with height 500
 * puts the bar at (10, 540).
 */
using System.Drawing;
using System.Windows.Forms;

namespace TorriMex.Studio.Program.MobilePreview.Frame
{
    class DockToBotomStrategy : DockingStrategy
    {
        internal override void DockControl(Control control, Point FormLocation, Size FormSize, Control statusBar)
        {
            control.Location = new Point(FormLocation.X, FormLocation.Y + FormSize.Height);
        }
    }
}
