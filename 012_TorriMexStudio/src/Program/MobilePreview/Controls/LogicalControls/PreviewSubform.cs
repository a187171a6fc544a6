/*
 * Previews a subform as a placeholder control. Its displayed text is always the subform resource
 * string, even when the property list has a Text value.
 */
using System.Windows.Forms;
using TorriMex.Common;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.MobilePreview.Controls.PropertyStrategies;
using TorriMex.Studio.Program.MobilePreview.Controls.RealControls;
using TorriMex.Studio.Program.MobilePreview.Utils;
using TorriMex.Studio.Property;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls
{
    class PreviewSubform : PreviewDummyControlBase
    {
        /// <summary>
        /// Replaces the base rule, which reads Text from the property list.
        /// </summary>
        protected override string ControlText
        {
            get { return Resources.Subform_s; }
        }

        public PreviewSubform(ControlData controlData)
            :base(controlData)
        {
        }

    }
}
