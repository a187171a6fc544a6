using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.MobilePreview.Controls.PropertyStrategies;

namespace TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls
{
    /// <summary>
    /// A placeholder that shows the Browser resource text instead of real content.
    /// </summary>
    class PreviewBrowser : PreviewDummyControlBase
    {
        protected override string ControlText
        {
            get { return Properties.Resources.Browser_s; }
        }

        public PreviewBrowser(ControlData controlData)
            : base(controlData)
        {
        }
    }
}
