/*
 * Grid presenter for a pick list that adds create, modify and delete commands and, when built as a
 * selection table, a pick mode. In pick mode the grid starts read-only with the toolbar shown,
 * Enter and a plain left double-click on a row run PickItemCommand, Escape runs CancelCommand, and
 * creating or modifying a line lifts read-only. While a row is being edited, picking,
 * right-clicking in a search box or combo, and, for a selection table, moving focus out of the
 * grid each call CommitCurrentEdit first and are stopped if it fails. Dispose unregisters handlers
 * and disposes the DataContext when it is disposable.
 */
using System;
using System.Windows.Input;
using TorriMex.Common.Controls;
using TorriMex.Common.Utils;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Common.Controls.DataGrid;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using TorriMex.Common.Controls.SearchTextBox;
using System.Windows;

namespace TorriMex.Studio.Forms.Dialog
{
	/// <summary>
	/// Editable picklist presenter.
	/// </summary>
	public class EditablePicklistPresenter : MultipleElementsManagerPresenterBase, IDisposable
	{
        /// <summary>
        /// Read by Zoom_CanExecute: overriding it to false refuses zoom whenever the grid is
        /// read-only.
        /// </summary>
        protected virtual bool EnableZoomInReadOnly { get { return true;}}
        public bool isSelectionTable { get; set; }
        public EditablePicklistPresenter(IColumnBuilder builder, long selectedItemDisplayIndex, bool selectionTable)
			: base(builder)
		{
			Margin = new Thickness(8, 8, 8, 10); //10 instead of 11 for a possible resizer
			isSelectionTable = selectionTable;
            
            CommandBindings.Add(new CommandBinding(CommonCommands.CreateItemCommand, CreateItemCommand_Executed, CreateItemCommand_CanExecute));
            CommandBindings.Add(new CommandBinding(CommonCommands.ModifyCommand, ModifyTableCommand_Executed, ModifyTableCommand_CanExecute));
            CommandBindings.Add(new CommandBinding(CommonCommands.DeleteCommand, DeleteItemCommand_Executed, DeleteItemCommand_CanExecute));
            // Only selection tables get picking, the zoom preview check and double-click picking,
            // and they start read-only so rows can be chosen without entering edit.
            if (selectionTable)
            {
                CommandBindings.Add(new CommandBinding(CommonCommands.PickItemCommand, PickItem_Executed, PickItem_CanExecute));
                CommandManager.AddPreviewCanExecuteHandler(this, Zoom_CanExecute);
                BaseDataGrid.PreviewMouseDoubleClick += BaseDataGrid_PreviewMouseDoubleClick;
                SetIsReadOnly(true); 
            }
            SetEditMode(DataGridEditMode.EditOnKeyboardFocusOrMouseClick);
            DisplayToolBar = selectionTable;
        }

        public virtual void CreateItemCommand_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Read-only is lifted before the line is created so the new row can be edited at once.
            SetIsReadOnly(false);
            base.HandleCommand(new CommandType(StudioCommand.CreateLine));
        }

        public virtual void CreateItemCommand_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = MultipleElementManagerViewModel.CanCreateLineAfterCurrentLine() && !IsInReadOnlyMode;
            args.Handled = true;
        }

        void ModifyTableCommand_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            SetIsReadOnly(false);
            // Unlocks the grid and opens an edit on the current cell.
            BaseDataGrid.BeginEdit();
        }

        void ModifyTableCommand_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            // Modify is offered only while the grid is still locked, something is selected, the
            // presenter is not in read-only mode and at least one item is editable.
            args.CanExecute = BaseDataGrid.IsReadOnly && SelectedItems.Count > 0 && !IsInReadOnlyMode && HasItems();
            args.Handled = true;
        }

        public virtual bool HasItems()
        {
            // Stops at the first item the view model allows editing; an empty manager gives false,
            // which disables Modify.
            foreach (var item in MultipleElementManagerViewModel.MultipleElementManager.Items)
            {
                if (MultipleElementManagerViewModel.CanEditItem(item))
                    return true;
            }
            return false;
        }

        void DeleteItemCommand_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            base.HandleCommand(new CommandType(StudioCommand.DeleteLine));
        }

        void DeleteItemCommand_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = MultipleElementManagerViewModel.CanDeleteCurrentLine() && !IsInReadOnlyMode;
            args.Handled = true;
        }

        #region IDisposable Members

        public void Dispose()
        {
            UnregisterEventHandlers();
            // The DataContext is disposed only when it implements IDisposable.
            if ( DataContext is IDisposable)
                ((IDisposable)DataContext).Dispose();
        }

        #endregion

        public override void HandleCommand(CommandType command)
        {
            StudioCommand commandID = command.ID;
            // A CreateLine that arrives by this route, not through CreateItemCommand, also unlocks
            // a selection table and makes the presenter active.
            if (commandID == StudioCommand.CreateLine && isSelectionTable)
            {
                SetIsReadOnly(false);
                IsActive = true;
            }
            base.HandleCommand(command);
        }

        public override bool CanExec(CommandType command, IUIContext context)
        {
            // When the project and selected items are writable but the selection table is still
            // locked, CreateLine and DeleteLine are judged by the view model alone, so they stay
            // available in pick mode; every other case falls to the base.
            if (!ProjectManager.Instance.IsReadOnly && isSelectionTable && IsReadOnly() && !ProjectManager.Instance.IsSelectedItemsReadOnly)
            {
                switch (command.ID)
                {
                    case StudioCommand.CreateLine:
                        return MultipleElementManagerViewModel.CanCreateLineAfterCurrentLine();
                    case StudioCommand.DeleteLine:
                        return MultipleElementManagerViewModel.CanDeleteCurrentLine();
                }
            }
            return base.CanExec(command, context);
        }

        private void PickItem_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // If an open edit cannot be committed, the pick is consumed without picking and the
            // invalid row stays in edit.
            if (IsEditing && !CommitCurrentEdit())
            {
                args.Handled = true;
                return;
            }
            OnItemPicked();
            args.Handled = true;
        }

       protected override void OnPreviewMouseRightButtonUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            // The hit test finds the element under the cursor, so a right-click inside a search
            // box or combo is recognised even within a cell.
            var originalSender = this.InputHitTest(e.GetPosition(this)) as FrameworkElement;
            var searchTextBox = VisualTreeUtils.FindAncestorOrSelf<SearchTextBoxControl>(originalSender);
            bool clickedInSearchBox = searchTextBox != null;
            var combo = VisualTreeUtils.FindAncestorOrSelf<System.Windows.Controls.ComboBox>(originalSender);
            bool clickedInCombo = combo != null;
            if (IsEditing && (e.ChangedButton == System.Windows.Input.MouseButton.Right) && 
				(clickedInSearchBox || clickedInCombo) && !CommitCurrentEdit())
            {
                e.Handled = true;
                return;
            }
            base.OnPreviewMouseRightButtonUp(e);
        }

        protected override void OnPreviewLostKeyboardFocus(System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            // Focus on a ComboBoxItem is mapped to its owning ComboBox, since the drop-down item
            // is not under a DataGridRow and would look like focus leaving the grid.
            var oldFocus = (e.OldFocus is System.Windows.Controls.ComboBoxItem)?  VisualTreeUtils.GetParentComboBox(e.OldFocus as DependencyObject) :(e.OldFocus as DependencyObject);
            var newFocus = (e.NewFocus is System.Windows.Controls.ComboBoxItem) ? VisualTreeUtils.GetParentComboBox(e.NewFocus as DependencyObject) : (e.NewFocus as DependencyObject);
            
            bool isOldFocusTriggerInsideDataGrid = isDataGridObject(oldFocus);
            bool isNewFocusTriggerInsideDataGrid = isDataGridObject(newFocus);
            bool isContextMenu = newFocus is System.Windows.Controls.ContextMenu;

            // Focus moving to a context menu is not treated as leaving; on a failed commit focus
            // returns to the old element and a ComboBox gaining focus has its drop-down closed.
            if ( (isSelectionTable && IsEditing) && isOldFocusTriggerInsideDataGrid && !isNewFocusTriggerInsideDataGrid && !isContextMenu && !CommitCurrentEdit())
            {
                e.Handled = true;
                e.OldFocus.Focus();
                if(e.NewFocus is System.Windows.Controls.ComboBox)
                    ((e.NewFocus) as System.Windows.Controls.ComboBox).IsDropDownOpen = false;
                return;
            }
            base.OnPreviewLostKeyboardFocus(e);
        }

        private static bool isDataGridObject(DependencyObject obj)
        {
            return VisualTreeUtils.FindAncestorOrSelf<System.Windows.Controls.DataGridRow>(obj) != null ;
        }

        public virtual void PickItem_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            // Picking needs a selection and the presenter not being in read-only mode.
            args.CanExecute = (!IsInReadOnlyMode) && (SelectedItems.Count > 0);
            args.Handled = true;
        }

        private void Zoom_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            if (args.Command == CommonCommands.ZoomCommand)
            {
                // Zoom is allowed when the grid is not read-only, or when IsInReadOnlyMode is true
                // and EnableZoomInReadOnly allows it.
                args.CanExecute = (!IsReadOnly()) || ((IsInReadOnlyMode) && (EnableZoomInReadOnly));
                if (!args.CanExecute)
                {
                    // Only a refusal is marked handled; an allowed zoom keeps routing so its
                    // normal CanExecute handler still decides.
                    args.Handled = true;
                }
            }
        }

        protected override object GetZoomExtraData(ZoomType zoomType)
        {
            // The first selected item is passed to the zoom; with no selection the base decides.
            if (SelectedItems.Count > 0)
                return SelectedItems[0];

            return base.GetZoomExtraData(zoomType);
        }

        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            // Keys from an open combo drop-down return before any handling, so Enter and Escape
            // there are not turned into pick or cancel.
            if (e.OriginalSource is System.Windows.Controls.ComboBoxItem)
                return;

            if (isSelectionTable)
            {
                e.Handled = true;
                switch (e.Key)
                {
                    case System.Windows.Input.Key.Return:
                        CommonCommands.PickItemCommand.Execute(null, this);
                        break;

                    case System.Windows.Input.Key.Escape:
                        CommonCommands.CancelCommand.Execute(CloseDialogType.AllCancel, this);
                        break;
                    default:
                        e.Handled = false;
                        base.OnPreviewKeyDown(e);
                        break;
                }

                // Command states are requeried after each key so toolbar and buttons reflect the
                // new selection or edit state.
                CommandManager.InvalidateRequerySuggested();
            }
        }

        void BaseDataGrid_PreviewMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Only a plain left double-click with no modifier keys picks.
            if (isSelectionTable && e.ChangedButton == System.Windows.Input.MouseButton.Left && System.Windows.Input.Keyboard.Modifiers == ModifierKeys.None)
            {
                var o = e.OriginalSource;
                // Content elements such as text runs are not Visuals, so their parents are walked
                // until a Visual is reached for the row lookup.
                while (o is System.Windows.FrameworkContentElement)
                {
                    o = ((System.Windows.FrameworkContentElement) o).Parent;
                }
                // A double-click outside a row, for example on a column header, or with nothing
                // selected does not pick.
                if (UIUtils.GetAncestor<System.Windows.Controls.DataGridRow>((System.Windows.Media.Visual)o) != null && SelectedItems.Count > 0)
                {
                    CommonCommands.PickItemCommand.Execute(null, this);
                    e.Handled = true;
                }
            }
        }
    }
}
