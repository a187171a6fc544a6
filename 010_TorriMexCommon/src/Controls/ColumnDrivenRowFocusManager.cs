/*
 * Moves keyboard focus into a data grid row while keeping the column the user was working in.
 * StoreAdditionalFocusInfo records the column of the last focused cell in lastFocusedColumn, and
 * MoveFocusToRow reads that field. A row move therefore uses whichever column was stored most
 * recently.
 */
using System.Windows.Controls;
using log4net;
using System.Reflection;
using System.Windows.Input;
using TorriMex.Common.Utils;
using System.Windows;
using System.ComponentModel;
using System.Threading;

namespace TorriMex.Common.Controls
{
    public class ColumnDrivenRowFocusManager : DataGridRowFocusManagerBase
    {
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private DataGridColumn lastFocusedColumn;

        public ColumnDrivenRowFocusManager(MgDataGrid grid)
            : base(grid)
        {
        }

        protected override void StoreAdditionalFocusInfo()
        {
            // Null when no cell has been focused, which makes MoveFocusToRow fall back to the
            // first cell of the row.
            lastFocusedColumn = LastFocusedCell == null ? null : LastFocusedCell.Column;
        }

        /// <summary>
        /// The cell is chosen in this order: the cell in the remembered column, otherwise the first
        /// DataGridCell in the row. If the chosen cell is not focusable, it is replaced by the cell
        /// PredictNextCell finds to its right. A Win32Exception on the first focus attempt gets one
        /// retry after 100 ms; a second failure propagates. CurrentColumn is restored even when no
        /// cell was found.
        /// </summary>
        protected override void MoveFocusToRow(DataGridRow targetRow)
        {
            DataGridCell cellToSelect = null;

            if (lastFocusedColumn != null)
            {
                log.DebugFormat("Last focused column is {0}", lastFocusedColumn);

                cellToSelect = UIUtils.GetVisualChild<DataGridCell>(
                    targetRow, c => c.Column == lastFocusedColumn, SearchOrder.FirstToLast);
            }
            if (cellToSelect == null)
            {
                cellToSelect = UIUtils.GetVisualChild<DataGridCell>(targetRow);
            }

            if (cellToSelect != null && !cellToSelect.Focusable)
            {
                // if cell is not focusable explicitly, there is no point of explicitly selecting it.
                cellToSelect = PredictNextCell(cellToSelect, FocusNavigationDirection.Right);
            }
            if (cellToSelect != null)
            {
                log.DebugFormat(new FrameworkElementFormatter(), "Setting focus on {0}", cellToSelect);
                try
                {
                    MoveFocusToCell(cellToSelect);
                }
                catch (Win32Exception)
                {
                    Thread.Sleep(100);
                    MoveFocusToCell(cellToSelect);
                }
            }
            if (lastFocusedColumn != null)
            {
                ManagedGrid.CurrentColumn = lastFocusedColumn;
            }
        }
    }
}
