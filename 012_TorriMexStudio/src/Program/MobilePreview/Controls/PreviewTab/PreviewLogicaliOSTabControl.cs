/*
 * iOS tab preview that puts the header at the bottom of the control, clamped to the device screen,
 * with the inner panel starting at the control's top.
 */
using System.Drawing;
using com.torrimex.controls.utils;
using TorriMex.Studio.Program.MobilePreview.Utils;
using TorriMex.Studio.Program.Forms;
namespace TorriMex.Studio.Program.MobilePreview.Controls.PreviewTab
{
    public class PreviewLogicaliOSTabControl : PreviewLogicalTabControl
    {
        public PreviewLogicaliOSTabControl(ControlData controlData) : base(controlData)
        {
        }

        /// <summary>
        /// The header's bottom edge is the lower of the device height and the control's bottom. Y
        /// 100 and Height 600 on a 568-high device give 568 - 20 = 548.
        /// </summary>
        protected override int GetTabHeaderY()
        {
            return System.Math.Min(DeviceSize.Height, Height + FormBasedLocation.Y) - TAB_HEADER_HEIGHT;
        }

        protected override int GetTabHeaderSeparatorY()
        {
            return GetTabHeaderY();
        }

        protected override int GetTabHeaderTextY()
        {
            return GetTabHeaderY() + 1 + 2;
        }

        public override int GetInnerPanelY()
        {
            return FormBasedLocation.Y;
        }

        /// <summary>
        /// Native or transparent-title tabs get fixed colors: a light gray header, a blue selected
        /// label and black unselected labels. Otherwise the colors are left as they are and
        /// unselected labels stay gray.
        /// </summary>
        protected override void UpdateColorInfo(out Color nonSelectedTabTextColor)
        {
            nonSelectedTabTextColor = Color.Gray;
            if (backgroundColorStrategy.IsNativeControl || ColorUtils.GetColorItem(propList.TitleColor).IsBackGroundColorTransparent)
            {
                backGroundColor = Color.LightGray;
                foreGroundColor = Color.Blue;
                nonSelectedTabTextColor = Color.Black;
            }
        }
    }
}
