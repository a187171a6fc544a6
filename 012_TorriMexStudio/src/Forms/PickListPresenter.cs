using TorriMex.Studio.Builders;
using TorriMex.Studio.Program;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace TorriMex.Studio.Forms
{
	/// <summary>
	/// This presenter manages the presentation (and filtering) of a set of resources which may then be picked. 
	/// </summary>
	public class PickListPresenter : MultipleElementsManagerPresenterBase, IDisposable
	{
		private static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		private HelpWindowId helpWindowId;
		private Predicate<object> initialSelectionMatch;
		private bool allowCheckBoxMultiSelection;

		public System.Windows.Threading.DispatcherPriority InitialSelectionPriority { get; set; }

		/// <summary>
		/// The initial-selection predicate matches every item.
		/// </summary>
		public PickListPresenter(IColumnBuilder columnBuilder, bool allowEditing, HelpWindowId helpWindowId)
			: this(columnBuilder, allowEditing, (object x) => true, helpWindowId)
		{
			this.helpWindowId = helpWindowId;
		}

		/// <summary>
		/// Items must be HierarchyItemView, or the cast in the predicate throws.
		/// </summary>
		public PickListPresenter(IColumnBuilder columnBuilder, bool allowEditing,
			int initialSelectionDisplayIndex, HelpWindowId helpWindowId)
			: this(columnBuilder, allowEditing, x => ((TorriMex.Common.ViewModel.HierarchyItemView)x).DisplayIndex == initialSelectionDisplayIndex, helpWindowId)
		{
			this.helpWindowId = helpWindowId;
		}

		public PickListPresenter(IColumnBuilder columnBuilder, bool allowEditing,
			Predicate<object> initialSelectionMatch, HelpWindowId helpWindowId)
			: base(columnBuilder)
		{
			// The deferred initial selection in HandleDataContextChange is queued at this
			// priority; set it before the data context changes.
			InitialSelectionPriority = System.Windows.Threading.DispatcherPriority.Render;

			this.helpWindowId = helpWindowId;
			BaseDataGrid.IsReadOnly = !allowEditing;
			// Check-box multi-selection comes only from a builder implementing
			// IAllowCheckBoxMultiSelectionBuilder. In that mode Return runs AcceptCommand and
			// PickItemCommand is always disabled.
			allowCheckBoxMultiSelection = columnBuilder is IAllowCheckBoxMultiSelectionBuilder ? ((IAllowCheckBoxMultiSelectionBuilder)columnBuilder).AllowCheckBoxMultiSelection : false;
			if (allowCheckBoxMultiSelection)
			{
				BaseDataGrid.IsAlwaysInEditMode = true;
			}

			this.initialSelectionMatch = initialSelectionMatch;

			// Bound on the presenter itself, so double-click and Return, which execute
			// PickItemCommand with this as target, reach PickItem_Executed.
			CommandBindings.Add(new CommandBinding(TorriMex.Common.Utils.CommonCommands.PickItemCommand, PickItem_Executed, PickItem_CanExecute));
			DisplayToolBar = true;
			ApplyDefaultMargin();
		}

		protected override void UpdateCommentButtonIcon()
		{
			DisplayCommentIconButton = false;
		}

		public Predicate<object> CanPickItemCallback { get; set; }

		public override HelpWindowId HelpWindowId
		{
			get { return helpWindowId; }
		}

		public override bool IsPickListHelpContext
		{
			get { return true; }
		}



		public StyleSelector RowStyleSelector
		{
			set { BaseDataGrid.RowStyleSelector = value; }
		}

		public override bool Activate()
		{
			IsActive = true;
			if (SelectedItems.Count > 0)
			{
				BaseDataGrid.SetFocusOn(SelectedItems[0], 0, false);
			}

			// Called even with an empty selection, so the command state is requeried on every
			// activation.
			OnSelectionChanged(SelectedItems);
			return true;
		}

		public override void UnregisterEventHandlers()
		{
			base.UnregisterEventHandlers();
			BaseDataGrid.PreviewMouseDoubleClick -= BaseDataGrid_PreviewMouseDoubleClick;
			BaseDataGrid.PreviewKeyDown -= BaseDataGrid_PreviewKeyDown;
			BaseDataGrid.GotKeyboardFocus -= BaseDataGrid_GotKeyboardFocus;
			// The queued initial-selection lambda reads this field when it runs, so it sees null
			// if unregistering happens first.
			initialSelectionMatch = null;
		}


		protected override void HandleDataContextChange()
		{
			base.HandleDataContextChange();

			// The initial selection is applied only when nothing is current, so an existing
			// selection is not replaced.
			if (ItemsView != null && ItemsView.CurrentPosition < 0)
			{
				// We cannot set the initial selection at once while the presenter is being loaded; we postpone it
				// to a later execution cycle.
				Dispatcher.BeginInvoke(InitialSelectionPriority, new Action(() => SelectItem(initialSelectionMatch)));
			}
		}

		protected override void HandleLoadedEvent()
		{
			base.HandleLoadedEvent();

			// Force a redraw after the presenter is loaded
			int currentPosition = ItemsView.CurrentPosition;
			// Leaving the current item and returning to the same position raises the
			// current-changed notifications again. A position of -1 stays -1.
			ItemsView.MoveCurrentTo(null);
			ItemsView.MoveCurrentToPosition(currentPosition);
		}

		protected override void Initialize()
		{
			base.Initialize();

			BaseDataGrid.SelectionMode = DataGridSelectionMode.Single;
			BaseDataGrid.SelectionUnit = DataGridSelectionUnit.FullRow;
			BaseDataGrid.PreviewMouseDoubleClick += BaseDataGrid_PreviewMouseDoubleClick;
			BaseDataGrid.IsTabCircular = false;
			// With Once, the grid is a single tab stop; Tab itself is handled in
			// BaseDataGrid_PreviewKeyDown.
			KeyboardNavigation.SetTabNavigation(BaseDataGrid, KeyboardNavigationMode.Once);
			BaseDataGrid.PreviewKeyDown += BaseDataGrid_PreviewKeyDown;
			BaseDataGrid.GotKeyboardFocus += BaseDataGrid_GotKeyboardFocus;
		}

		protected override void OnPreviewKeyDown(KeyEventArgs e)
		{
			log.InfoFormat("Key:{0} was pressed in the PickListPresenter on:{1}", e.Key, e.OriginalSource);

			// While the criteria drop-down is open, every key passes through untouched, so the
			// drop-down gets Return and Escape.
			if (!CriteriaComboBox.IsDropDownOpen)
			{
				// Return and Escape are consumed here. Only the default branch clears Handled and
				// passes the key on to HandlePreviewKeyDown.
				e.Handled = true;
				switch (e.Key)
				{
					case Key.Return:
						{
							if (allowCheckBoxMultiSelection)
							{
								if (TorriMex.Common.Utils.CommonCommands.AcceptCommand.CanExecute(null, this))
								{
									TorriMex.Common.Utils.CommonCommands.AcceptCommand.Execute(null, null);
								}
							}
							else
							{
								PickCurrentItem();
							}

							break;
						}

					case Key.Escape:
						TorriMex.Common.Utils.CommonCommands.CancelCommand.Execute(TorriMex.Common.Utils.CloseDialogType.Cancel, this);
						break;
					default:
						e.Handled = false;
						HandlePreviewKeyDown(e, allowCheckBoxMultiSelection);
						break;
				}

				// A key may have changed the selection or edit state, so command availability is
				// requeried after each one.
				CommandManager.InvalidateRequerySuggested();
			}
		}

		protected override void OnSelectionChanged(IList newSelection)
		{
			base.OnSelectionChanged(newSelection);
			CommandManager.InvalidateRequerySuggested();
		}

		private void BaseDataGrid_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			// Focus is moved to the first cell only in a read-only grid whose current cell has a
			// column in the grid.
			if (BaseDataGrid.Columns.IndexOf(BaseDataGrid.CurrentCell.Column) >= 0 && BaseDataGrid.IsReadOnly)
			{
				SelectFirstCell(BaseDataGrid.CurrentCell);
			}
		}

		private void BaseDataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Tab is always handled, so it leaves the grid instead of moving between cells:
			// Shift+Tab goes Previous, plain Tab goes Next from the focused cell (Next from the grid
			// itself would enter its first cell).
			if (e.Key == Key.Tab)
			{
				if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift)
				{
					((FrameworkElement)sender).MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));
				}
				else
				{
					((e.OriginalSource as UIElement) ?? (UIElement)sender).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
				}
				
				e.Handled = true;
			}
		}

		private void BaseDataGrid_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			log.InfoFormat("Mouse double click from PickListPresenter on:{0}", e.OriginalSource);
			if (e.ChangedButton == MouseButton.Left &&
				Keyboard.Modifiers == ModifierKeys.None)
			{
				// The hit test should test if the mouse hit the data rows;
				// if the omouse hit the column header area, the default behavior must be allowed
				// (sorting the column).
				object sourceElement = e.OriginalSource;
				// Iterate up the visual/content tree to find if the original source is under a DataGridRow.
				while(sourceElement is System.Windows.FrameworkContentElement)
				{
					// Content elements are not Visuals. Walking Parent up to the first non-content
					// element gives GetAncestor a Visual to start from.
					sourceElement = ((FrameworkContentElement)sourceElement).Parent;
				}
				if (TorriMex.Common.Controls.UIUtils.GetAncestor<DataGridRow>((System.Windows.Media.Visual)sourceElement) != null)
				{
					if (CanPickCurrentItem())
					{
						TorriMex.Common.Utils.CommonCommands.PickItemCommand.Execute(null, this);
					}

					// Handled even when picking is not allowed, so a double-click on a row goes no
					// further. Header clicks reach no DataGridRow and keep their sorting behavior.
					e.Handled = true;
				}
			}
		}

		private bool CanPickCurrentItem()
		{
			// Exactly one item must be selected. When a multi-selection list exists, it must also
			// hold exactly one.
			if (SelectedItems == null || SelectedItems.Count != 1
				|| (SelectedItemsForMultiSelection != null && SelectedItemsForMultiSelection.Count != 1))
			{
				return false;
			}

			return CanPickItemCallback == null || CanPickItemCallback(SelectedItems[0]);
		}

		private void PickCurrentItem()
		{
			// If the edit cannot be committed, nothing is picked and editing continues.
			if (IsEditing && !CommitCurrentEdit())
			{
				return;
			}

			if (TorriMex.Common.Utils.CommonCommands.PickItemCommand.CanExecute(null, this))
			{
				TorriMex.Common.Utils.CommonCommands.PickItemCommand.Execute(null, this);
			}
			else
			{
				// If we cannot pick the item, make sure to at least switch to edit mode if possible.
				// (This is necessary for comboboxes; the first enter moves the focus to the combobox, while
				// the second actually opens the drop down).
				DataGrid.BeginEditCommand.Execute(null, null);
			}
		}

		private void PickItem_CanExecute(object sender, CanExecuteRoutedEventArgs args)
		{
			// Order matters: multi-selection and hidden state disable picking before the selection
			// is looked at.
			if (allowCheckBoxMultiSelection)
			{
				args.CanExecute = false;
			}
			else if (!IsVisible)
			{
				args.CanExecute = false;
			}
			else if (!IsInReadOnlyMode && SelectedItems.Count > 0)
			{
				args.CanExecute = CanPickCurrentItem();
				TorriMex.Common.Utils.LoggingExtensions.LogMessage(log, log4net.Core.Level.Finer,
					"PickList can pick {0} = {1}", SelectedItems[0], args.CanExecute);
			}
			else
			{
				args.CanExecute = false;
				TorriMex.Common.Utils.LoggingExtensions.LogMessage(log, log4net.Core.Level.Finer, "PickList has no selection - cannot pick item.");
			}

			args.Handled = true;
		}

		private void PickItem_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			bool canPick = true;
			// A committed edit can change what CanPickItemCallback sees, so availability is
			// requeried and checked again before picking. An edit that fails to commit stops the
			// pick.
			if (IsEditing)
			{
				canPick = CommitCurrentEdit();
				if (canPick)
				{
					CommandManager.InvalidateRequerySuggested();
					// If we commit the edit, make sure we can actually pick before actually picking.
					canPick = TorriMex.Common.Utils.CommonCommands.PickItemCommand.CanExecute(null, this);
				}
			}

			if (canPick)
			{
				OnItemPicked();
			}

			args.Handled = true;
		}

		private void SelectFirstCell(DataGridCellInfo cellInfo)
		{
			DataGridCellsPresenter presenter = TorriMex.Common.Utils.VisualTreeUtils.GetFirstChildOfType<DataGridCellsPresenter>(
				(DataGridRow)BaseDataGrid.ItemContainerGenerator.ContainerFromItem(cellInfo.Item));
			if (presenter != null)
			{
				(presenter.ItemContainerGenerator.ContainerFromIndex(0) as DataGridCell).Focus();
			}
		}

		public void Dispose()
		{
			UnregisterEventHandlers();
		}

		public virtual Size PreferredSize
		{
			get { return GetPrefferedSize(); }
		}
	}
}
