/*
 * Runs the base proportional distribution, then corrects it so the proportional columns fill the
 * client area exactly while staying within their MinWidth and MaxWidth. Whether the grid grew or
 * shrank since the previous call decides whether columns at their maximum or at their minimum are
 * left out. Leftover width is shared out in passes. Each pass that pushes a column onto its limit
 * triggers another pass over the rest.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace TorriMex.Common.Controls.Extensibility
{
    /// <summary>
    /// Proportional column distribution which respects the minimum and maximum widths of the columns
    /// by redistributing the remaining width among the columns which did not reach their limit.
    /// </summary>
    public class LimitedProportionalColumnDistribution : ProportionalColumnDistribution
    {
        private double oldViewportWidth;

        public override void Initialize(DataGrid dg)
        {
            base.Initialize(dg);
        }

        public override void DistributeColumns(double newViewportWidth)
        {
            base.DistributeColumns(newViewportWidth);
            double clientAreaWidth = DataGridProxy.ColumnsClientAreaWidth;
            Predicate<DataGridColumn> columnReachedLimit;

            // On the first call the stored width is seeded with the viewport width; later calls
            // compare against the client area width saved at the end of the previous call.
            if (oldViewportWidth == 0)
            {
                oldViewportWidth = newViewportWidth;
            }

            // When growing, columns at MaxWidth can take no more width; when shrinking, those at
            // MinWidth can give none up.
            if (oldViewportWidth < clientAreaWidth)
            {
                columnReachedLimit = ColumnReachedMaxWidth;
            }
            else
            {
                columnReachedLimit = ColumnReachedMinWidth;
            }

            double totalColumnsWidth = Math.Round(DataGridProxy.TotalColumnsWidth);
            int iteration = 0;
            bool needsRedistribution = totalColumnsWidth != Math.Round(clientAreaWidth);

            // At most one pass per column, so the loop ends even if the rounded widths never
            // match.
            while (needsRedistribution && iteration < DataGrid.Columns.Count)
            {
                iteration++;
                List<DataGridColumn> resizableColumns = new List<DataGridColumn>();
                foreach (DataGridColumn column in DataGrid.Columns)
                {
                    if (GetColumnLayoutRule(column) is ProportionalColumnLayoutRule && !columnReachedLimit(column))
                    {
                        resizableColumns.Add(column);
                    }
                }

                needsRedistribution = false;
                // Example: client area 1000, columns 940 and tolerance 5 give 1000 - 940 - 2.5 =
                // 57.5, so three resizable columns get about 19.17 each.
                double remainingWidth = clientAreaWidth - totalColumnsWidth - SnapTolerance / 2;
                int remainingColumns = resizableColumns.Count;

                // Stops once the leftover is within the tolerance or the columns have refused
                // resizes as often as there are columns; with no resizable columns it does not run
                // at all.
                while (Math.Abs(remainingWidth) > SnapTolerance && remainingColumns > 0)
                {
                    double widthPerColumn = remainingWidth / resizableColumns.Count;
                    foreach (DataGridColumn column in resizableColumns)
                    {
                        bool resized;
                        using (IgnoreColumnWidthChanges.Set())
                        {
                            resized = ColumnLayoutRule.TrySetColumnWidth(column, column.ActualWidth + widthPerColumn);
                        }

                        if (resized)
                        {
                            remainingWidth -= widthPerColumn;
                        }
                        else
                        {
                            // A refused resize leaves its share in remainingWidth, which the next
                            // round spreads again.
                            remainingColumns--;
                        }

                        if (columnReachedLimit(column))
                        {
                            needsRedistribution = true;
                        }
                    }
                }

                totalColumnsWidth = Math.Round(DataGridProxy.TotalColumnsWidth);
                // Proportions are refreshed from the new widths so later distributions start from
                // them.
                UpdateProportions();
            }

            oldViewportWidth = clientAreaWidth;
        }

        private bool ColumnReachedMaxWidth(DataGridColumn column)
        {
            return column.ActualWidth >= column.MaxWidth;
        }

        private bool ColumnReachedMinWidth(DataGridColumn column)
        {
            return column.ActualWidth <= column.MinWidth;
        }
    }
}
