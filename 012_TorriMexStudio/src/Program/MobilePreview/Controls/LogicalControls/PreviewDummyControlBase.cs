/*
 * Base for preview controls that show only a placeholder. Whatever the control data holds, they
 * use the designer's control background colour, the window text colour and the shared default
 * font.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;

using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.MobilePreview.Controls.PropertyStrategies;

namespace TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls
{
    /// <exclude />
    public abstract class PreviewDummyControlBase : PreviewLogicalControl
    {
        /// <exclude />
        internal override Color BackGroundColor
        {
            get
            {
                return FormDesignerUtils.ControlBackGroundColor;
            }
        }

        /// <exclude />
        internal override Color ForeGroundColor
        {
            get
            {
                return SystemColors.WindowText;
            }
        }

        /// <exclude />
        protected override Font Font
        {
            get
            {
                return PreviewLogicalControl.defaultFont;
            }
        }

        /// <exclude />
        public PreviewDummyControlBase(ControlData controlData)
            : base(controlData)
        {
        }

        /// <exclude />
        public override void SetAlignment(bool platformSupportsVerticalAlignment)
        {
            // The platform flag is ignored, so content is centred both ways even when the platform
            // lacks vertical alignment.
            this.Alignment = ContentAlignment.MiddleCenter;
        }
    }
}
