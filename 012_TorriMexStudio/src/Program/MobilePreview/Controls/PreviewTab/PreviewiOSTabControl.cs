/*
 * iOS tab preview that swaps in the iOS logical tab control, whose header sits at the bottom, and
 * docks the inner panel to the top instead of the bottom.
 */
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls;
using System.Windows.Forms;
using com.torrimex.util;
using com.torrimex.controls;
using TorriMex.Studio.Program.MobilePreview.Controls.PropertyStrategies;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PreviewTab
{
    internal class PreviewiOSTabControl : PreviewTabControl
    {
        public PreviewiOSTabControl(ControlData controlData) : base(controlData, new PreviewLogicaliOSTabControl(controlData))
        {
            InnerPanel.Dock = DockStyle.Top;
        }
    }
}
