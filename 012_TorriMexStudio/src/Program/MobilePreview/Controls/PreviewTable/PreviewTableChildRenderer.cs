/*
 * Paints preview controls placed in table cells by adapting the shared table child renderer to
 * PreviewLogicalControl. For each visible control, the base paints first. Then the cell's
 * background and foreground colors are computed and passed to the control's DoPaint along with the
 * keepColor flag from the background computation. The type and color queries cast the logical
 * control to PreviewLogicalControl and read its button, combo and color settings. Every cell
 * control is reported as enabled and modifiable.
 */
using System.Drawing;
using System.Windows.Forms;
using com.torrimex.controls;
using com.torrimex.support;
using com.torrimex.util;
using Controls.com.torrimex;
using TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls;
using TorriMex.Studio.Program.MobilePreview.Utils;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PreviewTable
{
    class PreviewTableChildRenderer:TableChildRendererBase
    {
        public PreviewTableChildRenderer(com.torrimex.controls.TableControl tableControl):base(tableControl) {}

        public override void PaintControl(PlacementDrivenLogicalControl lg, Rectangle cellRect, Graphics g, bool isRowMarked,
            bool isSelected, ColumnsManager columnsManager)
        {
            base.PaintControl(lg,cellRect,g,isRowMarked,isSelected,columnsManager);
            // A control of any other type throws InvalidCastException here.
            var previewLg = (PreviewLogicalControl) lg;
            if (lg.Visible)
            {
                bool keepColor;
                // When keepColor comes back false, DoPaint skips gradients and fills with the
                // computed plain color.
                var bgColor = computeControlBgColor(lg, columnsManager, null, isRowMarked, false,lg._mgRow, true, out keepColor);
                var fgColor = computeControlFgColor(isSelected, isRowMarked, lg);
                previewLg.DoPaint(g,bgColor,fgColor, keepColor);
            }
        }

        protected override bool IsButtonControl(PlacementDrivenLogicalControl logicalControl)
        {
            return ((PreviewLogicalControl)logicalControl).IsPushButtonControl();
        }

        protected override bool IsComboControl(PlacementDrivenLogicalControl logicalControl)
        {
            return ((PreviewLogicalControl)logicalControl).IsComboControl();
        }

        protected override Color GetBackgroundColor(PlacementDrivenLogicalControl logicalControl, bool ownerDraw)
        {
            return ((PreviewLogicalControl)logicalControl).BackGroundColor;
        }

        protected override Color GetForegroundColor(PlacementDrivenLogicalControl logicalControl)
        {
            return ((PreviewLogicalControl)logicalControl).ForeGroundColor;
        }

        protected override bool IsControlModifiable(PlacementDrivenLogicalControl logicalControl)
        {
            // Every cell control is reported as modifiable.
            return true;
        }

        protected override bool IsControlEnable(PlacementDrivenLogicalControl logicalControl)
        {
            // Every cell control is reported as enabled.
            return true;
        }

        protected override Color GetColumnBackgroundColor(PlacementDrivenLogicalControl logicalControl, ColumnsManager columnsManager)
        {
            // Finds the column by the coordinator's column index and uses that column's
            // background. The coordinator must be a TableCoordinatorBase and the column a
            // PreviewLogicalControl.
            return ((PreviewLogicalControl) columnsManager.getLgColumnByMagicIdx(((TableCoordinatorBase) logicalControl.Coordinator).MgColumn)).BackGroundColor;
        }
    }
}
