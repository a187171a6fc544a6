/*
 * Positions a preview control inside a table. A control counts as a combo box when it is a
 * PreviewComboBox. Cell rectangles come from the preview table manager, which the base's manager
 * is cast to.
 */
using System.Drawing;
using com.torrimex.controls;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PreviewTable
{
    public class PreviewTableCoordinator : TableCoordinatorBase
    {
        public PreviewTableCoordinator(ITableManager tableManager, global::Controls.com.torrimex.PlacementDrivenLogicalControl placementDrivenLogicalControl, int mgColumn)
            : base(
                tableManager, placementDrivenLogicalControl, mgColumn)
        {
        }

        protected override bool IsComboControl()
        {
            return _logicalControl is LogicalControls.PreviewComboBox;
        }
 
        public override Rectangle getDisplayRect(Rectangle cellRect, bool isHeaderEditor)
        {
            // Adds nothing to the base calculation.
            return base.getDisplayRect(cellRect, isHeaderEditor);
        }

        public override Rectangle GetCellRect(int mgColumn, int mgRow)
        {
            // The stored manager must be a PreviewTableManager or the cast throws. The column and
            // row are forwarded in the same order.
            return ((PreviewTableManager) _tableManager).getCellRect(mgColumn, mgRow);
        }
    }
}
