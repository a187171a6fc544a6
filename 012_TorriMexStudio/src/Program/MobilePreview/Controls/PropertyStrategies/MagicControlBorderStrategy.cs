/*
 * Decides whether a preview control gets a border, and supplies the border color and width from
 * the control's property list.
 */
using System.Drawing;
using com.torrimex.util;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.MobilePreview.Controls.PreviewButton;
using TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls;
using TorriMex.Studio.Program.MobilePreview.Utils;
using TorriMex.Studio.Program.MobilePreview.Controls.PreviewGroup;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PropertyStrategies
{
    internal class MagicControlBorderStrategy : IMobilePreviewBorderStrategy
    {
        private IPreviewControl control;
        private ControlData controlData;
        private MagicPropList propList;

        /// <summary>
        /// A border is drawn when the model has a Border property set to true. Failing that, it is
        /// still drawn for a valid non-default 3D style, for an exact PreviewButton or
        /// PreviewComboBox, or for a group control with a nonzero mobile border width. The type
        /// checks compare exact types, so subclasses such as image or hypertext buttons do not
        /// match.
        /// </summary>
        public bool ShouldDrawBorder
        {
            get
            {
                if (!propList.IsPropertyExistsInModel(PropType.Border) || !propList.Border)
                {
                    if (!HasValidStyle && !(control.GetType() == typeof(PreviewButton.PreviewButton)) &&
                        !(control.GetType() == typeof(PreviewComboBox)))
                    {
                        return (control.GetType() == typeof(PreviewLogicalGroupControl)) &&
                               propList.MobileBorderWidth != 0;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// True only when Style3d exists in the model, is visible in the properties view, and
        /// differs from the combined 3D value flags.
        /// </summary>
        private bool HasValidStyle
        {
            get
            {
                return propList.IsPropertyExistsInModel(PropType.Style3d) &&
                       controlData.PropertiesViewModel.IsPropertyVisible(PropType.Style3d)
                       && propList.Style3d != (ControlStyle.STYLE3D | ControlStyle.STYLE3D_VAL3D);
            }
        }

        public Color BorderColor
        {
            get
            {
                // The border color is converted through the foreground color rules.
                return ColorUtils.GetForegroundColor(propList.BorderColor);
            }
        }

        public ulong MobileBorderWidth
        {
            get
            {
                return propList.MobileBorderWidth;
            }
        }

        public MagicControlBorderStrategy(IPreviewControl control, ControlData controlData, MagicPropList proList)
        {
            this.control = control;
            this.controlData = controlData;
            this.propList = proList;
        }
    }
}
