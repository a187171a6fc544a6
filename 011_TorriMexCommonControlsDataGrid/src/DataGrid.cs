using System;
using System.Collections.Generic;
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
using TorriMex.Common.ViewModel;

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

        /// <summary>
        /// The cell templates that the columns look up by name through the grid's resources.
        /// </summary>
        private const string ColumnTemplatesPath = "pack://application:,,,/TorriMex.Common.Controls.DataGrid;component/DataGridColumnTemplates.xaml";

        public DataGrid()
        {
            State = new DataGridState(this);
            Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri(ColumnTemplatesPath) });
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

        public static readonly DependencyProperty VisualizeCellFocusProperty =
            DependencyProperty.Register("VisualizeCellFocus", typeof(bool), typeof(DataGrid), new UIPropertyMetadata(true));

        /// <summary>
        /// Whether the focused cell is marked; row and cell styles bind to it.
        /// </summary>
        public bool VisualizeCellFocus
        {
            get { return (bool)GetValue(VisualizeCellFocusProperty); }
            set { SetValue(VisualizeCellFocusProperty, value); }
        }

        /// <summary>
        /// Gets the element that edits the current cell, or null when no cell is in edit.
        /// </summary>
        public FrameworkElement ActiveEditElement
        {
            get { return CurrentRow == null ? null : CurrentRow.ActiveEditor; }
        }

        /// <summary>
        /// While true, the grid keeps its rows in edit (the AlwaysEditing mode); false returns to
        /// the edit mode the grid had before.
        /// </summary>
        public bool IsAlwaysInEditMode
        {
            get { return EditMode == DataGridEditMode.AlwaysEditing; }
            set
            {
                if (value == IsAlwaysInEditMode)
                {
                    return;
                }

                if (value)
                {
                    editModeBeforeAlwaysEditing = EditMode;
                    EditMode = DataGridEditMode.AlwaysEditing;
                }
                else
                {
                    EditMode = editModeBeforeAlwaysEditing;
                }
            }
        }

        private DataGridEditMode editModeBeforeAlwaysEditing = DataGridEditMode.SingleRowEditing;

        /// <summary>
        /// When false, Tab on the last cell of the last row (Shift+Tab on the first cell of the
        /// first row) leaves the grid instead of wrapping around.
        /// </summary>
        public bool IsTabCircular { get; set; } = true;

        /// <summary>
        /// Whether several rows can be selected at once.
        /// </summary>
        public bool IsMultiSelectionAllowed
        {
            get { return SelectionMode == DataGridSelectionMode.Extended; }
            set { SelectionMode = value ? DataGridSelectionMode.Extended : DataGridSelectionMode.Single; }
        }

        /// <summary>
        /// While set, selection changes are not passed on.
        /// </summary>
        public AutoResetFlag LockSelection { get; } = new AutoResetFlag();

        /// <summary>
        /// Gets or sets where, relative to the grid, the mouse was last pressed.
        /// </summary>
        public Point LastMouseDown { get; set; }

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

        /// <summary>
        /// Same as SetFocusOn(rowIndex, ...) for the row of item. Returns false when the item is not
        /// in the grid or its cell is not realized, so it could not take the focus.
        /// </summary>
        public bool SetFocusOn(object item, int columnIndex, bool beginEdit = true)
        {
            int rowIndex = Items.IndexOf(item);
            SetFocusOn(rowIndex, columnIndex, beginEdit);
            return rowIndex >= 0 && columnIndex >= 0 && columnIndex < Columns.Count && GetCell(rowIndex, columnIndex) != null;
        }

        /// <summary>
        /// Begins editing the current row.
        /// </summary>
        public void EnterEditMode()
        {
            BeginEdit();
        }

        /// <summary>
        /// Makes item the only selected row and the current item.
        /// </summary>
        public void SetSelectedItem(IDataGridItemView item)
        {
            State.IsInSetSelectedItem = true;
            try
            {
                SelectedItems.Clear();
                if (item != null)
                {
                    Items.MoveCurrentTo(item);
                    SelectedItem = item;
                }
            }
            finally
            {
                State.IsInSetSelectedItem = false;
            }
        }

        /// <summary>
        /// Selects current when it is a row that can be selected (not a header), else the first
        /// such row.
        /// </summary>
        public void SelectCurrentOrFirstRow(IDataGridItemView current)
        {
            if (current == null || current.IsHeader || !Items.Contains(current))
            {
                current = Items.OfType<IDataGridItemView>().FirstOrDefault(item => !item.IsHeader);
            }
            SetSelectedItem(current);
        }

        /// <summary>
        /// Makes the row at index current and selected, and scrolls it into view.
        /// </summary>
        public void MoveToRow(int index)
        {
            if (index < 0 || index >= Items.Count)
            {
                return;
            }

            object item = Items[index];
            Items.MoveCurrentToPosition(index);
            SelectedItems.Clear();
            SelectedItem = item;
            ScrollIntoView(item);
        }

        /// <summary>
        /// Drops a multiple selection and selects the row at index (none when index is negative).
        /// </summary>
        public void ClearMultiSelectionAndSelectIndex(int index)
        {
            SelectedItems.Clear();
            MoveToRow(index);
        }

        /// <summary>
        /// Works out the mode of the grid from the selected rows: a header among them puts the grid
        /// in hierarchy mode, a single-column grid stays single-column, and anything else is a table.
        /// </summary>
        public void UpdateDataGridMode(IList<object> selectedItems)
        {
            if (Columns.Count == 1 && Columns[0] is ColumnTypes.SingleColumn)
            {
                State.DataGridMode = DataGridMode.SingleColumn;
            }
            else if (selectedItems != null && selectedItems.OfType<IDataGridItemView>().Any(item => item.IsHeader))
            {
                State.DataGridMode = DataGridMode.Hierarchy;
            }
            else
            {
                State.DataGridMode = DataGridMode.Table;
            }
        }

        /// <summary>
        /// Puts the focus into the current row, on its parkable cell, when it is not there yet.
        /// </summary>
        public void EnsureFocusOnParkableCell()
        {
            if (CurrentRow == null)
            {
                return;
            }

            if (!CurrentRow.IsKeyboardFocusWithin)
            {
                CurrentRow.FocusManager.UpdateFocus();
            }
        }

        /// <summary>
        /// Moves the current row as the Up, Down, PageUp and PageDown keys do.
        /// </summary>
        public void NavigateRowsByKey(KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Down:
                    OnPreviewDOWNKeyDown(e);
                    break;
                case Key.Up:
                    OnPreviewUPKeyDown(e);
                    break;
                case Key.PageDown:
                    OnPreviewPAGEDOWNKeyDown(e);
                    break;
                case Key.PageUp:
                    OnPreviewPAGEUPKeyDown(e);
                    break;
            }
        }

        /// <summary>
        /// Right expands and Left collapses the current row when it is a header; on other rows they
        /// move between cells.
        /// </summary>
        public void HandleLeftRightKey(KeyEventArgs e, Key key)
        {
            var item = CurrentItem as IDataGridItemView;
            if (item != null && item.IsHeader)
            {
                item.IsExpanded = key == Key.Right;
                e.Handled = true;
            }
            else if (key == Key.Right)
            {
                OnPreviewRIGHTKeyDown(e);
            }
            else if (key == Key.Left)
            {
                OnPreviewLEFTKeyDown(e);
            }
        }

        /// <summary>
        /// Gets the text of the focused text box of the grid, or null.
        /// </summary>
        public string GetTextInTextBox()
        {
            var textBox = FocusedTextBox;
            return textBox == null ? null : textBox.Text;
        }

        /// <summary>
        /// Selects length characters from pos in the focused text box.
        /// </summary>
        public void MarkTextOnFocusTextBoxInCell(int pos, int length)
        {
            var textBox = FocusedTextBox;
            if (textBox != null)
            {
                textBox.Select(pos, length);
            }
        }

        /// <summary>
        /// Replaces the selected text of the focused text box with newText, cut to maxNewLen
        /// characters when maxNewLen is positive.
        /// </summary>
        public void InsertTextInTextBox(string newText, int maxNewLen)
        {
            var textBox = FocusedTextBox;
            if (textBox == null || textBox.IsReadOnly)
            {
                return;
            }

            if (maxNewLen > 0 && newText.Length > maxNewLen)
            {
                newText = newText.Substring(0, maxNewLen);
            }
            textBox.SelectedText = newText;
        }

        private TextBox FocusedTextBox
        {
            get
            {
                var textBox = Keyboard.FocusedElement as TextBox;
                return textBox != null && this.IsAncestorOf(textBox) ? textBox : null;
            }
        }

        #endregion

        #region Keyboard and mouse

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            LastMouseDown = e.GetPosition(this);
            base.OnPreviewMouseDown(e);
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            if (LockSelection.IsSet)
            {
                e.Handled = true;
                return;
            }
            base.OnSelectionChanged(e);
        }

        /// <summary>
        /// Without circular tabbing, Tab on the last cell of the last row, or Shift+Tab on the
        /// first cell of the first row, is left unhandled so the focus leaves the grid.
        /// </summary>
        protected override void OnPreviewTABKeyDown(KeyEventArgs e)
        {
            if (!IsTabCircular && CurrentColumn != null)
            {
                bool forward = !Keyboard.Modifiers.HasFlag(ModifierKeys.Shift);
                var visibleColumns = Columns.Where(c => c.Visibility == Visibility.Visible).OrderBy(c => c.DisplayIndex).ToList();
                bool atEnd = forward
                    ? Items.CurrentPosition == Items.Count - 1 && CurrentColumn == visibleColumns.LastOrDefault()
                    : Items.CurrentPosition == 0 && CurrentColumn == visibleColumns.FirstOrDefault();
                if (atEnd)
                {
                    return;
                }
            }
            base.OnPreviewTABKeyDown(e);
        }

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
