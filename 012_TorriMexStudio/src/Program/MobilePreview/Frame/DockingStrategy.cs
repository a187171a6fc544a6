/*
 * Base for placing a built bar control relative to the form area and the status bar.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TorriMex.Studio.Program.MobilePreview.Frame
{
    abstract class DockingStrategy
    {
        internal abstract void DockControl(Control control, Point FormLocation, Size FormSize, Control statusBar);
    }
}
