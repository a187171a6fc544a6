using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using com.torrimex.controls;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PreviewTable
{
    /// <summary>
    /// Manages the columns of a preview table and the controls in them. The controls of the table
    /// are its children in the form: the columns, and the controls whose layer names their column
    /// (layers count from 1).
    /// </summary>
    public class PreviewTableManager : ITableManager
    {
        #region Member Fields

        private readonly List<PreviewLogicalControl> cellControls = new List<PreviewLogicalControl>();
        private PreviewTablePlacementManager placementManager = new PreviewTablePlacementManager(0);

        #endregion

        #region Properties

        public PreviewTableControl TableControl { get; private set; }

        public ColumnsManager ColumnsManager { get; private set; }

        public bool RightToLeftLayout
        {
            get { return TableControl.RightToLeftLayout; }
        }

        /// <summary>
        /// The columns, then the controls in the cells.
        /// </summary>
        public IEnumerable<PreviewLogicalControl> LogicalControls
        {
            get { return ColumnsManager.Columns.OfType<PreviewLogicalControl>().Concat(cellControls); }
        }

        #endregion Properties

        public PreviewTableManager(PreviewTableControl tableControl)
        {
            TableControl = tableControl;
            ColumnsManager = new ColumnsManager(tableControl);
        }

        /// <summary>
        /// Creates the columns in their order, then the controls of each column with a coordinator
        /// that shows them in the cells of that column.
        /// </summary>
        public void CreateRows(PreviewControlFactory previewControlFactory)
        {
            ControlData tableData = TableControl.ControlData;
            List<ControlData> children = tableData.ParentForm.ControlsDataMEM.Items.Cast<ControlData>()
                                                  .Where(c => c.ParentIsn == tableData.Isn).ToList();

            foreach (ControlData column in children.Where(c => c.PropList.ModelType == ModelType.CtrlRichClientColumn).OrderBy(c => c.PropList.Layer))
                previewControlFactory.CreateColumn(column, null, this);

            foreach (ControlData cell in children.Where(c => c.PropList.ModelType != ModelType.CtrlRichClientColumn))
            {
                var coordinatorFactory = new TableCoordinatorFactory(this, (int)cell.PropList.Layer - 1);
                var control = previewControlFactory.Create(cell, null, coordinatorFactory) as PreviewLogicalControl;
                if (control != null)
                    cellControls.Add(control);
            }
            placementManager = new PreviewTablePlacementManager(ColumnsManager.Columns.Count);
        }

        public void ExecuteTablePlacement(int prevWidth, int dx, Rectangle rect)
        {
            placementManager.ExecuteTablePlacement(TableControl, ColumnsManager, prevWidth, dx, rect);
        }

        /// <summary>
        /// The cell of a column and row, in the preview renderer's coordinates: rows follow the
        /// title, each RowHeight high.
        /// </summary>
        public Rectangle getCellRect(int mgColumn, int mgRow)
        {
            ILogicalColumn column = ColumnsManager.getLgColumnByMagicIdx(mgColumn);
            if (column == null)
                return Rectangle.Empty;
            Point location = TableControl.FormBasedLocation;
            return new Rectangle(location.X + column.getStartXPos() - TableControl.getXCorner(),
                                 location.Y + TableControl.TitleHeight + mgRow * TableControl.RowHeight,
                                 column.getWidth(), TableControl.RowHeight);
        }

        /// <summary>
        /// Paints the cell controls in every row that the table's height shows.
        /// </summary>
        internal void PaintRows(Graphics graphics)
        {
            int rowHeight = System.Math.Max(1, TableControl.RowHeight);
            int rows = System.Math.Max(0, (TableControl.Height - TableControl.TitleHeight + rowHeight - 1) / rowHeight);
            var childRenderer = new PreviewTableChildRenderer(TableControl);
            for (int row = 0; row < rows; row++)
            {
                foreach (PreviewLogicalControl cell in cellControls)
                {
                    var coordinator = cell.Coordinator as TableCoordinatorBase;
                    if (coordinator == null)
                        continue;
                    cell._mgRow = row;
                    childRenderer.PaintControl(cell, getCellRect(coordinator.MgColumn, row), graphics, false, false, ColumnsManager);
                }
            }
        }
    }
}
