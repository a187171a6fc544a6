using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using log4net;
using TorriMex.Common.Utils;

namespace TorriMex.Common.Controls
{
    /// <summary>
    /// Row container of MgDataGrid. A row whose template holds its own cells, instead of the
    /// grid's cells presenter, is a template row: the grid does not know its cells, so the row
    /// tracks its current cell, its editor and its edit state itself.
    /// </summary>
    public class MgDataGridRow : DataGridRow
    {
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(MgDataGridRow), new UIPropertyMetadata(false));

        private FrameworkElement activeEditor;
        private bool isHandlingEvents;

        public MgDataGridRow(MgDataGrid owner)
        {
            Owner = owner;
            RegisterEventHandlers();
        }

        #region Properties

        /// <summary>
        /// Gets the grid that created this row.
        /// </summary>
        public MgDataGrid Owner { get; private set; }

        /// <summary>
        /// A read-only row refuses to begin editing.
        /// </summary>
        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        /// <summary>
        /// True when the row's template has no cells presenter, so its cells are laid out by the
        /// template itself.
        /// </summary>
        public bool IsTemplateRow
        {
            get
            {
                ApplyTemplate();
                return this.GetVisualChild<DataGridCellsPresenter>() == null;
            }
        }

        /// <summary>
        /// True from BeginEditing until the row edit ends.
        /// </summary>
        public bool IsInEdit { get; private set; }

        /// <summary>
        /// Gets the focus manager of this row, from the grid's row focus manager provider. A grid
        /// without one gets the column driven provider.
        /// </summary>
        public IFocusManager FocusManager
        {
            get
            {
                if (Owner.RowFocusManagerProvider == null)
                {
                    Owner.RowFocusManagerProvider = new ColumnDrivenDataGridFocusManagerProvider(Owner);
                }
                return Owner.RowFocusManagerProvider.GetFocusManager(this);
            }
        }

        /// <summary>
        /// Gets the cell that holds the keyboard focus, or else the last cell that held it.
        /// </summary>
        public DataGridCell CurrentCell
        {
            get
            {
                var focused = Keyboard.FocusedElement as DependencyObject;
                var cell = focused == null ? null : focused.GetAncestor<DataGridCell>();
                if (cell != null && cell.GetAncestor<DataGridRow>() == this)
                {
                    LastCurrentCell = cell;
                }
                return LastCurrentCell;
            }
        }

        private DataGridCell LastCurrentCell { get; set; }

        /// <summary>
        /// Gets the element that edits the current cell while the row is in edit, or null.
        /// </summary>
        public FrameworkElement ActiveEditor
        {
            get
            {
                if (!IsTemplateRow && Owner.CurrentCell.Column != null && IsEditing)
                {
                    var cell = Owner.GetCurrentCell();
                    if (cell != null && cell.IsEditing)
                    {
                        return cell.Content as FrameworkElement;
                    }
                }
                return activeEditor;
            }
        }

        #endregion

        #region Cells

        /// <summary>
        /// Returns the index'th cell of the row in visual order, or null.
        /// </summary>
        public DataGridCell GetCellByIndex(int index)
        {
            ApplyTemplate();
            var cells = this.FindAllChildren<DataGridCell>().ToList();
            return (index >= 0 && index < cells.Count) ? cells[index] : null;
        }

        #endregion

        #region Editing

        /// <summary>
        /// Marks the row as in edit. The focused element of the row becomes the active editor.
        /// </summary>
        public void BeginEditing()
        {
            log.DebugLogMethod();
            IsInEdit = true;
            activeEditor = GetFocusedEditor();
        }

        /// <summary>
        /// Ends the edit of the current cell and discards its changes: the editor's bindings are
        /// reloaded from the source.
        /// </summary>
        public void CancelEdit()
        {
            log.DebugLogMethod();
            if (activeEditor != null)
            {
                UIUtils.UpdateBindingTargets(activeEditor, null);
            }
            activeEditor = null;
        }

        /// <summary>
        /// Ends the edit of the current cell, pushing the editor's value to the source.
        /// </summary>
        public void CommitCellEdit()
        {
            log.DebugLogMethod();
            if (activeEditor != null)
            {
                UIUtils.UpdateBoundSource(activeEditor);
            }
            activeEditor = null;
        }

        /// <summary>
        /// Ends the row edit, whether committed or cancelled.
        /// </summary>
        public void EndRowEdit(DataGridRowEditEndingEventArgs e)
        {
            log.DebugLogMethod(e.EditAction);
            IsInEdit = false;
            activeEditor = null;
        }

        private FrameworkElement GetFocusedEditor()
        {
            var focused = Keyboard.FocusedElement as FrameworkElement;
            if (focused != null && focused.GetAncestor<DataGridRow>() == this)
            {
                return focused;
            }
            return null;
        }

        #endregion

        #region Event handlers

        public void RegisterEventHandlers()
        {
            if (!isHandlingEvents)
            {
                PreviewGotKeyboardFocus += Row_PreviewGotKeyboardFocus;
                isHandlingEvents = true;
            }
        }

        public void UnregisterEventHandlers()
        {
            PreviewGotKeyboardFocus -= Row_PreviewGotKeyboardFocus;
            isHandlingEvents = false;
        }

        /// <summary>
        /// While a template row is in edit, the element that takes the focus inside a cell becomes
        /// the active editor.
        /// </summary>
        private void Row_PreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var newFocus = e.NewFocus as FrameworkElement;
            if (newFocus == null)
            {
                return;
            }

            var cell = newFocus.GetAncestor<DataGridCell>();
            if (cell != null)
            {
                LastCurrentCell = cell;
                if (IsInEdit && IsTemplateRow && newFocus != cell)
                {
                    activeEditor = newFocus;
                }
            }
        }

        #endregion
    }
}
