using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using log4net;
using TorriMex.Common.Controls.DataGrid.ColumnTypes;
using TorriMex.Common.Utils;

namespace TorriMex.Common.Controls.DataGrid
{
    /// <summary>
    /// The data grid of the studio: an MgDataGrid whose columns are the templated columns of this
    /// library. Keys listed in GesturesHandledByCellElement on an element of a cell stay with that
    /// element instead of moving the grid's current cell.
    /// </summary>
    public class DataGrid : MgDataGrid
    {
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region GesturesHandledByCellElement attached property

        public static readonly DependencyProperty GesturesHandledByCellElementProperty =
            DependencyProperty.RegisterAttached("GesturesHandledByCellElement", typeof(InputGestureCollection), typeof(DataGrid), new UIPropertyMetadata(null));

        public static InputGestureCollection GetGesturesHandledByCellElement(DependencyObject element)
        {
            return (InputGestureCollection)element.GetValue(GesturesHandledByCellElementProperty);
        }

        public static void SetGesturesHandledByCellElement(DependencyObject element, InputGestureCollection value)
        {
            element.SetValue(GesturesHandledByCellElementProperty, value);
        }

        #endregion

        public DataGrid()
        {
            State = new DataGridState(this);
        }

        #region Properties

        /// <summary>
        /// Gets the working state of the grid.
        /// </summary>
        public DataGridState State { get; private set; }

        /// <summary>
        /// True while the current row is in edit.
        /// </summary>
        public bool IsEditingRow
        {
            get { return CurrentRow != null && (CurrentRow.IsEditing || CurrentRow.IsInEdit); }
        }

        /// <summary>
        /// Gets the number of whole rows the grid shows at once; 0 before it is laid out.
        /// </summary>
        public int ViewportHeight
        {
            get
            {
                var scrollViewer = UIUtils.GetVisualChild<ScrollViewer>(this);
                if (scrollViewer == null)
                {
                    return 0;
                }

                if (scrollViewer.CanContentScroll)
                {
                    return (int)scrollViewer.ViewportHeight;
                }

                double rowHeight = double.IsNaN(RowHeight) ? MinRowHeight : RowHeight;
                return rowHeight > 0 ? (int)(scrollViewer.ViewportHeight / rowHeight) : 0;
            }
        }

        /// <summary>
        /// Gets the cell at the given row and column index (see GetCell).
        /// </summary>
        public DataGridCell this[int rowIndex, int columnIndex]
        {
            get { return GetCell(rowIndex, columnIndex); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the index of item in the grid's items, or -1.
        /// </summary>
        public int GetIndex(object item)
        {
            return Items.IndexOf(item);
        }

        /// <summary>
        /// Returns the first cell, in display order, of the current row (else the first row) whose
        /// column is not read-only; null when there is none.
        /// </summary>
        public DataGridCell GetFirstEditableCell()
        {
            if (Items.Count == 0)
            {
                return null;
            }

            int rowIndex = Items.CurrentPosition >= 0 ? Items.CurrentPosition : 0;
            var column = Columns.Where(c => !c.IsReadOnly && c.Visibility == Visibility.Visible).OrderBy(c => c.DisplayIndex).FirstOrDefault();
            return column == null ? null : GetCell(rowIndex, Columns.IndexOf(column));
        }

        /// <summary>
        /// Inserts, as the first column, a read-only column that shows each row's number (1 for the
        /// first row).
        /// </summary>
        public void AddIndexColumn()
        {
            var indexColumn = new IdColumn
            {
                Binding = new Binding
                {
                    RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(DataGridRow), 1),
                    Converter = new RowNumberConverter()
                }
            };
            Columns.Insert(0, indexColumn);
        }

        /// <summary>
        /// Makes the cell at rowIndex, columnIndex the current cell and focuses it; with beginEdit
        /// it also begins editing. Indexes outside the grid are ignored.
        /// </summary>
        public void SetFocusOn(int rowIndex, int columnIndex, bool beginEdit = true)
        {
            if (rowIndex < 0 || rowIndex >= Items.Count || columnIndex < 0 || columnIndex >= Columns.Count)
            {
                log.DebugFormat("SetFocusOn({0}, {1}) is outside the grid.", rowIndex, columnIndex);
                return;
            }

            object item = Items[rowIndex];
            Items.MoveCurrentTo(item);
            SelectedItem = item;
            ScrollIntoView(item, Columns[columnIndex]);
            CurrentCell = new DataGridCellInfo(item, Columns[columnIndex]);

            DataGridCell cell = GetCell(rowIndex, columnIndex);
            if (cell != null)
            {
                cell.Focus();
                State.CurrentCell = cell;
                State.LastColumnIndex = columnIndex;
            }

            if (beginEdit)
            {
                BeginEdit();
            }
        }

        #endregion

        #region Keyboard

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (IsGestureHandledByCellElement(e))
            {
                return;
            }
            base.OnPreviewKeyDown(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (IsGestureHandledByCellElement(e))
            {
                return;
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// True when the key was pressed in an element of a cell, or one of its ancestors inside
        /// the cell, that lists a matching gesture in GesturesHandledByCellElement.
        /// </summary>
        private bool IsGestureHandledByCellElement(KeyEventArgs e)
        {
            var element = e.OriginalSource as DependencyObject;
            while (element != null && !(element is DataGridCell) && element != this)
            {
                var gestures = GetGesturesHandledByCellElement(element);
                if (gestures != null && gestures.OfType<InputGesture>().Any(g => g.Matches(element, e)))
                {
                    return true;
                }
                element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Converts a row to its number, counted from 1.
        /// </summary>
        private class RowNumberConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                var row = value as DataGridRow;
                return row == null ? string.Empty : (row.GetIndex() + 1).ToString(culture);
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return Binding.DoNothing;
            }
        }
    }
}
