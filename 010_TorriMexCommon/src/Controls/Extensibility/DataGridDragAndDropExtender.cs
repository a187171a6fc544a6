/*
 * Adds row drag-and-drop to a DataGrid; a drag can start only from a row header, and only when the
 * grid's attached IsDragAndDropSupported is true. A left press on a row header records the start
 * point and hooks PreviewMouseMove. Once the pointer moves past the system drag distance,
 * StartDrag supplies Format and Data, and DragDrop.DoDragDrop runs a blocking drag with the drag
 * handlers attached for its duration. During the drag, Dragging lets subscribers allow or refuse a
 * drop over the row under the pointer, a LineAdorner marks the entered row, and Drop reports that
 * row's data. Rows are found by hit-testing each generated row container.
 */
using TorriMex.Common.Controls.Proxies;
using TorriMex.Common.Utils;
using TorriMex.Common.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace TorriMex.Common.Controls.Extensibility
{
    /// <summary>
    /// Format is the DataObject format name; Dragging and Drop use it again to read the data back.
    /// </summary>
    public class OnStartDragEventArgs : EventArgs
    {
        public object Data { get; set; }
        public string Format { get; set; }
    }

    /// <summary>
    /// DestinationItem is null when no generated row contains the pointer.
    /// </summary>
    public class OnDropEventArgs : EventArgs
    {
        public OnDropEventArgs(object destinationItem, object data, DragDropKeyStates dragDropKeyStates)
        {
            this.DestinationItem = destinationItem;
            this.Data = data;
            this.DragDropKeyStates = dragDropKeyStates;
        }

        public DragDropKeyStates DragDropKeyStates { get; private set; }
        public object DestinationItem { get; private set; }
        public object Data { get; private set; }
    }

    /// <summary>
    /// Handlers receive the data read back with the Format given at StartDrag.
    /// </summary>
    public class OnDraggingEventArgs : EventArgs
    {
        public OnDraggingEventArgs(object destinationItem, object data, DragDropKeyStates dragDropKeyStates)
        {
            this.DestinationItem = destinationItem;
            this.Data = data;
            this.DragDropKeyStates = dragDropKeyStates;
        }

        /// <summary>
        /// IsDropAllowed starts as false, so a drop is refused unless some handler sets it to true.
        /// </summary>
        public bool IsDropAllowed { get; set; }
        public object Data { get; private set; }
        public object DestinationItem { get; private set; }
        public DragDropKeyStates DragDropKeyStates { get; private set; }
    }

    public class DataGridDragAndDropExtender : ElementExtenderBase<DataGrid>
    {
        /// <summary>
        /// This attached property is read on the grid itself. Its default is false, so
        /// drag-and-drop is off until it is set.
        /// </summary>
        public static readonly DependencyProperty IsDragAndDropSupportedProperty =
             DependencyProperty.RegisterAttached("IsDragAndDropSupported", typeof(bool), typeof(DataGridDragAndDropExtender), new UIPropertyMetadata(false));

        public static bool GetIsDragAndDropSupported(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsDragAndDropSupportedProperty);
        }

        public static void SetIsDragAndDropSupported(DependencyObject obj, bool value)
        {
            obj.SetValue(IsDragAndDropSupportedProperty, value);
        }

        /// <summary>
        /// IsDragging is true only while DoDragAndDrop runs, which stops PreviewMouseMove from
        /// starting a second drag.
        /// </summary>
        public static readonly DependencyProperty IsDraggingProperty =
            DependencyProperty.RegisterAttached("IsDragging", typeof(bool), typeof(DataGridDragAndDropExtender), new UIPropertyMetadata(false));

        public static bool GetIsDragging(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsDraggingProperty);
        }

        public static void SetIsDragging(DependencyObject obj, bool value)
        {
            obj.SetValue(IsDraggingProperty, value);
        }

        /// <summary>
        /// The position is taken with GetPosition(null), so it is relative to the root element,
        /// matching the move checks.
        /// </summary>
        public Point DragDropStartingPosition { get; set; }
        private DataGrid dataGrid;
        private string Format { get; set; }

        private object Data { get; set; }
        /// <summary>
        /// At most one adorner exists at a time, because SetDropIndication removes the previous one
        /// first.
        /// </summary>
        private LineAdorner DataGridRowLineAdorner;
        private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public event EventHandler<OnStartDragEventArgs> StartDrag;

        public event EventHandler<OnDropEventArgs> Drop;
        public event EventHandler<OnDraggingEventArgs> Dragging;

        protected override void Setup()
        {
            dataGrid = TargetElement;
            AddHandlers();
        }

        private void AddHandlers()
        {
            dataGrid.PreviewMouseLeftButtonDown += DataGrid_PreviewMouseLeftButtonDown;
        }

        protected override void Cleanup()
        {
            RemoveHandlers();
        }

        private void RemoveHandlers()
        {
            dataGrid.PreviewMouseLeftButtonDown -= DataGrid_PreviewMouseLeftButtonDown;
        }

        /// <summary>
        /// Returns true only while the left button is pressed and the ButtonBase ancestor that
        /// UIUtils.GetAncestor finds for the original source is a DataGridRowHeader.
        /// </summary>
        private bool IsMouseOnDataGridRowHeader(object sender, MouseEventArgs e)
        {
            bool isDataGridRowHeader = false;

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                var frameworkElement = e.OriginalSource as FrameworkElement;
                if (frameworkElement != null)
                {
                    ButtonBase buttonBase = UIUtils.GetAncestor<ButtonBase>(frameworkElement);
                    if (buttonBase is DataGridRowHeader)
                    {
                        isDataGridRowHeader = buttonBase is DataGridRowHeader;
                    }
                }
            }

            return isDataGridRowHeader;
        }

        private void DataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!IsMouseOnDataGridRowHeader(sender, e))
            {
                return;
            }

            if (!GetIsDragAndDropSupported(dataGrid))
            {
                return;
            }

            DragDropStartingPosition = e.GetPosition(null);
            // The handler is removed before it is added, so repeated presses never attach it
            // twice.
            SetPreviewMouseMove();

            var originalSource = (DependencyObject)e.OriginalSource;
            // The visual tree is walked up from the clicked element until a DataGridRow is
            // reached.
            while ((originalSource != null) && !(originalSource is DataGridRow))
            {
                originalSource = VisualTreeHelper.GetParent(originalSource);
            }

            if (originalSource is DataGridRow)
            {
                var dataGridRow = originalSource as DataGridRow;
                var item = dataGridRow.Item;

                // With exactly Ctrl or exactly Shift held, the grid handles the press as usual for
                // multi-selection. Otherwise the press is marked handled only on a row that is
                // already selected, so the selection survives for the drag, while a press on an
                // unselected row still selects it. The grid must implement
                // IDragAndDropSelectedItems, or the cast throws.
                if (Keyboard.Modifiers == ModifierKeys.Control || Keyboard.Modifiers == ModifierKeys.Shift)
                {
                    e.Handled = false;
                }
                else
                {
                    var items = ((IDragAndDropSelectedItems)dataGrid).GetSelectedItemsForMultiMark();
                    var isSelected = items.Contains(dataGridRow.Item);
                    e.Handled = isSelected;
                }
            }
        }

        private void SetPreviewMouseMove()
        {
            dataGrid.PreviewMouseMove -= DataGrid_PreviewMouseMove;
            dataGrid.PreviewMouseMove += DataGrid_PreviewMouseMove;
        }

        private void FreeDragAndDropInfo()
        {
            Format = null;
            Data = null;
            RemoveDropIndication();
        }

        private void DataGrid_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Moves that leave the row header are ignored, so a drag can start only while the
            // pointer is still over a row header.
            if (!IsMouseOnDataGridRowHeader(sender, e))
            {
                return;
            }

            if (e.LeftButton == MouseButtonState.Pressed && !GetIsDragging(dataGrid))
            {
                if (!GetIsDragAndDropSupported(dataGrid))
                {
                    return;
                }

                Point position = e.GetPosition(null);

                // The comparison is strict: if the press was at X 100 and the horizontal threshold
                // is 4, X 105 starts a drag but X 104 does not.
                if (Math.Abs(position.X - DragDropStartingPosition.X) > SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs(position.Y - DragDropStartingPosition.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    // No drag starts unless the pointer is over a generated row.
                    int rowIndex = GetRowIndexByPosition(e.GetPosition);
                    if (rowIndex < 0)
                    {
                        return;
                    }

                    if (dataGrid.Items[rowIndex] == null)
                    {
                        return;
                    }

                    // If nothing subscribes to StartDrag, no drag begins.
                    if (StartDrag != null)
                    {
                        OnStartDragEventArgs args = new OnStartDragEventArgs();
                        StartDrag(this, args);

                        Format = args.Format;
                        Data = args.Data;
                        // DoDragDrop returns only when the drag ends, so Format, Data and the
                        // adorner are cleared after the drop or cancel.
                        DoDragAndDrop();

                        FreeDragAndDropInfo();
                    }
                }
            }
        }

        private void DoDragAndDrop()
        {
            // The allowed effect is fixed when the drag starts: Ctrl alone gives Copy, and
            // anything else gives Move.
            DragDropEffects dragDropEffect = (Keyboard.Modifiers == ModifierKeys.Control) ? DragDropEffects.Copy : DragDropEffects.Move;

            // DragAndDropRemoveHandlers also detaches PreviewMouseMove, so the next drag needs a
            // new press on a row header.
            SetIsDragging(dataGrid, true);
            DragAndDropAddHandlers();

            var data = new DataObject(Format, Data);
            DragDrop.DoDragDrop(dataGrid, data, dragDropEffect);

            SetIsDragging(dataGrid, false);
            DragAndDropRemoveHandlers();
        }

        private void DragAndDropAddHandlers()
        {
            dataGrid.Drop += DataGrid_Drop;
            dataGrid.DragEnter += DataGrid_DragEnter;
            dataGrid.DragLeave += DataGrid_DragLeave;
            dataGrid.DragOver += DataGrid_DragOver;
            dataGrid.QueryContinueDrag += dataGrid_QueryContinueDrag;
        }

        private void DragAndDropRemoveHandlers()
        {
            dataGrid.Drop -= DataGrid_Drop;
            dataGrid.DragEnter -= DataGrid_DragEnter;
            dataGrid.DragLeave -= DataGrid_DragLeave;
            dataGrid.DragOver -= DataGrid_DragOver;
            dataGrid.QueryContinueDrag -= dataGrid_QueryContinueDrag;
            dataGrid.PreviewMouseMove -= DataGrid_PreviewMouseMove;
        }

        private void dataGrid_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // Escape cancels the drag; in every other case e.Action is left unchanged.
            if (e.EscapePressed)
            {
                e.Action = DragAction.Cancel;
            }
        }

        private void DataGrid_Drop(object sender, DragEventArgs e)
        {
            if (Drop != null)
            {
                int rowIndex = GetRowIndexByPosition(e.GetPosition);
                // When no row is under the pointer, the destination passed to Drop is null.
                OnDropEventArgs onDropEventArg = new OnDropEventArgs(rowIndex < 0 ? null : GetRowDataByRowIndex(rowIndex), e.Data.GetData(Format), e.KeyStates);
                Drop(this, onDropEventArg);
            }
        }

        private void DataGrid_DragEnter(object sender, DragEventArgs e)
        {
            // Entering a row moves the adorner to that row, re-evaluates whether a drop is
            // allowed, and scrolls the row into view.
            var dataGridRow = GetRowItemByPosition(e.GetPosition);

            if (dataGridRow != null)
            {
                SetDropIndication(dataGridRow);
                DataGrid_IsDropAllowed(sender, e);
                int rowIndex = GetRowIndexByPosition(e.GetPosition);
                dataGrid.ScrollIntoView(GetRowDataByRowIndex(rowIndex));
            }
        }

        private void DataGrid_DragLeave(object sender, DragEventArgs e)
        {
            RemoveDropIndication();
            // Leaving the grid removes the indication and asks again whether a drop is allowed.
            DataGrid_IsDropAllowed(sender, e);
        }

        private void DataGrid_DragOver(object sender, DragEventArgs e)
        {
            DataGrid_IsDropAllowed(sender, e);
        }

        private void SetDropIndication(DataGridRow dataGridRow)
        {
            if (dataGridRow != null)
            {
                RemoveDropIndication();
                DataGridRowLineAdorner = new LineAdorner(dataGridRow);
                AdornerLayer.GetAdornerLayer(dataGrid).Add(DataGridRowLineAdorner);
            }
        }

        private void RemoveDropIndication()
        {
            if (DataGridRowLineAdorner != null)
            {
                AdornerLayer.GetAdornerLayer(dataGrid).Remove(DataGridRowLineAdorner);
                DataGridRowLineAdorner = null;
            }
        }

        /// <summary>
        /// With no Dragging subscriber, or when no subscriber sets IsDropAllowed, the effect is set
        /// to None and the event is marked handled. When a drop is allowed, e.Effects keeps the
        /// value the drag system supplied.
        /// </summary>
        private void DataGrid_IsDropAllowed(object sender, DragEventArgs e)
        {
            if (Dragging != null)
            {
                int rowIndex = GetRowIndexByPosition(e.GetPosition);
                OnDraggingEventArgs args = new OnDraggingEventArgs(rowIndex < 0 ? null : GetRowDataByRowIndex(rowIndex), e.Data.GetData(Format), e.KeyStates);
                Dragging(this, args);
                if (args.IsDropAllowed)
                {
                    return;
                }
            }

            e.Effects = DragDropEffects.None;
            e.Handled = true;
        }

        /// <summary>
        /// Returns null until container generation is complete. ContainerFromIndex gives null for
        /// items without a realized container, so rows outside a virtualized view are skipped.
        /// </summary>
        private DataGridRow GetDataGridRow(int index)
        {
            if (dataGrid.ItemContainerGenerator.Status != GeneratorStatus.ContainersGenerated)
            {
                return null;
            }

            return dataGrid.ItemContainerGenerator.ContainerFromIndex(index) as DataGridRow;
        }

        /// <summary>
        /// Linear scan that returns the index of the first generated row whose bounds contain the
        /// point, or -1 if none does; the cost grows with the item count.
        /// </summary>
        private int GetRowIndexByPosition(GetPosition pos)
        {
            int rowIndex = -1;
            for (int i = 0; i < dataGrid.Items.Count; i++)
            {
                DataGridRow dataGridRow = GetDataGridRow(i);
                if (dataGridRow != null)
                {
                    if (GetMouseTargetRow(dataGridRow, pos))
                    {
                        rowIndex = i;
                        break;
                    }
                }
            }

            return rowIndex;
        }

        private DataGridRow GetRowItemByPosition(GetPosition position)
        {
            int rowIndex = GetRowIndexByPosition(position);

            if (rowIndex >= 0)
            {
                return GetDataGridRow(rowIndex);
            }

            return null;
        }

        /// <summary>
        /// Both the bounds and the pointer position are in the row's own coordinates, so the
        /// containment test needs no transform.
        /// </summary>
        private bool GetMouseTargetRow(Visual theTarget, GetPosition position)
        {
            Rect rect = VisualTreeHelper.GetDescendantBounds(theTarget);
            Point point = position((IInputElement)theTarget);
            return rect.Contains(point);
        }

        private object GetRowDataByRowIndex(int rowIndex)
        {
            object data = null;
            DataGridRow dataGridRow = GetDataGridRow(rowIndex);
            if (dataGridRow != null)
            {
                // Row items are cast to HierarchyItemView, so an item of any other type throws
                // InvalidCastException.
                data = ((HierarchyItemView)dataGridRow.Item).Data;
            }

            return data;
        }

        /// <summary>
        /// This delegate matches the GetPosition methods of both MouseEventArgs and DragEventArgs,
        /// so the same hit-testing serves mouse moves and drag events.
        /// </summary>
        public delegate Point GetPosition(IInputElement element);
    }
}
