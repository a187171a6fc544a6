/*
 * Keeps the total width of the grid's columns fixed. After each distribution it records the total.
 * When a column's width changes from outside, the next user-resizable column in display order
 * absorbs the difference before the base handling runs.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using TorriMex.Common.Controls.Proxies;

namespace TorriMex.Common.Controls.Extensibility
{
    /// <summary>
    /// Proportional column distribution which keeps the overall columns width constant
    /// by adjusting the next resizable column whenever a column width changes.
    /// </summary>
    public class SnapToDataGridWidthDistribution : ProportionalColumnDistribution
    {
        private double overallWidth;

        public override void DistributeColumns(double newViewportWidth)
        {
            base.DistributeColumns(newViewportWidth);
            overallWidth = DataGridProxy.TotalColumnsWidth;
        }

        public override void OnColumnWidthChanged(ColumnWidthChangedEventArgs args)
        {
            if (IgnoreColumnWidthChanges.IsSet)
            {
                return;
            }

            DataGridColumn nextColumn = GetNextResizableColumn(args.Column);
            if (nextColumn != null)
            {
                double totalColumnsWidth = DataGridProxy.TotalColumnsWidth;
                // Example: recorded total 900, and a column widened by 40 makes the total 940, so
                // a next column of 150 is set to 150 + 900 - 940 = 110.
                double newWidth = nextColumn.Width.DisplayValue + overallWidth - totalColumnsWidth;
                using (IgnoreColumnWidthChanges.Set())
                {
                    // Done under the ignore flag so this width change does not re-enter the
                    // handler.
                    ForceColumnWidth(nextColumn, newWidth);
                }
            }

            base.OnColumnWidthChanged(args);
        }

        protected void ForceColumnWidth(DataGridColumn column, double width)
        {
            // Desired and display values are both set, so the column takes this pixel width at
            // once.
            column.Width = new DataGridLength(width, DataGridLengthUnitType.Pixel, width, width);
        }

        private DataGridColumn GetNextResizableColumn(DataGridColumn column)
        {
            List<DataGridColumn> columns = new List<DataGridColumn>(DataGrid.Columns);
            columns.Sort((c1, c2) => c1.DisplayIndex.CompareTo(c2.DisplayIndex));

            // Starts after the column's DisplayIndex, which matches its position in the sorted
            // copy; null is returned when no resizable column follows, and then nothing is
            // compensated.
            for (int i = column.DisplayIndex + 1; i < columns.Count; i++)
            {
                if (columns[i].CanUserResize)
                {
                    return columns[i];
                }
            }

            return null;
        }
    }
}
