/*
 * A WPF DataGrid whose editing, keyboard navigation and focus all follow the current item of its
 * collection view. Moving the current item raises CurrentChanging, where any open edit is
 * committed and the move is canceled if that fails. It then raises CurrentChanged, which starts a
 * 50 ms debounced focus pass that scrolls to the current row, selects it, focuses it and may begin
 * editing. Whether editing begins is decided by an EditModeManager strategy chosen through
 * EditMode, which also gates the BeginEdit command. Rows are MgDataGridRow containers: template
 * rows skip base DataGrid editing and drive the IEditableCollectionView directly, while ordinary
 * rows go through the base commands inside a retry loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using log4net;
using log4net.Core;
using TorriMex.Common.Controls.Extensibility;
using TorriMex.Common.Utils;
using TorriMex.Common.ViewModel;
using ILog = log4net.ILog;
using NotifyCollectionChangedEventArgs = System.Collections.Specialized.NotifyCollectionChangedEventArgs;

namespace TorriMex.Common.Controls
{
    public class MgDataGrid : DataGrid, IDragAndDropSelectedItems
    {
        private static readonly ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Keys that only act as modifiers. OnPreviewKeyDown writes its per-key log lines only for
        /// keys not in this list.
        /// </summary>
        private static readonly Key[] UnprintableKeys =
            new[] { Key.System, Key.LeftAlt, Key.RightAlt, Key.LeftCtrl, Key.RightCtrl, Key.LeftShift, Key.RightShift };

        /// <summary>
        /// The constructor binds this command. Executing it queues a move to the row's first field,
        /// which runs at the end of the next focus pass.
        /// </summary>
        public static RoutedCommand MoveToFirstCell = new RoutedCommand("MoveToFirstCell", typeof(MgDataGrid));
        public static RoutedCommand MoveToLastCell = new RoutedCommand("MoveToLastCell", typeof(MgDataGrid));

        /// <summary>
        /// Attached flag, false by default, set on an editor element. CommitDataRefreshingField
        /// reads it from the row's ActiveEditor to choose the commit path that can survive a reload
        /// of the items.
        /// </summary>
        public static readonly DependencyProperty UpdateWillRefreshDataProperty =
            DependencyProperty.RegisterAttached("UpdateWillRefreshData", typeof(bool), typeof(MgDataGrid), new UIPropertyMetadata(false));

        /// <summary>
        /// Attached to a column. GetCellFocusManager reads it to get the focus manager for a cell
        /// in that column.
        /// </summary>
        public static readonly DependencyProperty FocusManagerProviderProperty =
            DependencyProperty.RegisterAttached("FocusManagerProvider", typeof(IFocusManagerProvider), typeof(MgDataGrid));

        /// <summary>
        /// A null element reads as false, so callers can pass an ActiveEditor that may be null
        /// without checking it first.
        /// </summary>
        public static bool GetUpdateWillRefreshData(DependencyObject obj)
        {
            if (obj == null)
            {
                return false;
            }

            return (bool)obj.GetValue(MgDataGrid.UpdateWillRefreshDataProperty);
        }

        public static void SetUpdateWillRefreshData(DependencyObject obj, bool value)
        {
            obj.SetValue(MgDataGrid.UpdateWillRefreshDataProperty, value);
        }

        public static void SetFocusManagerProvider(DataGridColumn column, IFocusManagerProvider value)
        {
            column.SetValue(MgDataGrid.FocusManagerProviderProperty, value);
        }

        public static IFocusManagerProvider GetFocusManagerProvider(DataGridColumn column)
        {
            return (IFocusManagerProvider)column.GetValue(FocusManagerProviderProperty);
        }

        /// <summary>
        /// Reflects the current row container's IsEditing. It is false when there is no current
        /// item or when the container for the current position is not generated, for example a row
        /// that is virtualized out.
        /// </summary>
        public bool IsInEdit
        {
            get
            {
                return CurrentRow?.IsEditing ?? false;
            }
        }

        /// <summary>
        /// The Items collection seen as an IEditableCollectionView. EditItem, CommitEdit and
        /// CancelEdit on it run the collection view's edit transaction for the item, apart from the
        /// DataGrid's own cell and row editing.
        /// </summary>
        private System.ComponentModel.IEditableCollectionView EditableItems
        {
            get
            {
                return Items;
            }
        }

        /// <summary>
        /// The container at Items.CurrentPosition. It is null when the position is before the first
        /// item or when no container exists for it. The cast holds because
        /// GetContainerForItemOverride creates only MgDataGridRow.
        /// </summary>
        public MgDataGridRow CurrentRow
        {
            get
            {
                if (Items.CurrentPosition < 0)
                    return null;

                return (MgDataGridRow)ItemContainerGenerator.ContainerFromIndex(Items.CurrentPosition);
            }
        }

        /// <summary>
        /// Returns -1 until Loaded has found the ScrollViewer. Otherwise it is the viewport height
        /// truncated to int, which the page keys use as a row count.
        /// </summary>
        public int RowsPerPage
        {
            get
            {
                if (scrollViewer == null)
                    return -1;

                return (int)scrollViewer.ViewportHeight;
            }
        }

        /// <summary>
        /// Found once in MgDataGrid_Loaded. IsCurrentItemOnScreen treats it as "on screen" while it
        /// is still null.
        /// </summary>
        private ScrollViewer scrollViewer;
        /// <summary>
        /// Set only during the main part of MoveFocusToCurrentItem. UpdateFocus returns early while
        /// it is set, so code run by a focus pass cannot schedule another pass.
        /// </summary>
        private bool inFocusUpdate;
        /// <summary>
        /// Created disabled. RestartTimer arms it and the first tick stops it again, so a burst of
        /// UpdateFocus calls leads to a single focus pass.
        /// </summary>
        private DispatcherTimer focusUpdateTimer;
        /// <summary>
        /// Actions run first in, first out at the end of a focus pass that finds the current item
        /// on screen.
        /// </summary>
        private readonly Queue<Action> postFocusActions = new Queue<Action>();

        /// <summary>
        /// Used only by Alt+Down and Alt+Up to jump between groups of Items.
        /// </summary>
        public IGroupsNavigator GroupsNavigator { get; set; }

        private EditModeManager editModeManager;
        /// <summary>
        /// Set by OnItemsChanged when the items are reset, and cleared at the start of
        /// CommitDataRefreshingField. InvokeBaseCommitEdit reads it to cancel instead of commit
        /// when the data was reloaded during the commit.
        /// </summary>
        private bool dataWasRefreshed;

        private DataGridEditMode editMode;

        /// <summary>
        /// Replaces the edit-mode strategy. The old manager is detached before the new one is
        /// attached to this grid. Most of the grid calls editModeManager without a null check, so a
        /// manager is expected to exist.
        /// </summary>
        public DataGridEditMode EditMode
        {
            get { return editMode; }
            set
            {
                editMode = value;
                // Detaching clears the old manager's back reference. Its state is not carried over
                // to the new manager.
                if (editModeManager != null)
                {
                    editModeManager.ManagedDataGrid = null;
                }

                switch (value)
                {
                    case DataGridEditMode.SingleRowEditing:
                        editModeManager = new SingleRowEditingMode();
                        break;

                    case DataGridEditMode.PersistentEditing:
                        editModeManager = new PersistentEditingMode();
                        break;

                    case DataGridEditMode.AlwaysEditing:
                        editModeManager = new AlwaysEditingMode();
                        break;

                    default:
                        editModeManager = null;
                        break;
                }

                // The ManagedDataGrid setter handles a grid that already holds a manager before it
                // stores the reference.
                if (editModeManager != null)
                {
                    editModeManager.ManagedDataGrid = this;
                }
            }
        }

        public IFocusManagerProvider RowFocusManagerProvider { get; set; }

        /// <summary>
        /// Cleared by StopEditing, CancelEdit and EndCellContentEdit once a cell's pending content
        /// is settled.
        /// </summary>
        public bool CurrentCellIsDirty { get; set; }

        /// <summary>
        /// The order matters: defaults first, then the Loaded hook, then a SingleRowEditing
        /// manager, so a manager exists before any currency or focus handler can run.
        /// </summary>
        public MgDataGrid()
        {
            SetDefaultBahavior();

            this.Loaded += MgDataGrid_Loaded;
            EditMode = DataGridEditMode.SingleRowEditing;

            this.CommandBindings.Add(new CommandBinding(
                MoveToFirstCell,
                MoveToFirstCell_Executed));

            // Ticks at Render priority on this grid's dispatcher. It starts disabled and is armed
            // only by RestartTimer.
            focusUpdateTimer = new DispatcherTimer(
                TimeSpan.FromMilliseconds(50),
                DispatcherPriority.Render, FocusUpdateCallback,
                Dispatcher) { IsEnabled = false };
        }

        /// <summary>
        /// Runs once. It finds the ScrollViewer that RowsPerPage and the on-screen checks need,
        /// subscribes to currency events, and then unsubscribes itself.
        /// </summary>
        private void MgDataGrid_Loaded(object sender, RoutedEventArgs e)
        {
            scrollViewer = this.GetVisualChild<ScrollViewer>();

            RegisterEventHandlers();
            Loaded -= MgDataGrid_Loaded;
        }

        /// <summary>
        /// Each call adds one more subscription. Calls must pair with UnregisterEventHandlers, or
        /// the handlers run more than once per currency change.
        /// </summary>
        public void RegisterEventHandlers()
        {
            Items.CurrentChanging += Items_CurrentChanging;
            Items.CurrentChanged += Items_CurrentChanged;
        }

        /// <summary>
        /// Removes the currency handlers and also asks every MgDataGridTemplateColumnSingleColumn
        /// column to remove its own handlers.
        /// </summary>
        public virtual void UnregisterEventHandlers()
        {
            Items.CurrentChanging -= Items_CurrentChanging;
            Items.CurrentChanged -= Items_CurrentChanged;

            foreach (MgDataGridTemplateColumnSingleColumn col in Columns.OfType<MgDataGridTemplateColumnSingleColumn>())
            {
                col.UnregisterEventHandlers();
            }
        }

        public void UnregisterRowEventHandlers()
        {
            if (CurrentRow != null)
            {
                CurrentRow.UnregisterEventHandlers();
            }
        }

        /// <summary>
        /// Runs before the current item moves. It lets the manager record state while IsInEdit
        /// still reflects the old row, and then tries to close the edit.
        /// </summary>
        private void Items_CurrentChanging(object sender, CurrentChangingEventArgs e)
        {
            // This call comes first because PersistentEditingMode reads IsInEdit here, and the
            // commits below may end the edit.
            editModeManager.CurrentChanging();
            log.DebugFormat("Current item of {0} is changing", this);
            if (IsInEdit)
            {
                // The cell is committed without leaving edit mode so its pending value reaches the
                // row. The row commit then decides the outcome: if it fails, the move is canceled
                // and the user stays on the unfinished row.
                CommitEdit(DataGridEditingUnit.Cell, false);
                e.Cancel = !CommitEdit(DataGridEditingUnit.Row, true);
            }

            // Gives the manager a chance to restore its begin-edit flag, because no CurrentChanged
            // will follow a canceled move.
            if (e.Cancel)
            {
                editModeManager.CurrentChangingCanceled();
            }

            log.Debug("e.Cancel = " + e.Cancel);
        }

        /// <summary>
        /// After a move the manager updates its flag before UpdateFocus arms the timer, so the
        /// focus pass that follows sees the new value.
        /// </summary>
        private void Items_CurrentChanged(object sender, EventArgs e)
        {
            editModeManager.CurrentChanged();
            log.DebugFormat("Current item of {0} was changed to {1}, position {2}", this, Items.CurrentItem, Items.CurrentPosition);
            UpdateFocus();
        }

        /// <summary>
        /// Runs an action that moves focus inside the row without losing edit mode. It commits
        /// first, runs the action, then reopens editing. If the commit fails it returns false and
        /// the action never runs. When the grid is not editing, the action simply runs.
        /// </summary>
        private bool InvokeWithEditControl(Action action)
        {
            bool formInEdit = IsInEdit;
            if (formInEdit && !CommitEdit())
            {
                return false;
            }

            action();

            if (formInEdit)
            {
                BeginEdit();
            }

            return true;
        }

        /// <summary>
        /// The dirty flag is cleared even when nothing is being edited, in which case the result is
        /// true. Otherwise the result is whatever CommitRowEdit returns for the current row.
        /// </summary>
        public bool StopEditing(bool forceUpdate = false)
        {
            CurrentCellIsDirty = false;

            if (!IsInEdit)
            {
                return true;
            }

            // With forceUpdate set, the row's ActiveEditor is passed to UIUtils.UpdateBoundSource
            // before the row commit.
            if (CurrentRow != null && forceUpdate)
            {
                UIUtils.UpdateBoundSource(CurrentRow.ActiveEditor);
            }

            return CommitRowEdit(CurrentRow);
        }

        /// <summary>
        /// Ends any current edit by canceling or committing, and returns a handle for a using
        /// block. Any other exitEditAction value leaves the edit open. Nothing here reopens editing
        /// directly.
        /// </summary>
        public IDisposable PauseEditing(DataGridEditAction exitEditAction)
        {
            if (IsInEdit)
            {
                switch (exitEditAction)
                {
                    case DataGridEditAction.Cancel:
                        CancelEdit();
                        break;

                    case DataGridEditAction.Commit:
                        // Force commitment of edited cell (text changes are not committed yet)
                        CommitEdit(DataGridEditingUnit.Cell, false);
                        CommitEdit(DataGridEditingUnit.Row, true);
                        break;
                }
            }

            // Disposing the handle schedules a focus pass. Whether editing resumes after it
            // depends on the edit-mode manager's flag at that time.
            return new DisposalActionCaller(
                () =>
                {
                    UpdateFocus();
                });
        }

        /// <summary>
        /// The base raises BeginningEdit only when the row is not already editing. The row is told
        /// to begin editing unless a handler canceled.
        /// </summary>
        protected override void OnBeginningEdit(DataGridBeginningEditEventArgs e)
        {
            log.DebugLogMethod();
            if (!IsInEdit)
            {
                base.OnBeginningEdit(e);
            }

            if (!e.Cancel)
            {
                CurrentRow.BeginEditing();
            }
        }

        /// <summary>
        /// After the base raises CellEditEnding, the row is told to cancel or commit its cell,
        /// unless a handler canceled. CommitDataRefreshingField and the template-row command paths
        /// reach the row through this override.
        /// </summary>
        protected override void OnCellEditEnding(DataGridCellEditEndingEventArgs e)
        {
            log.DebugLogMethod(e.EditAction);

            base.OnCellEditEnding(e);

            if (!e.Cancel)
            {
                if (e.EditAction == DataGridEditAction.Cancel)
                {
                    CurrentRow.CancelEdit();
                }
                else
                {
                    CurrentRow.CommitCellEdit();
                }
            }
        }

        /// <summary>
        /// Does nothing at all when the grid is not editing, so callers such as CommitRowEdit then
        /// see an args object that was never canceled.
        /// </summary>
        protected override void OnRowEditEnding(DataGridRowEditEndingEventArgs e)
        {
            log.DebugLogMethod();

            if (IsInEdit)
            {
                base.OnRowEditEnding(e);

                if (!e.Cancel)
                {
                    CurrentRow.EndRowEdit(e);
                }
            }
        }

        /// <summary>
        /// The public way to start editing. It works only once the grid is loaded and passes null
        /// activation args to the overload.
        /// </summary>
        public bool BeginEdit()
        {
            log.Debug("Beginning edit");
            LogCurrentState(Level.Finer, "Status before BeginEdit()");

            if (IsLoaded)
            {
                RoutedEventArgs activationEventArgs = null;
                // CanBeginEditing refuses while preventBeginEdit is set, and this using block is
                // the window that clears it. The BeginEdit command succeeds only inside it.
                using (editModeManager.AllowBeginEdit())
                {
                    BeginEdit(activationEventArgs);
                }

                // Reports only that the grid was loaded. The inner BeginEdit result is not passed
                // on.
                return true;
            }
            else
            {
                log.Debug("Table is not yet loaded.");
            }

            return false;
        }

        /// <summary>
        /// Read-only grids and any exception give false. A template row that is not yet editing
        /// gets BeginEditCommand executed on the row element, if the command can run. Other rows
        /// use DataGrid.BeginEdit.
        /// </summary>
        public bool BeginEdit(RoutedEventArgs editingEventArgs)
        {
            log.DebugLogMethod();

            try
            {
                if (!IsReadOnly)
                {
                    bool editAllowed = false;

                    if (CurrentRow != null && CurrentRow.IsTemplateRow)
                    {
                        if (!CurrentRow.IsInEdit)
                        {
                            if (BeginEditCommand.CanExecute(editingEventArgs, CurrentRow))
                            {
                                BeginEditCommand.Execute(editingEventArgs, CurrentRow);
                                editAllowed = true;
                            }
                        }
                    }
                    else
                    {
                        log.Debug("Calling base.BeginEdit()");
                        editAllowed = base.BeginEdit(editingEventArgs);
                        log.Debug("Result of BeginEdit() is " + editAllowed);
                    }

                    return editAllowed;
                }
            }
            catch (Exception x)
            {
                log.Debug("Failed beginning edit: " + x.Message);
                return false;
            }

            return false;
        }

        /// <summary>
        /// The manager gate comes first. It fails when CurrentRow is null, so the IsTemplateRow
        /// read in the next branch only happens when a row is present. Template rows accept any
        /// request that passes the gate.
        /// </summary>
        protected override void OnCanExecuteBeginEdit(CanExecuteRoutedEventArgs e)
        {
            log.DebugLogMethod();

            if (editModeManager.CanBeginEditing == false)
            {
                e.CanExecute = false;
            }
            else if (CurrentRow.IsTemplateRow)
            {
                e.CanExecute = true;
            }
            else
            {
                base.OnCanExecuteBeginEdit(e);
            }

            log.Debug("Can execute begin edit = " + e.CanExecute);
        }

        /// <summary>
        /// Template rows go through BeginRowEdit. Other rows run the base command through Try with
        /// up to 10 attempts. InvokeBaseBeginEdit always reports Executed, so further attempts
        /// happen only after an exception.
        /// </summary>
        protected override void OnExecutedBeginEdit(ExecutedRoutedEventArgs e)
        {
            object param = null;
            if (e != null)
            {
                param = e.Parameter;
            }

            log.DebugLogMethod(param);

            // Pushes a log4net nested diagnostic context, so log lines written during the call
            // carry the parameter. It is popped when the using block ends.
            using (NDC.Push("BeginEdit(" + param + ")"))
            {
                if (CurrentRow.IsTemplateRow)
                {
                    BeginRowEdit(CurrentRow, e);
                }
                else
                {
                    Try(
                        10,
                        () => InvokeBaseBeginEdit(e),
                        HandleBeginEditException,
                        FinalizeBeginEdit);
                }
            }
        }

        /// <summary>
        /// Lets a Try action ask for another attempt without throwing.
        /// </summary>
        private enum TryActionResult { Executed, Retry }

        private TryActionResult InvokeBaseBeginEdit(ExecutedRoutedEventArgs e)
        {
            LogCurrentState(Level.Finer, "State before base.OnExecutedBeginEdit()");

            base.OnExecutedBeginEdit(e);

            LogCurrentState(Level.Finer, "State after base.OnExecutedBeginEdit()");

            return TryActionResult.Executed;
        }

        /// <summary>
        /// Called for each failed attempt. It turns the current cell's IsEditing back off so the
        /// next attempt starts from a cell that is not editing. Any error from that reset is
        /// ignored.
        /// </summary>
        private void HandleBeginEditException(Exception ex)
        {
            log.Error("Failed beginning edit.", ex);

            DataGridCell curCell = GetCurrentCell();

            if (curCell != null)
            {
                try
                {
                    curCell.IsEditing = false;
                }
                catch
                {
                }
            }
        }

        private void FinalizeBeginEdit()
        {
            LogCurrentState(Level.Finer, "State on FinalizeBeginEdit():");
        }

        /// <summary>
        /// Starts a template row edit without DataGrid cell machinery. It raises BeginningEdit with
        /// no column, and stops with false if a handler cancels; otherwise the row's item enters
        /// the collection view's edit.
        /// </summary>
        protected virtual bool BeginRowEdit(MgDataGridRow row, RoutedEventArgs originalEventArgs)
        {
            DataGridBeginningEditEventArgs args = new DataGridBeginningEditEventArgs(null, row, originalEventArgs);
            OnBeginningEdit(args);
            if (args.Cancel)
            {
                return false;
            }

            // Opens the collection view transaction. CommitRowEdit or CancelRowEdit later closes
            // it with CommitEdit or CancelEdit.
            EditableItems.EditItem(row.Item);

            return true;
        }

        /// <summary>
        /// True when there is nothing to commit or the grid is read-only. Template rows execute
        /// CommitEditCommand themselves, and other rows forward to DataGrid.CommitEdit.
        /// </summary>
        public bool CommitEdit()
        {
            log.DebugLogMethod();
            if (!IsInEdit || IsReadOnly)
            {
                return true;
            }

            // With an active editor only the cell is committed. Without one the whole row is
            // committed through the row element.
            if (CurrentRow.IsTemplateRow)
            {
                log.Debug("Starting template row commitment.");
                DataGridEditingUnit editingUnit = DataGridEditingUnit.Cell;
                IInputElement editingElement = CurrentRow.ActiveEditor;
                if (editingElement == null)
                {
                    editingElement = CurrentRow;
                    editingUnit = DataGridEditingUnit.Row;
                }

                CommitEditCommand.Execute(editingUnit, editingElement);

                // Success means the row's current cell has left edit mode after the command ran.
                return !CurrentRow.CurrentCell.IsEditing;
            }
            else
            {
                log.Debug("Forwarding to DataGrid.CommitEdit()");
                return base.CommitEdit();
            }
        }

        /// <summary>
        /// Both the grid's IsInEdit, which reads the row's IsEditing, and the row's own IsInEdit
        /// must hold. The first test short-circuits when there is no current row.
        /// </summary>
        protected override void OnCanExecuteCommitEdit(CanExecuteRoutedEventArgs e)
        {
            log.DebugLogMethod();
            LogCurrentState(Level.Finer, "State before CommitEdit():");

            if (!IsInEdit || !CurrentRow.IsInEdit)
            {
                e.CanExecute = false;
            }
            else if (CurrentRow.IsTemplateRow)
            {
                e.CanExecute = true;
            }
            else
            {
                base.OnCanExecuteCommitEdit(e);
            }

            log.DebugFormat("CanExecute = {0}", e.CanExecute);
        }

        /// <summary>
        /// Template rows commit by raising a Commit cell-ending for the active editor, with no
        /// row-level step. Other rows run the base commit through Try with up to 10 attempts, and
        /// its result is not used.
        /// </summary>
        protected override void OnExecutedCommitEdit(ExecutedRoutedEventArgs e)
        {
            log.DebugLogMethod(e.Parameter.ToString());
            object param = null;
            if (e != null)
            {
                param = e.Parameter;
            }

            using (NDC.Push("CommitEdit(" + param + ")"))
            {
                if (CurrentRow.IsTemplateRow)
                {
                    if (CurrentRow.ActiveEditor != null)
                    {
                        // Apply the edit to EditingData
                        DataGridCellEditEndingEventArgs args = new DataGridCellEditEndingEventArgs(null, CurrentRow, CurrentRow.ActiveEditor, DataGridEditAction.Commit);
                        OnCellEditEnding(args);
                    }
                }
                else
                {
                    Try(
                        10,
                        () => InvokeBaseCommitEdit(e),
                        HandleCommitException,
                        FinalizeCommit);
                }
            }
        }

        /// <summary>
        /// One commit attempt. The refreshing-editor path runs first. If the items were reset while
        /// it ran, the base cancel runs instead of the base commit, because the edited row belongs
        /// to data that has been replaced.
        /// </summary>
        private TryActionResult InvokeBaseCommitEdit(ExecutedRoutedEventArgs e)
        {
            bool commitFailed = false;

            CommitDataRefreshingField(ref commitFailed);

            if (dataWasRefreshed)
            {
                base.OnExecutedCancelEdit(e);
            }
            else
            {
                base.OnExecutedCommitEdit(e);
            }

            // A row-unit commit that leaves the row editing asks Try for another attempt. For
            // example, a row that stays in edit through all 10 attempts makes Try return false.
            if ((DataGridEditingUnit)e.Parameter == DataGridEditingUnit.Row && CurrentRow.IsEditing)
            {
                log.Warn("Current Row is still editing.");
                return TryActionResult.Retry;
            }

            return TryActionResult.Executed;
        }

        private void HandleCommitException(Exception ex)
        {
            log.Error("Failed committing edit.", ex);
            LogCurrentState(Level.Finer, "State after CommitEdit() failed:");
        }

        private void FinalizeCommit()
        {
            LogCurrentState(Level.Finer, "State after CommitEdit():");
        }

        /// <summary>
        /// Full row commit. The cell content is committed first, then the DataGrid row edit, and a
        /// failure at either step stops the commit with false. Next comes the row-ending event,
        /// which may cancel. The collection view commit is the last step.
        /// </summary>
        /// <summary>
        /// Commits the edit of the current row.
        /// </summary>
        public bool CommitRowEdit()
        {
            return CommitRowEdit(CurrentRow);
        }

        /// <summary>
        /// When the grid is not editing, the cell and row commit steps are skipped. OnRowEditEnding
        /// then does nothing, so the method goes straight to committing the collection view and
        /// returns true.
        /// </summary>
        protected virtual bool CommitRowEdit(MgDataGridRow row)
        {
            log.DebugLogMethod();
            if (IsInEdit)
            {
                if (!EndCellContentEdit())
                {
                    return false;
                }

                // The cell content is settled by EndCellContentEdit first, and this commits the
                // DataGrid row edit and leaves editing mode.
                if (!CommitEdit(DataGridEditingUnit.Row, true))
                {
                    return false;
                }
            }

            DataGridRowEditEndingEventArgs args = new DataGridRowEditEndingEventArgs(row, DataGridEditAction.Commit);
            OnRowEditEnding(args);
            if (args.Cancel)
            {
                return false;
            }

            // Closes the collection view transaction that EditItem opened.
            EditableItems.CommitEdit();

            return true;
        }

        /// <summary>
        /// Handles commits from editors marked with UpdateWillRefreshData, whose value can reload
        /// the items. It returns true when it took that path and false when the editor is unmarked
        /// or missing. commitFailed is set only when the cell-ending step is canceled.
        /// </summary>
        public bool CommitDataRefreshingField(ref bool commitFailed)
        {
            dataWasRefreshed = false;

            // The element passed to UpdateRowBindings is the editor itself, so the rest of the
            // row's bindings are updated around it.
            if (GetUpdateWillRefreshData(CurrentRow.ActiveEditor))
            {
                // Saved because a reload can move the current item. It is restored after the
                // ending events.
                int currPosition = Items.CurrentPosition;
                UpdateRowBindings(CurrentRow, CurrentRow.ActiveEditor);
                DataGridRowEditEndingEventArgs rowEndingArgs = new DataGridRowEditEndingEventArgs(CurrentRow, DataGridEditAction.Commit);
                OnRowEditEnding(rowEndingArgs);
                DataGridCellEditEndingEventArgs cellEndingArgs = new DataGridCellEditEndingEventArgs(null, CurrentRow, CurrentRow.ActiveEditor, DataGridEditAction.Commit);
                OnCellEditEnding(cellEndingArgs);
                if (cellEndingArgs.Cancel)
                {
                    commitFailed = true;
                }

                // Restores the saved position. For example, an edit at position 4 stays at
                // position 4 even if a reset moved the current item to 0.
                Items.MoveCurrentToPosition(currPosition);

                // Runs the focus pass at once rather than through the timer, so the row container
                // and focus match the restored position before the edit state is checked.
                UpdateFocusImmediately();
                // If the row still edits and no reset happened, the item is put back into the
                // collection view's edit, because the ending events above closed the previous
                // transaction.
                if (CurrentRow.IsEditing && !dataWasRefreshed)
                {
                    EditableItems.EditItem(Items.CurrentItem);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// The same gating as for commit: the grid and its row must both be editing, template rows
        /// always pass, and other rows defer to the base.
        /// </summary>
        protected override void OnCanExecuteCancelEdit(CanExecuteRoutedEventArgs e)
        {
            log.DebugLogMethod();

            if (!IsInEdit || !CurrentRow.IsInEdit)
            {
                e.CanExecute = false;
            }
            else if (CurrentRow.IsTemplateRow)
            {
                e.CanExecute = true;
            }
            else
            {
                base.OnCanExecuteCancelEdit(e);
            }

            log.DebugFormat("CanExecute = {0}", e.CanExecute);
        }

        /// <summary>
        /// Template rows raise a Cancel cell-ending for the active editor, then cancel the
        /// collection view edit. Other rows run the base cancel, ignoring any exception, and then
        /// cancel the collection view edit themselves.
        /// </summary>
        protected override void OnExecutedCancelEdit(ExecutedRoutedEventArgs e)
        {
            log.DebugLogMethod();
            if (CurrentRow.IsTemplateRow)
            {
                if (CurrentRow.ActiveEditor != null)
                {
                    DataGridCellEditEndingEventArgs args = new DataGridCellEditEndingEventArgs(null, CurrentRow, CurrentRow.ActiveEditor, DataGridEditAction.Cancel);
                    OnCellEditEnding(args);
                }

                CancelRowEdit(CurrentRow);
            }
            else
            {
                try
                {
                    base.OnExecutedCancelEdit(e);
                }
                catch
                {
                }

                EditableItems.CancelEdit();
            }
        }

        /// <summary>
        /// A template row cancel has no DataGrid row state to undo, only the collection view
        /// transaction.
        /// </summary>
        protected virtual bool CancelRowEdit(MgDataGridRow row)
        {
            log.DebugLogMethod();
            EditableItems.CancelEdit();
            return true;
        }

        /// <summary>
        /// Grid defaults: no add, delete, row resize or sorting by the user, columns only as
        /// declared, and extended selection.
        /// </summary>
        private void SetDefaultBahavior()
        {
            HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            SelectionMode = DataGridSelectionMode.Extended;
            CanUserAddRows = false;
            CanUserDeleteRows = false;
            CanUserResizeRows = false;
            CanUserSortColumns = false;
            AutoGenerateColumns = false;
            // The whole class relies on this: with selection synchronized to Items.CurrentItem,
            // clicks and SelectedIndex changes move the current item and so go through the
            // currency handlers.
            base.IsSynchronizedWithCurrentItem = true;
        }

        /// <summary>
        /// Every row container is an MgDataGridRow that knows this grid, which is what makes the
        /// casts in CurrentRow and GetCell hold.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            log.LogMessage(Level.Finer, "Creating a new row container");
            return new MgDataGridRow(this);
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            log.LogMessage(Level.Finer, "Preparing row container {0} for item {1}", element.GetHashCode(), item);
            // After the base prepares the row, its BindingGroup is passed to the Log extension.
            base.PrepareContainerForItemOverride(element, item);
            ((DataGridRow)element).BindingGroup.Log(log);
        }

        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            log.LogMessage(Level.Finer, "Clearing row container {0} for item {1}", element.GetHashCode(), item);
            // After the base clears the row, its BindingGroup's binding expressions are removed,
            // so a container that is cleared or reused keeps none from its previous item.
            base.ClearContainerForItemOverride(element, item);
            ((DataGridRow)element).BindingGroup.BindingExpressions.Clear();
        }

        /// <summary>
        /// When keyboard focus enters the grid, a focus pass is requested without scrolling. If the
        /// current row is off screen, no pass is scheduled and the view stays where it is.
        /// </summary>
        protected override void OnIsKeyboardFocusWithinChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnIsKeyboardFocusWithinChanged(e);

            if ((bool)e.NewValue)
            {
                log.DebugFormat("Keyboard focus is now within DataGrid {0}", this);
                UpdateFocus(false);
            }
        }

        /// <summary>
        /// Focus is queued at Render priority on the calling thread's dispatcher and happens only
        /// if focus is not already inside the grid. The scrolling focus pass is armed at once.
        /// </summary>
        public void TakeKeyboardFocus()
        {
            Dispatcher.CurrentDispatcher.BeginInvoke((Action)(() =>
            {
                if (!IsKeyboardFocusWithin)
                {
                    Focus();
                }
            }), DispatcherPriority.Render);

            UpdateFocus();
        }

        /// <summary>
        /// Requests a debounced focus pass that scrolls to the current item.
        /// </summary>
        public void UpdateFocus()
        {
            UpdateFocus(true);
        }

        /// <summary>
        /// Takes the same path as UpdateFocus(). Whether editing begins is decided by the manager's
        /// ShouldBeginEditAfterFocusUpdate when the pass runs.
        /// </summary>
        public void UpdateFocusAndBeginEditing()
        {
            UpdateFocus(true);
        }


        // Sets the focus by scrolling to the current cell
        protected void UpdateFocus(bool scrollToItem)
        {
            log.DebugLogMethod(scrollToItem);

            // Returns while a focus pass is running, so a pass cannot schedule another pass.
            if (inFocusUpdate)
            {
                log.Debug("Already in focus update: action canceled.");
                return;
            }

            // With no current item, the first item is made current. That raises the currency
            // events, and their CurrentChanged handler also calls UpdateFocus.
            if (Items.CurrentItem == null)
            {
                Items.MoveCurrentToFirst();
            }

            // The timer is armed only when there is an item and it is either visible or scrolling
            // was asked for. For example, UpdateFocus(false) with the current row scrolled away
            // schedules nothing.
            if (Items.CurrentItem != null && (IsCurrentItemOnScreen || scrollToItem))
            {
                RestartTimer(focusUpdateTimer);
            }
        }

        private void FocusUpdateCallback(object sender, EventArgs args)
        {
            UpdateFocusImmediately();
        }

        /// <summary>
        /// Cancels any pending tick and scrolls the current item into view. It then waits for
        /// MoveFocusToCurrentItem at Loaded priority, which is below Render, so work already queued
        /// at higher priority gets its turn first.
        /// </summary>
        private void UpdateFocusImmediately()
        {
            focusUpdateTimer.Stop();

            log.Debug("Updating focus on " + Items.CurrentItem);
            if (Items.CurrentItem != null)
            {
                ScrollIntoView(Items.CurrentItem);
            }

            Dispatcher.Invoke(DispatcherPriority.Loaded, new Action(MoveFocusToCurrentItem));
        }

        /// <summary>
        /// Compares the current position with VerticalOffset and VerticalOffset plus
        /// ViewportHeight, read as row indices. For example, offset 10 and viewport 20 accept
        /// positions 10 to 30 inclusive.
        /// </summary>
        private bool IsCurrentItemOnScreen
        {
            get
            {
                if (Items.CurrentItem == null)
                {
                    return false;
                }

                int currentPosition = Items.CurrentPosition;

                // Before Loaded there is no ScrollViewer to compare with, so any current item
                // counts as visible.
                if (scrollViewer == null)
                {
                    return true;
                }

                if (currentPosition < (int)scrollViewer.VerticalOffset)
                {
                    return false;
                }

                if (currentPosition > (int)(scrollViewer.VerticalOffset + scrollViewer.ViewportHeight))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// The focus pass. It reads the manager's flag once at the start. For an off-screen item it
        /// can only hand focus to the first visible row. For a visible item it selects the row,
        /// fixes the current cell, may begin editing, and moves keyboard focus into the row.
        /// </summary>
        private void MoveFocusToCurrentItem()
        {
            bool shouldBeginEditAfterFocusUpdate = editModeManager.ShouldBeginEditAfterFocusUpdate;
            bool shouldUpdateFirstRow = shouldBeginEditAfterFocusUpdate;

            log.DebugLogMethod(shouldBeginEditAfterFocusUpdate);

            using (NDC.Push("Focus update on " + this))
            {
                // Returns before the post-focus queue is drained, so queued actions wait for a
                // later pass that finds the item on screen.
                if (!IsCurrentItemOnScreen)
                {
                    log.Debug("Current item is not on screen.");

                    if (shouldUpdateFirstRow)
                    {
                        // The first visible row is found by using the truncated VerticalOffset as
                        // an item index.
                        MgDataGridRow firstRow = (MgDataGridRow)ItemContainerGenerator.ContainerFromIndex((int)scrollViewer.VerticalOffset);
                        if (firstRow != null)
                        {
                            log.DebugFormat("First row on the screen is {0}: {1}", scrollViewer.VerticalOffset, firstRow.Item);
                            firstRow.FocusManager.UpdateFocus();
                        }
                    }

                    return;
                }

                // From here to the reset below, UpdateFocus calls are ignored, including those
                // raised by selection or currency changes made in this pass.
                inFocusUpdate = true;

                if (Items.CurrentItem != null)
                {
                    log.DebugFormat("Trying to set focus on item {0}: {1}", Items.CurrentPosition, Items.CurrentItem);
                    // With selection synchronized to the current item, this keeps SelectedIndex
                    // equal to the current position.
                    SelectedIndex = Items.CurrentPosition;

                    MgDataGridRow currentRow = CurrentRow;
                    if (currentRow != null)
                    {
                        CurrentRow.IsSelected = true;

                        // Keeps the column of the current cell and falls back to the first column
                        // when none is set.
                        DataGridColumn col = CurrentCell.Column;
                        if (col == null)
                        {
                            col = Columns[0];
                        }

                        if (col != null)
                        {
                            DataGridCellInfo newCell = new DataGridCellInfo(CurrentRow.Item, col);
                            // The current cell is assigned only when it differs, so an unchanged
                            // cell causes no extra current-cell change.
                            if (!newCell.Equals(CurrentCell))
                            {
                                CurrentCell = newCell;
                            }
                        }
                    }

                    // This happens after the current cell is fixed, so editing opens on the
                    // intended cell.
                    if (shouldBeginEditAfterFocusUpdate)
                    {
                        log.Debug("Beginning edit after focus update.");
                        BeginEdit();
                    }

                    // Lets the manager update its flag after the pass. SingleRowEditingMode clears
                    // it here, so a double-click starts editing only once.
                    editModeManager.FocusUpdated();

                    // Keyboard focus moves into the row only when editing was requested or the
                    // grid already holds focus, so a pass never takes focus from an element
                    // outside the grid.
                    if (shouldUpdateFirstRow || IsKeyboardFocusWithin)
                    {
                        if (currentRow != null)
                        {
                            currentRow.FocusManager.UpdateFocus();
                        }
                    }
                }
                else
                {
                    log.Debug("DataGrid.Current item is null.");
                }

                // Actions queued while the queue drains also run in this loop.
                while (postFocusActions.Count > 0)
                {
                    postFocusActions.Dequeue()();
                }

                inFocusUpdate = false;

                LogCurrentState(Level.Finer, "State after MoveFocusToCurrentState():");
            }
        }

        /// <summary>
        /// Queues an action for the end of the next focus pass that reaches an on-screen current
        /// item.
        /// </summary>
        public void EnqueuePostFocusAction(Action action)
        {
            postFocusActions.Enqueue(action);
        }

        /// <summary>
        /// For template rows the row's own CurrentCell is returned. Otherwise the row and column
        /// indexes of CurrentCell are looked up, and an unset CurrentCell gives -1 and so null.
        /// </summary>
        public DataGridCell GetCurrentCell()
        {
            DataGridCell result = null;

            if (CurrentRow != null && CurrentRow.IsTemplateRow)
            {
                return CurrentRow.CurrentCell;
            }
            else
            {
                int rowIndex = Items.IndexOf(CurrentCell.Item);
                int colIndex = Columns.IndexOf(CurrentCell.Column);
                if (rowIndex >= 0 && colIndex >= 0)
                {
                    result = GetCell(rowIndex, colIndex);
                }
                else
                {
                    result = null;
                }
            }

            return result;
        }

        /// <summary>
        /// Finds the cell container, scrolling when rows or cells are virtualized. It returns null
        /// when the row or its cells presenter is missing. A cell can still be null after one
        /// scroll and a second lookup.
        /// </summary>
        public DataGridCell GetCell(int row, int column)
        {
            MgDataGridRow rowContainer = (MgDataGridRow)GetRow(row);
            DataGridCell cell = null;

            if (rowContainer != null)
            {
                if (rowContainer.IsTemplateRow)
                {
                    cell = rowContainer.GetCellByIndex(column);
                }
                else
                {
                    DataGridCellsPresenter presenter = rowContainer.GetVisualChild<DataGridCellsPresenter>();
                    if (presenter == null)
                    {
                        return null;
                    }

                    cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
                    // A missing cell container is usually one not realized by virtualization. The
                    // column is scrolled into view and the generator is asked once more.
                    if (cell == null)
                    {
                        ScrollIntoView(rowContainer, Columns[column]);
                        cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
                    }
                }

                return cell;
            }

            return null;
        }

        /// <summary>
        /// A null container means the row is not realized. After scrolling the item into view, the
        /// second lookup's result is returned whatever it is, which can still be null.
        /// </summary>
        public DataGridRow GetRow(int index)
        {
            DataGridRow row = (DataGridRow)ItemContainerGenerator.ContainerFromIndex(index);

            if (row == null)
            {
                ScrollIntoView(Items[index]);
                row = (DataGridRow)ItemContainerGenerator.ContainerFromIndex(index);
            }

            return row;
        }

        /// <summary>
        /// Routes navigation keys to the OnPreview...KeyDown handlers, but only when keyboard focus
        /// is inside the current row. When it is not, neither these handlers nor the base override
        /// run for the key.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Modifier keys pressed alone write no log lines, so a key combination is logged once,
            // as its main key.
            if (IsPrintableKey(e.Key) && log.IsDebugEnabled)
            {
                log.LogSeparator(Level.Debug);
                log.DebugLogMethod(GetKeyDescription(e.Key, Keyboard.Modifiers));
                log.DebugFormat("Original key down source: {0}", e.OriginalSource);
            }

            if (CurrentRow != null && CurrentRow.IsAncestorOf(Keyboard.FocusedElement as DependencyObject))
            {
                switch (e.Key)
                {
                    // Before Tab moves focus, the current row is scrolled into view so the field
                    // that receives focus is visible.
                    case Key.Tab:
                        if (Items.CurrentItem != null)
                        {
                            if (!IsCurrentItemOnScreen)
                            {
                                ScrollIntoView(Items.CurrentItem);
                            }
                        }

                        OnPreviewTABKeyDown(e);
                        break;
                    // F2 opens editing only through BeginEdit(), which opens the manager's
                    // begin-edit window.
                    case Key.F2:
                        if (!IsInEdit)
                        {
                            BeginEdit();
                        }

                        break;
                    case Key.Return:
                        OnPreviewENTERKeyDown(e);
                        break;
                    case Key.Up:
                        OnPreviewUPKeyDown(e);
                        break;
                    case Key.Down:
                        OnPreviewDOWNKeyDown(e);
                        break;
                    case Key.Left:
                        OnPreviewLEFTKeyDown(e);
                        break;
                    case Key.Right:
                        OnPreviewRIGHTKeyDown(e);
                        break;
                    case Key.Home:
                        OnPreviewHOMEKeyDown(e);
                        break;
                    case Key.End:
                        OnPreviewENDKeyDown(e);
                        break;
                    // Key.Next and Key.Prior are the Page Down and Page Up keys.
                    case Key.Next:
                        OnPreviewPAGEDOWNKeyDown(e);
                        break;
                    case Key.Prior:
                        OnPreviewPAGEUPKeyDown(e);
                        break;
                    default:
                        break;
                }

                // Keys the handlers left unhandled still reach DataGrid's own handling.
                if (!e.Handled)
                {
                    base.OnPreviewKeyDown(e);
                }
            }
        }

        /// <summary>
        /// Builds a log label with modifiers in the fixed order Alt, Ctrl, Shift. For example,
        /// Ctrl+Shift+Tab gives "Ctrl-Shift-Tab".
        /// </summary>
        private string GetKeyDescription(Key key, ModifierKeys modifiers)
        {
            StringBuilder builder = new StringBuilder();
            if (modifiers.HasFlag(ModifierKeys.Alt))
            {
                builder.Append("Alt-");
            }

            if (modifiers.HasFlag(ModifierKeys.Control))
            {
                builder.Append("Ctrl-");
            }

            if (modifiers.HasFlag(ModifierKeys.Shift))
            {
                builder.Append("Shift-");
            }

            builder.Append(key.ToString());
            return builder.ToString();
        }

        /// <summary>
        /// True for every key except the seven in UnprintableKeys.
        /// </summary>
        private bool IsPrintableKey(Key key)
        {
            return !UnprintableKeys.Contains(key);
        }

        /// <summary>
        /// A pending focus pass is run at once, so text is judged against the row that is about to
        /// be current, with any edit that pass begins already open. Text outside edit mode is
        /// swallowed.
        /// </summary>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if (focusUpdateTimer.IsEnabled)
            {
                UpdateFocusImmediately();
            }

            if (!IsInEdit)
            {
                log.Debug("Blocking text input because DataGrid is not in edit mode.");
                e.Handled = true;
                return;
            }

            base.OnPreviewTextInput(e);
        }

        /// <summary>
        /// Alt+Down jumps to the next group and is handled even without a navigator. Plain Down
        /// moves one row unless a combo box drop-down is open. For example, with 5 items at
        /// position 4 it is left unhandled for the base.
        /// </summary>
        protected virtual void OnPreviewDOWNKeyDown(KeyEventArgs e)
        {
            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Alt))
            {
                if (GroupsNavigator != null)
                {
                    GroupsNavigator.MoveCurrentToNextGroup(this.Items);
                }

                e.Handled = true;
                return;
            }

            if (!IsComboBoxDropDownOpen(e.OriginalSource))
            {
                if (Items.CurrentPosition < Items.Count - 1)
                {
                    Items.MoveCurrentToNext();
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Alt+Up is handled only when a navigator exists; otherwise neither branch runs and the
        /// key goes on to the base. Plain Up moves one row unless at position 0 or a drop-down is
        /// open.
        /// </summary>
        protected virtual void OnPreviewUPKeyDown(KeyEventArgs e)
        {
            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Alt))
            {
                if (GroupsNavigator != null)
                {
                    GroupsNavigator.MoveCurrentToPreviousGroup(this.Items);
                    e.Handled = true;
                    return;
                }
            }
            else if (!IsComboBoxDropDownOpen(e.OriginalSource))
            {
                if (Items.CurrentPosition > 0)
                {
                    Items.MoveCurrentToPrevious();
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Tab and Shift+Tab move focus forward or back among the current row's fields through the
        /// row's focus manager, keeping edit mode across the move. Ctrl+Tab is left to the base.
        /// </summary>
        protected virtual void OnPreviewTABKeyDown(KeyEventArgs e)
        {
            log.DebugLogMethod(string.Format("Pressed on {0}", e.OriginalSource));

            bool forward = !Keyboard.Modifiers.HasFlag(ModifierKeys.Shift);

            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
            {
                log.Debug("Control is pressed --> Not handling TAB key.");
                return;
            }

            // With no current row the key is only swallowed. Handled is already set, so the
            // navigation step below is skipped.
            if (CurrentRow == null)
            {
                log.Debug("CurrentRow is null --> Ignoring TAB key.");
                e.Handled = true;
            }

            // Tab in an MgDataGridTemplateColumnSingleColumn column is not handled here.
            if (CurrentColumn is MgDataGridTemplateColumnSingleColumn)
            {
                log.Debug("CurrentColumn is special --> Not handling TAB key.");
                return;
            }

            if (!e.Handled)
            {
                log.Debug("Handling TAB key");
                FocusNavigationDirection navigationDirection = forward ? FocusNavigationDirection.Next : FocusNavigationDirection.Previous;
                InvokeWithEditControl(
                    () =>
                    {
                        CurrentRow.FocusManager.MoveFocus(navigationDirection);
                    });
                e.Handled = true;
            }
        }

        /// <summary>
        /// Each dependency property change is logged, but only when the Finest level is enabled, so
        /// no formatting work is done otherwise.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (log.Logger.IsEnabledFor(Level.Finest))
            {
                log.LogMessage(
                    Level.Finest,
                    string.Format(
                        FrameworkElementFormatter.GetInstance(),
                        "Dep property {0} changed from {1} to {2}",
                        e.Property.Name,
                        e.OldValue,
                        e.NewValue));
            }

            base.OnPropertyChanged(e);
        }

        /// <summary>
        /// Enter toggles editing: it begins editing when idle, and when editing it commits the row
        /// and requests a focus pass. It is ignored when the grid is read-only or a drop-down is
        /// open, so the combo box gets the key.
        /// </summary>
        protected virtual void OnPreviewENTERKeyDown(KeyEventArgs e)
        {
            if (IsReadOnly)
            {
                return;
            }

            if (IsComboBoxDropDownOpen(e.OriginalSource))
            {
                return;
            }

            if (Items.CurrentItem != null)
            {
                if (!IsInEdit)
                {
                    BeginEdit();
                }
                else
                {
                    // The commit result is not checked. The focus pass runs either way, and the
                    // manager then decides whether editing reopens.
                    CommitRowEdit(CurrentRow);
                    UpdateFocus();
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// Ctrl+Home goes to the first item. Plain Home moves to the row's first field only when
        /// not editing; while editing it is left to the editor.
        /// </summary>
        protected virtual void OnPreviewHOMEKeyDown(KeyEventArgs e)
        {
            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
            {
                {
                    Items.MoveCurrentToFirst();
                    e.Handled = true;
                }
            }
            else if (Keyboard.Modifiers == ModifierKeys.None)
            {
                if (!IsInEdit)
                {
                    InvokeWithEditControl(
                        () =>
                        {
                            CurrentRow.FocusManager.MoveFocus(FocusNavigationDirection.First);
                        });
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Ctrl+End goes to the last item. Plain End moves to the row's last field only when not
        /// editing.
        /// </summary>
        protected virtual void OnPreviewENDKeyDown(KeyEventArgs e)
        {
            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
            {
                Items.MoveCurrentToLast();
                e.Handled = true;
            }
            else if (Keyboard.Modifiers == ModifierKeys.None)
            {
                if (!IsInEdit)
                {
                    InvokeWithEditControl(
                        () =>
                        {
                            CurrentRow.FocusManager.MoveFocus(FocusNavigationDirection.Last);
                        });
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Moves down by RowsPerPage, clamped to the last item. For example, position 5, 20 rows
        /// per page and 12 items gives 25, clamped to 11. Nothing happens before Loaded.
        /// </summary>
        protected virtual void OnPreviewPAGEDOWNKeyDown(KeyEventArgs e)
        {
            if (RowsPerPage > -1)
            {
                int nextPos = Items.CurrentPosition + RowsPerPage;
                if (nextPos >= Items.Count)
                {
                    nextPos = Items.Count - 1;
                }

                Items.MoveCurrentToPosition(nextPos);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Moves up by RowsPerPage, clamped to 0. For example, position 7 with 20 rows per page
        /// gives -13, clamped to 0.
        /// </summary>
        protected virtual void OnPreviewPAGEUPKeyDown(KeyEventArgs e)
        {
            if (RowsPerPage > -1)
            {
                int nextPos = Items.CurrentPosition - RowsPerPage;
                if (nextPos < 0)
                {
                    nextPos = 0;
                }

                Items.MoveCurrentToPosition(nextPos);
                e.Handled = true;
            }
        }

        /// <summary>
        /// While editing, plain Right is left to the editor for caret movement. Ctrl+Right always
        /// jumps to the row's last field, committing and reopening the edit around the move.
        /// </summary>
        protected virtual void OnPreviewRIGHTKeyDown(KeyEventArgs e)
        {
            FocusNavigationDirection navigationDirection = FocusNavigationDirection.Right;

            bool handle = !IsInEdit;

            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
            {
                navigationDirection = FocusNavigationDirection.Last;
                handle = true;
            }

            if (handle)
            {
                InvokeWithEditControl(
                    () =>
                    {
                        CurrentRow.FocusManager.MoveFocus(navigationDirection);
                    });
                e.Handled = true;
            }
        }

        /// <summary>
        /// The mirror of the Right key handler: Ctrl+Left jumps to the first field, and plain Left
        /// moves one field only when not editing.
        /// </summary>
        protected virtual void OnPreviewLEFTKeyDown(KeyEventArgs e)
        {
            FocusNavigationDirection navigationDirection = FocusNavigationDirection.Left;

            bool handle = !IsInEdit;

            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
            {
                navigationDirection = FocusNavigationDirection.First;
                handle = true;
            }

            if (handle)
            {
                InvokeWithEditControl(
                    () =>
                    {
                        CurrentRow.FocusManager.MoveFocus(navigationDirection);
                    });
                e.Handled = true;
            }
        }

        /// <summary>
        /// While editing, plain or Shift Home and End are marked handled here, so DataGrid's own
        /// Home and End handling does not move the current cell after the editor had the key.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.End:
                case Key.Home:
                    if (IsInEdit && ((Keyboard.Modifiers == ModifierKeys.Shift) || (Keyboard.Modifiers == ModifierKeys.None)))
                    {
                        e.Handled = true;
                    }

                    break;
            }

            if (!e.Handled)
            {
                base.OnKeyDown(e);
            }
        }

        private bool ElementIsInDataGridRow(object element)
        {
            if (element == null)
            {
                return false;
            }

            if (!(element is Visual))
            {
                return false;
            }

            if (element is DataGridRow)
            {
                return true;
            }

            return ElementIsInDataGridRow(VisualTreeHelper.GetParent((Visual)element));
        }

        /// <summary>
        /// The current row as it was when a click landed on a row while this grid held focus.
        /// </summary>
        private MgDataGridRow SelectedRowDuringClick { get; set; }

        /// <summary>
        /// True when the current row is no longer the one recorded at the last qualifying mouse
        /// down.
        /// </summary>
        public bool IsRowChangedDuringClick()
        {
            return (SelectedRowDuringClick != CurrentRow);
        }

        public void CleanMultiSelectionAndSelectCurrentItem()
        {
        }

        /// <summary>
        /// Makes a click on another cell first commit the open edit, and cancels the click if the
        /// commit fails. A click on another row then makes that row current. The whole handler runs
        /// inside a CommandSuppresser for BeginEditCommand.
        /// </summary>
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            using (NDC.Push("MouseDown"))
            {
                using (new CommandSuppresser(BeginEditCommand, this))
                {
                    log.LogSeparator(Level.Debug);
                    log.DebugFormat("Mouse button click on {0} within {1}", e.OriginalSource, this);
                    bool dataGridIsFocused = true;

                    FrameworkElement originalElement = e.OriginalSource as FrameworkElement;

                    // Sources that are not FrameworkElements end the handler here without calling
                    // the base.
                    if (originalElement == null)
                    {
                        return;
                    }

                    // When nothing has keyboard focus the grid counts as focused; otherwise the
                    // focused element must sit inside this grid.
                    if (Keyboard.FocusedElement != null)
                    {
                        dataGridIsFocused = UIUtils.GetAncestor<MgDataGrid>(Keyboard.FocusedElement as Visual) == this;
                    }

                    if (dataGridIsFocused)
                    {
                        MgDataGridRow row = originalElement.GetAncestor<MgDataGridRow>();
                        if (row != null)
                        {
                            // Tells the manager about a double-click before anything else. In
                            // SingleRowEditingMode this makes the next focus pass begin editing.
                            if (e.ClickCount > 1)
                            {
                                editModeManager.MouseDoubleClicked();
                            }

                            SelectedRowDuringClick = CurrentRow;
                            DataGridCell clickedCell = originalElement as DataGridCell ?? originalElement.GetAncestor<DataGridCell>();
                            if (clickedCell != null)
                            {
                                // A click on the cell that is already current needs no commit and
                                // no move.
                                if (clickedCell != GetCurrentCell())
                                {
                                    if (e.ChangedButton == MouseButton.Left && IsInEdit)
                                    {
                                        Visual currentElement = GetCurrentCell();
                                        if (currentElement == null)
                                        {
                                            currentElement = CurrentRow;
                                        }

                                        // The deepest visual both elements share shows where the
                                        // click landed relative to the edited cell.
                                        DependencyObject commonAncestor = originalElement.FindCommonVisualAncestor(currentElement);
                                        log.DebugFormat("Common ancestor is: {0}", commonAncestor);
                                        // When the edited element is a cell and it contains the
                                        // click, the shared ancestor is that cell itself, and
                                        // nothing needs committing.
                                        bool nothingChanged = (currentElement is DataGridCell) && (commonAncestor == currentElement);
                                        if (commonAncestor != null && !nothingChanged)
                                        {
                                            log.Debug("Mouse click within edited table but not on edited cell --> Trying to commit cell.");
                                            if (!CommitEdit())
                                            {
                                                log.Debug("---> Click action canceled.");
                                                e.Handled = true;
                                            }
                                            else if (((Visual)commonAncestor).GetAncestor<MgDataGridRow>() == null)
                                            {
                                                // A shared ancestor that is not inside a row means
                                                // the click landed in another row, so the whole row
                                                // must be committed too.
                                                log.Debug("Mouse clicked outside of current row --> Trying to commit row.");
                                                if (!CommitRowEdit(CurrentRow))
                                                {
                                                    log.Debug("---> Click action canceled.");
                                                    e.Handled = true;
                                                }
                                            }
                                        }
                                    }

                                    // Moving the current item raises CurrentChanging, which
                                    // commits the row again and can still cancel the move.
                                    if (!e.Handled)
                                    {
                                        if (CurrentRow != row)
                                        {
                                            Items.MoveCurrentTo(row.Item);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (!e.Handled)
                    {
                        base.OnPreviewMouseDown(e);
                    }
                }
            }
        }

        /// <summary>
        /// Hides DataGrid.CancelEdit, so calls made through a DataGrid-typed reference reach only
        /// the base version. If the row is still editing after the base cancel, as template rows
        /// are, the row-level CancelEditCommand is executed. The result is that of the base cancel.
        /// </summary>
        public new bool CancelEdit()
        {
            bool result = base.CancelEdit();

            if (IsInEdit)
            {
                DataGridEditingUnit unit = DataGridEditingUnit.Row;
                IInputElement element = CurrentRow;
                if (CancelEditCommand.CanExecute(unit, element))
                {
                    CancelEditCommand.Execute(unit, element);
                }
            }

            CurrentCellIsDirty = false;

            return result;
        }

        /// <summary>
        /// Settles the current cell's content. It raises the base CellEditEnding directly with the
        /// element focused by the column's focus manager, which skips this class's override, so the
        /// row is not told to commit or cancel. It returns false when a handler cancels and true
        /// when there is no current cell.
        /// </summary>
        public virtual bool EndCellContentEdit()
        {
            DataGridCell currentCell = GetCurrentCell();

            if (currentCell != null)
            {
                var focusedElement = GetCellFocusManager(currentCell).FocusedElement;
                DataGridCellEditEndingEventArgs args = new DataGridCellEditEndingEventArgs(currentCell.Column, CurrentRow, focusedElement, DataGridEditAction.Commit);
                base.OnCellEditEnding(args);

                CurrentCellIsDirty = false;

                return !args.Cancel;
            }

            CurrentCellIsDirty = false;
            return true;
        }

        /// <summary>
        /// Returns null for a missing cell or column, and for a column that has no
        /// FocusManagerProvider attached.
        /// </summary>
        public static IFocusManager GetCellFocusManager(DataGridCell cell)
        {
            if (cell == null || cell.Column == null)
                return null;

            var fmProvider = GetFocusManagerProvider(cell.Column);
            return fmProvider?.GetFocusManager(cell);
        }

        /// <summary>
        /// Strategy that decides whether a focus pass should begin editing. The grid reports
        /// currency changes, canceled changes, double-clicks and finished focus passes to it. It
        /// also gates the BeginEdit command through CanBeginEditing.
        /// </summary>
        public abstract class EditModeManager
        {
            internal abstract bool ShouldBeginEditAfterFocusUpdate
            {
                get;
            }

            private MgDataGrid managedDataGrid;
            /// <summary>
            /// True except inside an AllowBeginEdit window, so begin-edit commands from any other
            /// source are refused.
            /// </summary>
            private bool preventBeginEdit = true;

            internal abstract void CurrentChanging();

            internal abstract void CurrentChanged();

            internal abstract void CurrentChangingCanceled();

            internal abstract void MouseDoubleClicked();

            internal abstract void FocusUpdated();

            /// <summary>
            /// Setting a grid first detaches whatever manager that grid holds. It does not set the
            /// grid's editModeManager field; the EditMode setter does that.
            /// </summary>
            public MgDataGrid ManagedDataGrid
            {
                get
                {
                    return managedDataGrid;
                }
                set
                {
                    if (managedDataGrid != value)
                    {
                        if (value != null && value.editModeManager != null)
                        {
                            value.editModeManager.ManagedDataGrid = null;
                        }

                        managedDataGrid = value;
                    }
                }
            }

            /// <summary>
            /// Opens the begin-edit window until the returned handle is disposed. Disposal sets the
            /// flag back to true, not to its earlier value, so ending a nested window also ends the
            /// outer one.
            /// </summary>
            public IDisposable AllowBeginEdit()
            {
                preventBeginEdit = false;
                return new DisposalActionCaller(
                    () =>
                    {
                        preventBeginEdit = true;
                        return;
                    });
            }

            /// <summary>
            /// Checks run in order and stop at the first failure, which is logged: grid already
            /// editing, window closed, grid read-only, no current row, row read-only.
            /// </summary>
            public bool CanBeginEditing
            {
                get
                {
                    using (LoggingExtensions.Indent())
                    {
                        if (ManagedDataGrid.IsInEdit)
                        {
                            log.Debug("Cannot begin editing because data grid is already in edit mode.");
                            return false;
                        }

                        if (preventBeginEdit)
                        {
                            log.Debug("Cannot begin editing because edit requests are suppressed.");
                            return false;
                        }

                        if (ManagedDataGrid.IsReadOnly)
                        {
                            log.Debug("Cannot begin edit because table is in read-only mode.");
                            return false;
                        }

                        if (ManagedDataGrid.CurrentRow == null)
                        {
                            log.Debug("Cannot begin editing because CurrentRow is Null");
                            return false;
                        }

                        if (ManagedDataGrid.CurrentRow.IsReadOnly)
                        {
                            log.Debug("Cannot begin editing because CurrentRow is marked Read only.");
                            return false;
                        }

                        return true;
                    }
                }
            }
        }

        /// <summary>
        /// Editing begins after a focus pass only when a double-click asked for it. The request is
        /// cleared after that one pass.
        /// </summary>
        public class SingleRowEditingMode : EditModeManager
        {
            private bool shouldBeginEditAfterFocusUpdate = false;

            internal override bool ShouldBeginEditAfterFocusUpdate
            {
                get
                {
                    return shouldBeginEditAfterFocusUpdate;
                }
            }

            internal override void CurrentChanging()
            {
            }

            internal override void CurrentChanged()
            {
            }

            internal override void CurrentChangingCanceled()
            {
            }

            /// <summary>
            /// Only a double-click sets the request, and FocusUpdated clears it, so each
            /// double-click begins at most one edit.
            /// </summary>
            internal override void MouseDoubleClicked()
            {
                shouldBeginEditAfterFocusUpdate = true;
            }

            internal override void FocusUpdated()
            {
                shouldBeginEditAfterFocusUpdate = false;
            }
        }

        /// <summary>
        /// Keeps editing on while moving between rows: if the old row was being edited, the new row
        /// begins editing after the move.
        /// </summary>
        public class PersistentEditingMode : EditModeManager
        {
            private bool wasInEdit = false;
            private bool shouldBeginEditAfterFocusUpdate = false;

            internal override bool ShouldBeginEditAfterFocusUpdate
            {
                get
                {
                    return shouldBeginEditAfterFocusUpdate;
                }
            }

            /// <summary>
            /// Runs before Items_CurrentChanging commits, so wasInEdit records the edit state of
            /// the row being left. For example, when Down is pressed while editing, the flag
            /// becomes true again after the move and the next row opens for editing.
            /// </summary>
            internal override void CurrentChanging()
            {
                wasInEdit = ManagedDataGrid.IsInEdit;
                shouldBeginEditAfterFocusUpdate = false;
            }

            internal override void CurrentChanged()
            {
                shouldBeginEditAfterFocusUpdate = wasInEdit;
            }

            internal override void CurrentChangingCanceled()
            {
                shouldBeginEditAfterFocusUpdate = wasInEdit;
            }

            internal override void MouseDoubleClicked()
            {
                shouldBeginEditAfterFocusUpdate = true;
            }

            /// <summary>
            /// After a pass the request follows the grid's edit state, so later passes on an edited
            /// row keep asking for editing.
            /// </summary>
            internal override void FocusUpdated()
            {
                shouldBeginEditAfterFocusUpdate = ManagedDataGrid.IsInEdit;
            }
        }

        /// <summary>
        /// Every focus pass after a completed or canceled move asks to begin editing. The request
        /// is cleared only while a move is in progress.
        /// </summary>
        public class AlwaysEditingMode : EditModeManager
        {
            private bool shouldBeginEditAfterFocusUpdate = true;

            internal override bool ShouldBeginEditAfterFocusUpdate
            {
                get
                {
                    return shouldBeginEditAfterFocusUpdate;
                }
            }

            internal override void CurrentChanging()
            {
                shouldBeginEditAfterFocusUpdate = false;
            }

            internal override void CurrentChanged()
            {
                shouldBeginEditAfterFocusUpdate = true;
            }

            internal override void CurrentChangingCanceled()
            {
                shouldBeginEditAfterFocusUpdate = true;
            }

            internal override void MouseDoubleClicked()
            {
            }

            internal override void FocusUpdated()
            {
            }
        }

        /// <summary>
        /// Identifies the instance in log messages by its hash code.
        /// </summary>
        public override string ToString()
        {
            return "MgDataGrid#" + GetHashCode();
        }

        /// <summary>
        /// A Reset, such as a full reload of the items, marks the data as refreshed.
        /// InvokeBaseCommitEdit and CommitDataRefreshingField react to that mark.
        /// </summary>
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            log.LogMessage(Level.Finer, "Items changed on {0}. Action is {1}", this, e.Action);
            base.OnItemsChanged(e);
            log.LogMessage(Level.Finer, "New Items collection state: position={0}", Items.CurrentPosition);

            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
            {
                dataWasRefreshed = true;
            }
        }

        /// <summary>
        /// The focus move waits in the post-focus queue, so it runs after the pass has selected the
        /// current row. The row is checked again at that time.
        /// </summary>
        private void MoveToFirstCell_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            EnqueuePostFocusAction(
                () =>
                {
                    if (CurrentRow != null)
                    {
                        CurrentRow.FocusManager.MoveFocus(FocusNavigationDirection.First);
                    }
                });
        }

        /// <summary>
        /// Writes a snapshot of the current item, row, cell, edit and selection state and the
        /// focused element. All of it is skipped unless the level is enabled.
        /// </summary>
        private void LogCurrentState(Level level, string messageTitle)
        {
            if (log.Logger.IsEnabledFor(level))
            {
                log.LogMessage(level, messageTitle);
                using (LoggingExtensions.Indent())
                {
                    log.LogMessage(level, "CurrentItem = {0}", CurrentItem);
                    log.LogMessage(level, "IsEditing = {0}", IsInEdit);
                    log.LogMessage(level, "CurrentRow = {0}", CurrentRow);
                    if (CurrentRow != null)
                    {
                        log.LogMessage(level, "CurrentRow.IsEditing = {0}", CurrentRow.IsEditing);
                        log.LogMessage(level, "CurrentRow.IsSelected = {0}", CurrentRow.IsSelected);

                        DataGridCell curCell = GetCurrentCell();

                        log.LogMessage(level, "CurrentCell = Cell of {0}", CurrentCell.Item);
                        if (curCell != null)
                        {
                            log.LogMessage(level, "CurrentCell.IsEditing = {0}", curCell.IsEditing);
                        }

                        if (!CurrentRow.IsSelected)
                        {
                            log.LogMessage(level, "Currently selected index: {0}", this.SelectedIndex);
                        }
                    }

                    log.LogMessage(level, "Currently focused element = {0}", Keyboard.FocusedElement);
                }
            }
        }

        /// <summary>
        /// Runs action until it reports Executed, for at most attempts tries, and returns whether
        /// it succeeded. For example, with 10 attempts an action that throws twice and then
        /// succeeds runs three times and returns true.
        /// </summary>
        private bool Try(int attempts, Func<TryActionResult> action, Action<Exception> failureAction = null, Action finalAction = null)
        {
            int count = 0;

            try
            {
                do
                {
                    try
                    {
                        count++;
                        log.DebugFormat("Try: Attempt # {0}", count);
                        var result = action();

                        if (result == TryActionResult.Executed)
                        {
                            return true;
                        }
                    }
                    catch (Exception x)
                    {
                        // Exceptions are passed to failureAction and never rethrown. The loop goes
                        // on to the next attempt.
                        if (failureAction != null)
                        {
                            failureAction(x);
                        }
                    }
                }
                while (count < attempts);
            }
            finally
            {
                // The final action runs exactly once on every exit, including the early return
                // after a successful attempt.
                if (finalAction != null)
                {
                    finalAction();
                }
            }

            return false;
        }

        /// <summary>
        /// Hands the row's BindingGroup and the element to skip to the UpdateBindingGroup
        /// extension.
        /// </summary>
        private void UpdateRowBindings(DataGridRow row, FrameworkElement skippedElement)
        {
            row.BindingGroup.UpdateBindingGroup(row.BindingGroup, skippedElement);
        }

        /// <summary>
        /// Stopping before starting restarts the interval, which gives the debounce. For example,
        /// calls at 0, 30 and 60 ms lead to a single tick about 50 ms after the last call.
        /// </summary>
        private static void RestartTimer(DispatcherTimer timer)
        {
            log.DebugFormat("Restarting timer {0}", timer);
            timer.Stop();
            timer.Start();
        }

        /// <summary>
        /// Accepts either the ComboBox itself or the editable text box inside its template, reached
        /// through TemplatedParent. It is true only while that combo box's drop-down is open.
        /// </summary>
        private bool IsComboBoxDropDownOpen(object source)
        {
            ComboBox combo = source as ComboBox;
            if (combo == null)
            {
                if (UIUtils.IsComboBoxEditableTextBox(source as FrameworkElement))
                {
                    combo = ((FrameworkElement)source).TemplatedParent as ComboBox;
                }
            }

            return combo != null && combo.IsDropDownOpen;
        }

        /// <summary>
        /// Gives the drag-and-drop interface the grid's SelectedItems list itself, not a snapshot.
        /// </summary>
        public IList GetSelectedItemsForMultiMark()
        {
            return this.SelectedItems;
        }

        /// <summary>
        /// The base is not called, so CanExecute stays at its default of false and the copy command
        /// is not enabled for this grid.
        /// </summary>
        protected override void OnCanExecuteCopy(CanExecuteRoutedEventArgs args)
        {
        }

        /// <summary>
        /// With selection synchronized to the current item, setting the index moves the current
        /// item and runs the commit-on-change handling.
        /// </summary>
        public void SetSelectedIndex(int selectIndex)
        {
            SelectedIndex = selectIndex;
        }
    }
}
