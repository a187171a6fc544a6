using System.ComponentModel.Design;
using System.Windows.Forms;

namespace TorriMex.Studio.Designer
{
    /// <summary>
    /// The WinForms control that a form designer screen shows: it holds the view of one design
    /// surface, filling the control.
    /// </summary>
    public class HostControl : UserControl
    {
        public HostSurface HostSurface { get; private set; }

        public IDesignerHost DesignerHost
        {
            get { return HostSurface.DesignerHost; }
        }

        public HostControl(HostSurface hostSurface)
        {
            HostSurface = hostSurface;
            var view = (Control)hostSurface.View;
            view.Dock = DockStyle.Fill;
            Controls.Add(view);
        }
    }
}
