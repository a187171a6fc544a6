/*
 * Shows the items of a multiple-element manager view model in an MgDataGrid and keeps the grid's
 * columns, selection, editing, focus and dirty state in step with it. HandleDataContextChange
 * rebuilds the columns and binds the view model as ItemsSource. Grid events validate edits and
 * mark the document dirty; the view model's BeforeChange and AfterChange events stop editing
 * before a collection change and restore current item, focus and editing afterwards. BaseDataGrid
 * must be assigned and InitDataGrid called before any grid event is handled, and
 * UnregisterEventHandlers detaches everything again. Binding refreshes requested while the grid is
 * hidden are held back until it gets focus.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using log4net;
using TorriMex.Common.Controls;
using System.Windows.Threading;
using System.Windows.Input;
using System.ComponentModel;
using TorriMex.Studio.Builders;
using System.Reflection;
using TorriMex.Studio.DataElement;
using TorriMex.Common.Utils;
using TorriMex.Common.Logging;
using Controls = System.Windows.Controls;
using System.Windows.Data;
using DataGrid = System.Windows.Controls.DataGrid;
using CollectionChangeEventArgs = TorriMex.Studio.DataElement.CollectionChangeEventArgs;
using TorriMex.Studio.Controls;
using TorriMex.Studio.Utils;
using TorriMex.Common.ViewModel;
using TorriMex.Common.Controls.DataGrid;
using TorriMex.Common.Controls.DataGrid.DataGridValidation;
using TorriMex.Common.Utils.Trees;
using log4net.Core;
using TorriMex.Common.Controls.Extensibility;
using TorriMex.Studio.Validation;

namespace TorriMex.Studio.Forms
{
	/// <summary>
	/// Presenter that handles elements that can vary in number and data.
	/// Currently, this is used to present repeating groups in editor panes.
	/// </summary>
	public class VaryingItemsPresenter : ItemsPresenter
	{
		private static readonly ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Registered without metadata, so the property defaults to false.
        /// </summary>
        public static readonly DependencyProperty DisplayErrorIconProperty = DependencyProperty.Register("DisplayErrorIcon", typeof(bool), typeof(VaryingItemsPresenter));

		private bool focusDataGrid;
		/// <summary>
		/// Set by RefreshBindings when the grid is not visible; BaseDataGrid_GotFocus does the
		/// deferred refresh once and clears it.
		/// </summary>
		private bool bindingRecalculationRequired;
		/// <summary>
		/// The grid's own SelectedItems list as last reported by SelectionChanged; SelectedItems
		/// builds its result from this reference.
		/// </summary>
		private IList dataGridSelectedItems;
		/// <summary>
		/// Index of the first removed item, captured in the before-change handler while the item is
		/// still in the view and clamped after removal.
		/// </summary>
		private int postDeleteItemIndex;
		private IColumnBuilder columnBuilder;

		/// <summary>
		/// Subclasses return true to raise OnPresenterDataChanged after rows are added or removed,
		/// so other panes reflect the change.
		/// </summary>
		protected virtual bool NotifyOtherPresenters
		{
			get { return false; }
		}

		/// <summary>
		/// Runs UpdateStateAfterChange through the dispatcher at Render priority instead of inside
		/// the AfterChange event itself.
		/// </summary>
		private DispatcherSingletonOperation afterChangeOperation;

		/// <summary>
		/// Initialize runs right after columnBuilder is stored, so an override sees the column
		/// builder but not yet afterChangeOperation or focusDataGrid. The presenter itself is made
		/// non-focusable so that keyboard focus lands in the grid.
		/// </summary>
		public VaryingItemsPresenter(IColumnBuilder columnBuilder, bool focusGrid) : base()
		{
			log.DebugFormat("Creating a new presenter of type {0}", GetType().Name);
			this.columnBuilder = columnBuilder;
			Initialize();
			VirtualizingPanel.SetVirtualizationMode(this, VirtualizationMode.Standard);
			this.HasSelection = false;
			this.afterChangeOperation = new DispatcherSingletonOperation(new Action<object, CollectionChangeEventArgs>(UpdateStateAfterChange));
			this.afterChangeOperation.InvocationPriority = DispatcherPriority.Render;
			this.focusDataGrid = focusGrid;
			this.Focusable = false;
			this.AddHandler(TorriMex.Common.Controls.Zoomable.ZoomEvent, new RoutedEventHandler(Zoomable_Zoom));
		}

		/// <summary>
		/// Does none of the setup of the other constructor, so columnBuilder, afterChangeOperation
		/// and the zoom handler stay unset.
		/// </summary>
		public VaryingItemsPresenter()
		{
			// XAML
		}

		public MgDataGrid BaseDataGrid { get; set; }

		/// <summary>
		/// Requires BaseDataGrid to be assigned first; the handlers hooked here are removed again
		/// in UnregisterEventHandlers.
		/// </summary>
		protected void InitDataGrid()
		{
			BaseDataGrid.RowFocusManagerProvider = new ColumnDrivenDataGridFocusManagerProvider(BaseDataGrid);
			RegisterEventHandlers();
		}

		public bool DisplayErrorIcon
		{
			get { return (bool)GetValue(DisplayErrorIconProperty); }
			set { SetValue(DisplayErrorIconProperty, value); }
		}

		private DataGridColumn SavedFocusedColumn { get; set; }

		protected override void HandleDataContextChange()
		{
			// Cleared first so columns built for the new element type are not appended to those of
			// the previous context.
			BaseDataGrid.Columns.Clear();
			columnBuilder.BuildColumns(BaseDataGrid, MultipleElementManager.ElementType);
			BaseDataGrid.ItemsSource = this.MultipleElementManagerViewModel;
			// The same view model serves both as the row source and as the grid's group navigator.
			BaseDataGrid.GroupsNavigator = this.MultipleElementManagerViewModel;
		}

		private void RegisterEventHandlers()
		{
			BaseDataGrid.SelectionChanged += BaseDataGrid_SelectionChanged;
			BaseDataGrid.BeginningEdit += BaseDataGrid_BeginningEdit;
			BaseDataGrid.PreparingCellForEdit += BaseDataGrid_PreparingCellForEdit;
			BaseDataGrid.RowEditEnding += BaseDataGrid_RowEditEnding;
			BaseDataGrid.CellEditEnding += BaseDataGrid_CellEditEnding;
			BaseDataGrid.SourceUpdated += BaseDataGrid_SourceUpdated;
			BaseDataGrid.GotFocus += BaseDataGrid_GotFocus;
		}

		private void BaseDataGrid_GotFocus(object sender, RoutedEventArgs e)
		{
			if (bindingRecalculationRequired)
			{
				UIUtils.UpdateBindingTargets(BaseDataGrid);
				bindingRecalculationRequired = false;
			}
		}

		protected override void RegisterContextEventHandlers(object context)
		{
			base.RegisterContextEventHandlers(context);

			// The change events are hooked only when the context is a multiple-element manager
			// view model; UnregisterContextEventHandlers mirrors this check.
			if (context is IMultipleElementManagerViewModel)
			{
				MultipleElementManagerViewModel.BeforeChange += multipleElementManagerViewModel_BeforeChange;
				MultipleElementManagerViewModel.AfterChange += multipleElementManagerViewModel_AfterChange;
				MultipleElementManagerViewModel.DataChanged += multipleElementManagerViewModel_DataChanged;
			}
		}

		/// <summary>
		/// A data change re-raises the current selection so listeners re-read the data of the
		/// selected items.
		/// </summary>
		private void multipleElementManagerViewModel_DataChanged(object sender, EventArgs e)
		{
			OnSelectionChanged(SelectedItems);
		}

		/// <summary>
		/// Mirrors RegisterEventHandlers and RegisterContextEventHandlers, and also detaches the
		/// drag-and-drop events and the view model's own handlers.
		/// </summary>
		public override void UnregisterEventHandlers()
		{
			base.UnregisterEventHandlers();
			UnregisterContextEventHandlers(DataContext);
			UnRegisterDragAndDropEvents();
			BaseDataGrid.SelectionChanged -= BaseDataGrid_SelectionChanged;
			BaseDataGrid.BeginningEdit -= BaseDataGrid_BeginningEdit;
			BaseDataGrid.PreparingCellForEdit -= BaseDataGrid_PreparingCellForEdit;
			BaseDataGrid.RowEditEnding -= BaseDataGrid_RowEditEnding;
			BaseDataGrid.CellEditEnding -= BaseDataGrid_CellEditEnding;
			BaseDataGrid.SourceUpdated -= BaseDataGrid_SourceUpdated;
			BaseDataGrid.GotFocus -= BaseDataGrid_GotFocus;

			if (MultipleElementManagerViewModel != null)
			{
				((CollectionViewBase)MultipleElementManagerViewModel).UnregisterEventHandlers();
			}
		}

		public override void StopEdit(bool forceUpdate)
		{
			// A manager without rollback always forces the update: forceUpdate false with
			// SupportRollback false becomes true.
			forceUpdate |= !MultipleElementManager.SupportRollback;

			BaseDataGrid.StopEditing(forceUpdate);
		}

		protected override void UnregisterContextEventHandlers(object context)
		{
			base.UnregisterContextEventHandlers(context);

			if (context is IMultipleElementManagerViewModel)
			{
				var pec = (IMultipleElementManagerViewModel)context;
				pec.BeforeChange -= multipleElementManagerViewModel_BeforeChange;
				pec.AfterChange -= multipleElementManagerViewModel_AfterChange;
				pec.DataChanged -= multipleElementManagerViewModel_DataChanged;
			}
		}

		protected override bool CancelEdit()
		{
			return BaseDataGrid.CancelEdit();
		}

		public override bool CommitEdit()
		{
			return BaseDataGrid.CommitEdit();
		}

		public override bool IsReadOnly()
		{
			return BaseDataGrid.IsReadOnly;
		}

		protected override void HandleItemExpansionChange(object item)
		{
			BaseDataGrid.TakeKeyboardFocus();
			BaseDataGrid.ScrollIntoView(item);
		}

		private void BaseDataGrid_PreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
		{
		}

		/// <summary>
		/// A value pushed from a binding to its source marks the document dirty once and flags the
		/// current cell, so RefreshBindings can limit its refresh to the active editor.
		/// </summary>
		private void BaseDataGrid_SourceUpdated(object sender, DataTransferEventArgs e)
		{
			if (!IsDocDataDirty())
			{
				MarkAsDirty();
			}

			BaseDataGrid.CurrentCellIsDirty = true;
		}

		protected virtual void Initialize()
		{
			// do nothing
		}

		/// <summary>
		/// The data context is cast directly, so it must be a multiple-element manager view model
		/// by the time the presenter loads.
		/// </summary>
		protected override void HandleLoadedEvent()
		{
			base.HandleLoadedEvent();
			((IMultipleElementManagerViewModel)this.DataContext).MultipleElementManager.Reset();
		}

		/// <summary>
		/// Rows are expected to hold HierarchyItemView; the edit is vetoed when the view model
		/// refuses to edit the wrapped data.
		/// </summary>
		private void BaseDataGrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
		{
			if (!MultipleElementManagerViewModel.CanEditItem(((HierarchyItemView)e.Row.Item).Data))
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Only committing edits are validated, and a blocking failure cancels the commit so the
		/// cell stays in edit. A single-column template column validates just its active editor and
		/// shows the error inline; other columns walk their parkable elements and stop at the first
		/// blocking failure.
		/// </summary>
		private void BaseDataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
		{
			FrameworkElement element;
			var row = (MgDataGridRow)e.Row;
			if (e.EditAction == DataGridEditAction.Commit)
			{
				log.Debug("Validating cell data");
				if (e.Column is MgDataGridTemplateColumnSingleColumn)
				{
					element = row.ActiveEditor;

					if (element is CustomBaseControl)
					{
						// A custom control is replaced by its first parkable child, the element
						// that actually carries the edited value.
						element = UIUtils.GetFirstParkableControl(element);
					}

					if (UIUtils.IsParkableElement(element) && UIUtils.HasEditableProperty(element))
					{
						if (UIUtils.IsComboBoxEditableTextBox(element))
						{
							// The editable text box inside a combo box is swapped for the combo
							// box itself, which owns the edited binding.
							element = element.TemplatedParent as FrameworkElement;
						}

						var validationResult = ValidateElement(row.Item, element);

						if (!validationResult.IsValid && validationResult.ShouldBlock)
						{
							UIUtils.SetValidationError(e.EditingElement, validationResult.Message);
							e.Cancel = true;
						}
					}
				}
				else
				{
					// Elements are visited in forward focus order, so the first invalid field in
					// tab order is the one reported.
					var parkableElements = VisualTreeHelpers.GetVisualTreeEnumerator(e.EditingElement, item => UIUtils.IsParkableElement(item), FocusNavigationDirection.Next);
					while (parkableElements.MoveNext())
					{
						element = (FrameworkElement)parkableElements.Current;
						var validationResult = ValidateElement(row.Item, element);

						if (!validationResult.IsValid && validationResult.ShouldBlock)
						{
							// Choosing Cancel in the message box reloads the element from its
							// source, discarding the typed value, while the edit itself still
							// stays open.
							if (ValidationErrorMessageBox.Show(validationResult.Message) == MessageBoxResult.Cancel)
							{
								UIUtils.UpdateBindingTargets(element);
							}

							e.Cancel = true;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns Valid for a null element or a read-only text box. Otherwise it asks the view
		/// model to validate the edited property value, then downgrades a failure to non-blocking
		/// when the edited value equals the source value's string form, since the model would not
		/// change: a source of 5 and an editor holding "5" do not block.
		/// </summary>
		private ValidationResultPresenter ValidateElement(object item, FrameworkElement element)
		{
			if (element != null)
			{
				var editedTextBox = element as TextBox;
				if (editedTextBox == null || !editedTextBox.IsReadOnly)
				{
					log.Debug("Validating cell data");
					string propertyName;
					object propertyValue;
					UIUtils.GetEditedValueInfo(element, out propertyName, out propertyValue);

					var validationResult = MultipleElementManagerViewModel.ValidateFieldData(item, propertyName, propertyValue);

					//do not validate if source property is equal to target view model property - so the data in the model was not affected;
					var editableProperty = UIUtils.GetEditableProperty(element);
					var bindingExpression = element.GetBindingExpression(editableProperty);
					//source
					var propertyValueSource = ValueExtractor.ExtractValue<object>(bindingExpression.DataItem, bindingExpression.ParentBinding.Path.Path);
					if (propertyValueSource != null && propertyValue.Equals(propertyValueSource.ToString()))
					{
						validationResult.SetNoBlock();
					}

					return validationResult;
				}
			}
			return ValidationResultPresenter.Valid;
		}

		/// <summary>
		/// Only a committed row is pushed to the view model through
		/// IEditableCollectionView.CommitEdit; a cancelled row edit is not handled here.
		/// </summary>
		private void BaseDataGrid_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
		{
			if (e.EditAction == DataGridEditAction.Commit)
			{
				log.Debug("Committing row data");

				var item = ((HierarchyItemView)e.Row.Item).Data;
				((IEditableCollectionView)MultipleElementManagerViewModel).CommitEdit();
			}
		}

		protected void UnselectCurrentItem()
		{
			// Clears both selection and current item so no row remains current while its item is
			// being replaced or removed.
			BaseDataGrid.SelectedItem = BaseDataGrid.CurrentItem = null;
		}

		public override bool IsSelectionSupported
		{
			get { return true; }
		}
		
		protected override void OnSelectionChanged(IList newSelection)
		{
			log.DebugFormat("Selection changed. New count: {0}", newSelection.Count);
			// HasSelection is updated before the base call so handlers raised there already see
			// the new value.
			HasSelection = newSelection.Count > 0;
			base.OnSelectionChanged(newSelection);
		}

		public virtual bool HasSelection 
		{
			get; 
			protected set; 
		}

		private void BaseDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (BaseDataGrid.SelectedItems != null)
			{
				// Skipped when the grid reports no selection list, leaving the previous reference
				// in place.
				dataGridSelectedItems = BaseDataGrid.SelectedItems;
				OnSelectionChanged(SelectedItems);
			}
		}

		/// <summary>
		/// Returns a new array on each call and an empty one before the grid has reported any
		/// selection. When the first selected entry is a HierarchyItemView, all entries are
		/// unwrapped to their Data and entries of any other type are dropped.
		/// </summary>
		public override IList SelectedItems
		{
			get
			{
				log.Debug("Retrieving selected items from data grid.");
				var items = new object[] { };
				if (dataGridSelectedItems != null)
				{
					// Wrap if necessary.
					if (dataGridSelectedItems.Count > 0 && dataGridSelectedItems[0] is HierarchyItemView)
					{
						items = dataGridSelectedItems.OfType<HierarchyItemView>().Select(a => a.Data).ToArray();
					}
					else
					{
						items = dataGridSelectedItems.Cast<object>().ToArray();
					}
				}
				return items;
			}
		}

		/// <summary>
		/// Any exception from moving the current item is swallowed, so a failed clear leaves the
		/// current item unchanged.
		/// </summary>
		public void ClearSelection()
		{
			try
			{
				((ICollectionView)DataContext).MoveCurrentTo(null);
			}
			catch (Exception)
			{
				//empty due to runtime exception are sometime happening: issue BuildQueueMessage no current item but can select group MoveCurrentToPosition 1
			}
		}

		/// <summary>
		/// Nothing happens on an empty view; otherwise the first match is made current and scrolled
		/// into view, falling back to position 0 when FindIndex returns -1. The scroll indexes the
		/// grid's Items with the view position, so both must list rows in the same order.
		/// </summary>
		public override void SelectItem(Predicate<object> match)
		{
			// Select the first item if match fails.
			int itemIndex = 0;
			// Do not select if data grid is empty.
			if (((CollectionViewBase)this.DataContext).Count == 0)
				return;
			// Clear selection before setting the new selection.
			this.ClearSelection();
			// Attempt to find the item to select.
			itemIndex = ((IIndexedCollectionView)this.DataContext).FindIndex(match);
			// Fallback: select first item.
			if (itemIndex < 0)
				itemIndex = 0;
			((ICollectionView)this.DataContext).MoveCurrentToPosition(itemIndex);
			BaseDataGrid.ScrollIntoView(BaseDataGrid.Items[itemIndex]);
		}

		protected override void OnPreviewKeyDown(KeyEventArgs e)
		{
			TorriMex.Common.Utils.LoggingExtensions.LogSeparator(log, Level.Debug);
			TorriMex.Common.Utils.LoggingExtensions.DebugLogMethod(log, e.Key);

			// Keypad plus and minus expand and collapse the current item only outside edit mode,
			// where they would otherwise reach the editor as text.
			switch (e.Key)
			{
				case Key.Add:
					if (!IsEditing)
					{
						MultipleElementManagerViewModel.ExpandCurrentItem();
						e.Handled = true;
					}
					break;
				case Key.Subtract:
					if (!IsEditing)
					{
						MultipleElementManagerViewModel.CollapseCurrentItem();
						e.Handled = true;
					}
					break;
				default:
					// While editing, other keys go to SetDirtyForSpecialKeys; the base handler
					// runs for every key either way.
					if (IsEditing)
					{
						SetDirtyForSpecialKeys(e.Key, e.OriginalSource);
					}
					break;
			}

			base.OnPreviewKeyDown(e);
		}

		public override bool IsEditing
		{
			get { return BaseDataGrid.IsInEdit; }
		}

		protected override void MoveFocusToCurrentItem()
		{
			BaseDataGrid.UpdateFocusAndBeginEditing();
		}

		protected override void OnPreviewTextInput(TextCompositionEventArgs e)
		{
			// Typing into an editable text element during an edit marks the document and the
			// current cell dirty before any binding update.
			if (isEditableText(e.OriginalSource) && IsEditing)
			{
				if (!IsDocDataDirty())
				{
					MarkAsDirty();
				}

				BaseDataGrid.CurrentCellIsDirty = true;
			}
		}

		private void multipleElementManagerViewModel_BeforeChange(object sender, CollectionChangeEventArgs eventArgs)
		{
			OnMultipleElementManagerViewModelBeforeChange(sender, eventArgs);
		}

		/// <summary>
		/// While editing, a Replace or Remove cancels the edit, detaches row handlers and clears
		/// the current item so the affected row is not left in edit; other actions stop editing
		/// without forcing the update.
		/// </summary>
		protected virtual void OnMultipleElementManagerViewModelBeforeChange(object sender, CollectionChangeEventArgs eventArgs)
		{
			log.DebugFormat("Handling pre action event of {0}. Action is {1}", sender, eventArgs.Action);

			if (IsEditing)
			{
				if (eventArgs.Action == NotifyCollectionChangedAction.Replace || eventArgs.Action == NotifyCollectionChangedAction.Remove)
				{
					CancelEdit();

					BaseDataGrid.UnregisterRowEventHandlers();

					UnselectCurrentItem();
				}
				else
				{
					BaseDataGrid.StopEditing(false);
				}
			}

			if (eventArgs.Action == NotifyCollectionChangedAction.Remove)
			{
				// Captured now because after the removal the item no longer has an index in the
				// view.
				postDeleteItemIndex = ((CollectionViewBase)this.MultipleElementManagerViewModel).IndexOf(eventArgs.Changeset.First());
			}
		}

		private void multipleElementManagerViewModel_AfterChange(object sender, CollectionChangeEventArgs eventArgs)
		{
			// The post-change work is deferred so it runs after the collection change has been
			// processed.
			afterChangeOperation.BeginInvoke(sender, eventArgs);
		}

		/// <summary>
		/// Copies the view model's current item to the grid, then handles the action. Add and
		/// Replace make the first changed item visible and current and start editing, with Add
		/// first moving to the first cell; Remove picks the row that now sits at the removed
		/// position.
		/// </summary>
		protected virtual void UpdateStateAfterChange(object sender, CollectionChangeEventArgs eventArgs)
		{
			log.DebugFormat("Handling post action event of {0}. Action is {1}", sender, eventArgs.Action);

			BaseDataGrid.CurrentItem = this.MultipleElementManagerViewModel.CurrentItem;

			switch (eventArgs.Action)
			{
				case NotifyCollectionChangedAction.Add :
				case NotifyCollectionChangedAction.Replace :
					this.HierarchyView.EnsureVisibility(eventArgs.Changeset.First());
					this.ItemsView.MoveCurrentTo(eventArgs.Changeset.First());

					if (eventArgs.Action == NotifyCollectionChangedAction.Add)
					{
						// Move to first cell.
						MgDataGrid.MoveToFirstCell.Execute(null, BaseDataGrid);
					}

					BaseDataGrid.UpdateFocusAndBeginEditing();
					break;
				case NotifyCollectionChangedAction.Remove:
					// Clamping keeps the position inside the shrunken view: with three rows and
					// the last (index 2) removed, Count is 2 and the position becomes 1. An
					// emptied view gives -1, which places the current position before the first
					// item.
					postDeleteItemIndex = Math.Min(postDeleteItemIndex, this.ItemsView.Count - 1);
					this.ItemsView.MoveCurrentToPosition(postDeleteItemIndex);

					BaseDataGrid.TakeKeyboardFocus();
					break;
			}

			if (NotifyOtherPresenters)
			{
				switch (eventArgs.Action)
				{
					case NotifyCollectionChangedAction.Add:
					case NotifyCollectionChangedAction.Remove:
						//When adding/removing line from another panel, we want to reflect the change in the editor panel too.
						log.Debug("line added/removed, notify editor pane");
						OnPresenterDataChanged(MultipleElementManager.GetDataChangeEventArgs());
						break;
				}
			}
		}

		/// <summary>
		/// While the returned object is alive, the grid's begin-edit command is suppressed;
		/// disposing it restores editing.
		/// </summary>
		protected override IDisposable DisableEditing()
		{
			return new CommandSuppresser(DataGrid.BeginEditCommand, BaseDataGrid);
		}

		protected override void CleanMultiSelectionAndSelectCurrentItem()
		{
			if (BaseDataGrid != null)
			{
				// Clear Multiselection and select the current item.
				((IDragAndDropSelectedItems)BaseDataGrid).CleanMultiSelectionAndSelectCurrentItem();
			}
		}
		/// <summary>
		/// Uses the same forcing rule as StopEdit, but returns the grid's result of stopping the
		/// edit.
		/// </summary>
		public override bool CommitCurrentEdit()
		{
			bool forceUpdate = !MultipleElementManager.SupportRollback;
			return BaseDataGrid.StopEditing(forceUpdate);
		}

		public override bool BeginEditOnCurrentEdit()
		{
			return BaseDataGrid.BeginEdit();
		}
		
		public override void RefreshDisplayBindings(DataChangeEventArgs e)
		{
			// Only collection data changes trigger a refresh; other change kinds leave the
			// bindings as they are.
			if (e is CollectionDataChangeEventArgs)
			{
				RefreshBindings();
			}
		}

		protected void RefreshBindings()
		{
			log.DebugFormat("MultipleElementsManagerPresenterBase: Refreshing binding expressions, presenter: {0}", this);

			DependencyObject current = null;

			// When the current cell is dirty, its active editor is passed on and the flag is
			// cleared; the flag is cleared even if the refresh itself is deferred.
			if (BaseDataGrid.CurrentCellIsDirty)
			{
				current = BaseDataGrid.CurrentRow.ActiveEditor as DependencyObject;
				BaseDataGrid.CurrentCellIsDirty = false;
			}

			if (BaseDataGrid.IsVisible)
			{
				// Note: For optimization, we pass the current editor since it was updated in an infinite loop, so we limit that the editor update to it.
				UIUtils.UpdateBindingTargets(BaseDataGrid, current);
			}
			else
			{
				// A hidden grid is refreshed later, on its next GotFocus, rather than now.
				bindingRecalculationRequired = true;
			}
		}

		public override void OnClosing()
		{
			// An open edit is cancelled before closing, so uncommitted cell values are discarded.
			CancelEdit();
			base.OnClosing();
		}

		public override ItemsControl ItemsControl
		{
			get { return BaseDataGrid; }
		}

	}
}
