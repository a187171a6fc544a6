/*
 * Docks a bar against the right edge of the form area and stretches it over the status bar's
 * height.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TorriMex.Studio.Program.MobilePreview.Frame
{
    class DockToRightStrategy : DockingStrategy
    {
        internal override void DockControl(Control control, Point FormLocation, Size FormSize, Control statusBar)
        {
            control.Location = new Point(FormLocation.X + FormSize.Width, FormLocation.Y - statusBar.Height);
            // Narrowing the status bar by the bar's width keeps the two from overlapping.
            statusBar.Width -= control.Width;
            control.Height += statusBar.Height;

        }
    }
}
