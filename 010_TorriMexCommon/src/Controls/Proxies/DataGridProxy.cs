using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TorriMex.Common.Controls.Proxies
{
    /// <summary>
    /// Proxy of a DataGrid: the widths the column layout extenders distribute.
    /// </summary>
    public class DataGridProxy : SelectorProxy
    {
        protected DataGrid DataGrid
        {
            get { return (DataGrid)Element; }
        }

        /// <summary>
        /// Gets the sum of the actual widths of the visible columns.
        /// </summary>
        public double TotalColumnsWidth
        {
            get { return DataGrid.Columns.Where(c => c.Visibility == Visibility.Visible).Sum(c => c.ActualWidth); }
        }

        /// <summary>
        /// Gets the width that the cells can take: the viewport less the row headers.
        /// </summary>
        public double ColumnsClientAreaWidth
        {
            get
            {
                ScrollViewer scrollViewer = ScrollViewer;
                double width = scrollViewer != null ? scrollViewer.ViewportWidth : DataGrid.ActualWidth;
                if ((DataGrid.HeadersVisibility & DataGridHeadersVisibility.Row) == DataGridHeadersVisibility.Row)
                {
                    width -= DataGrid.RowHeaderActualWidth;
                }
                return width < 0 ? 0 : width;
            }
        }

        public override void ScrollIntoView(object item)
        {
            DataGrid.ScrollIntoView(item);
        }
    }
}
