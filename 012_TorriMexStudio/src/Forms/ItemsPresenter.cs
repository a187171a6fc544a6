/*
 * Acts as the abstract base for grid presenters whose DataContext is a multiple-element view model
 * (also used as a hierarchy and indexed collection view). Copy, Cut and Paste arrive as routed
 * commands through class-level bindings, and studio commands arrive through CanExec and
 * HandleCommand. HandleCommand suspends automatic edit starts, saves the current position, and
 * runs DoActionOnOneItem on the current item or on each snapshot multi-selected item. It then
 * restores the position and settles the clipboard. DataContext changes move the expansion-event
 * subscriptions from the old context to the new one, and document persistence calls are forwarded
 * to the DataContext when it implements IPersistDocData. Drag and drop is wired through a
 * DataGridDragAndDropExtender on the ItemsControl and reuses the clipboard line-manipulation
 * paths.
 */
#pragma warning disable 1591

namespace TorriMex.Studio.Forms
{
	#region Using Directives

	using System;
	using System.Linq;
	using System.Reflection;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows;
	using System.Windows.Input;
	using System.Windows.Threading;
	using System.Windows.Controls;

	using log4net;
	using log4net.Core;
	using TorriMex.Common;
	using TorriMex.Common.Utils;
	using com.torrimex.util;
	using TorriMex.Common.Controls;
	using TorriMex.Common.ViewModel;
	using TorriMex.Studio.Utils;
	using TorriMex.Studio.Project;
	using TorriMex.Studio.DataElement;
	using TorriMex.Studio.Bridge;
	using TorriMex.Studio.JumpToRow;
	using TorriMex.Studio.LineManipulation;
	using TorriMex.Studio.Navigation;
	using TorriMex.Common.Controls.Extensibility;
	using TorriMex.Common.Controls.DataGrid;

	#endregion

	public abstract partial class ItemsPresenter : PresenterBase
		, INotifyNewSelection, IPersistDocData, ICommandHandler, INotifyItemPicked
	{
		#region Abstract Methods

		/// <summary>
		/// Combined in CanExec with the context's AllowsEditing flag; either one makes the
		/// presenter count as read-only.
		/// </summary>
		public abstract bool IsReadOnly();
		/// <summary>
		/// Most modifying cases in DoActionOnOneItem run only when this returns true; otherwise the
		/// action is skipped silently.
		/// </summary>
		public abstract bool CommitEdit();
		/// <summary>
		/// Delete goes ahead only when this returns true. ReloadDocData also calls it but ignores
		/// the result.
		/// </summary>
		protected abstract bool CancelEdit();
		protected abstract void CleanMultiSelectionAndSelectCurrentItem();
		protected abstract void HandleDataContextChange();
		protected abstract void HandleItemExpansionChange(object item);
		protected abstract void MoveFocusToCurrentItem();

		/// <summary>
		/// AlwaysBeginEditTrigger casts this to DataGrid. HandleDownKey and HandleUpKey test it for
		/// IMultiSelection, and drag-and-drop looks up extenders on it.
		/// </summary>
		public abstract ItemsControl ItemsControl
		{
			get;
		}

		#endregion

		public event EventHandler<ItemPickedEventArgs> ItemPicked;

		/// <summary>
		/// Set by SetEditMode, which OnInitialized calls. DisableEditing uses it, so HandleCommand
		/// relies on initialization having run.
		/// </summary>
		private ItemsPresenter.BeginEditTriggerBase beginEditTrigger;
		/// <summary>
		/// Holds the last mode passed to SetEditMode. A call with the same mode does nothing.
		/// </summary>
		private DataGridEditMode currentEditMode;

		private static log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#region Constructors

		/// <summary>
		/// Class bindings apply to every instance and route to the virtual OnCanExecuteCommand and
		/// OnExecutedCommand, so subclasses can override both.
		/// </summary>
		static ItemsPresenter()
		{
			//	Create command bindings from the presenter-handled component classes
			//  to the presenter's common Copy, Cut and Paste implementations.
			//	NOTE: This method needs to be executed before the ItemsPresenter
			//	constructor, and thus the ItemsPresenter's static constructor is
			//	the most appropriate place for this logic.
			CommandBinding copyCommandBinding = new CommandBinding(ApplicationCommands.Copy, OnExecutedCommand, OnCanExecuteCommand);
			CommandManager.RegisterClassCommandBinding(typeof(ItemsPresenter), copyCommandBinding);

			CommandBinding cutCommandBinding = new CommandBinding(ApplicationCommands.Cut, OnExecutedCommand, OnCanExecuteCommand);
			CommandManager.RegisterClassCommandBinding(typeof(ItemsPresenter), cutCommandBinding);

			CommandBinding pasteCommandBinding = new CommandBinding(ApplicationCommands.Paste, OnExecutedCommand, OnCanExecuteCommand);
			CommandManager.RegisterClassCommandBinding(typeof(ItemsPresenter), pasteCommandBinding);
		}

		/// <summary>
		/// DataContextChanged drives the hook-up of expansion events. The BeginEditCommand binding
		/// is reached by CanExecute queries that route through this presenter.
		/// </summary>
		public ItemsPresenter()
			: base()
		{
			DataContextChanged += new DependencyPropertyChangedEventHandler(This_DataContextChanged);

			// This binding to a dummy command allows us to control this command by setting this Binding.CanDoExecute we defined.
			CommandBinding beginEditCommandBinding = new CommandBinding(System.Windows.Controls.DataGrid.BeginEditCommand, BeginEditCommand_Executed, BeginEditCommand_CanExecute);
			CommandBindings.Add(beginEditCommandBinding);
		}
		#endregion

		#region Properties

		/// <summary>
		/// Passed to the help window when no HelpWindowId is set.
		/// </summary>
		public virtual bool IsPickListHelpContext
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// This and the next two properties reinterpret DataContext through `as`, so each is null
		/// when the context does not implement that interface.
		/// </summary>
		protected IHierarchyView HierarchyView
		{
			get
			{
				return DataContext as IHierarchyView;
			}
		}

		protected IIndexedCollectionView ItemsView
		{
			get
			{
				return DataContext as IIndexedCollectionView;
			}
		}

		protected ItemsControl RootItemsControl
		{
			get;
			private set;
		}

		public IMultipleElementManagerViewModel MultipleElementManagerViewModel
		{
			get
			{
				return DataContext as IMultipleElementManagerViewModel;
			}
		}

		/// <summary>
		/// Null when DataContext is not an IMultipleElementManagerViewModel.
		/// </summary>
		protected MultipleElementManager MultipleElementManager
		{
			get
			{
				if (MultipleElementManagerViewModel == null)
				{
					return null;
				}

				return MultipleElementManagerViewModel.MultipleElementManager;
			}
		}

		#endregion

		#region Virtual Methods

		/// <summary>
		/// Behaviour depends on the concrete view model type: the plain view model refreshes each
		/// selected ITableElement one by one and skips other items, while the composite refreshes
		/// the whole selection. Any other type does nothing.
		/// </summary>
		public override void RefreshSelectedItemBeforeActivate()
		{
			if (SelectedItems != null)
			{
				if (MultipleElementManagerViewModel is MultipleElementManagerViewModel)
				{
					foreach (var item in SelectedItems)
					{
						if (item is ITableElement)
						{
							((MultipleElementManagerViewModel)MultipleElementManagerViewModel).RefreshGuiItemBySender((ITableElement)item);
						}
					}
				}
				else if (MultipleElementManagerViewModel is MultipleElementManagerViewModelComposite)
				{
					((MultipleElementManagerViewModelComposite)MultipleElementManagerViewModel).RefreshSelectedItems(SelectedItems);
				}
			}
		}

		/// <summary>
		/// Works in two stages. The first switch rejects editing, read-only, and empty-collection
		/// cases and answers some commands outright. Commands that break out, or that it does not
		/// list, go to the second switch for the view model's capability check. For example,
		/// DeleteLine on a writable presenter falls through to CanDeleteCurrentLine, while the same
		/// command when read-only returns false.
		/// </summary>
		public override bool CanExec(CommandType command, IUIContext context)
		{
			// With a null context, which is how HandleCommand and OnCanExecuteCommand call this,
			// only IsReadOnly decides.
			bool isReadOnly = ( ( (context != null) && !context.AllowsEditing ) || IsReadOnly());
			switch (command.ID) 
			{
				// Copy is allowed even when read-only; only an active edit blocks it.
				case StudioCommand.Copy:
					if (IsEditing)
					{
						return false;
					}
					else
					{
						return true;
					}
				case StudioCommand.Cut:
					if (IsEditing)
					{
						return false;
					}
					else if (MultipleElementManagerViewModel.SupportLineManipulation(GetLineManipulationTypeByCommandId(command.ID)))
					{
						return (MultipleElementManagerViewModel.CanDoLineManipulation(GetLineManipulationTypeByCommandId(command.ID),
																					  MultipleElementManagerViewModel.CurrentTableElement));
					}
					else
					{
						return false;
					}
				// Paste also needs the line-manipulation clipboard to hold data in this view
				// model's Format, so data copied in another format keeps Paste disabled.
				case StudioCommand.Paste:
					if (IsEditing || isReadOnly)
					{
						return false;
					}
					else if (MultipleElementManagerViewModel.SupportLineManipulation(GetLineManipulationTypeByCommandId(command.ID)) &&
							 MultipleElementManagerViewModel.Format != null &&
							 LineManipulationUtils.LineManipulationClipboard.ContainsData(MultipleElementManagerViewModel.Format))
					{
						return true;
					}
					else
					{
						return false;
					}

				case StudioCommand.CreateLine:
				case StudioCommand.DeleteLine:
				case StudioCommand.CreateHeaderLine:
				case StudioCommand.CreateLineBefore:
				case StudioCommand.CreateHeaderLineBefore:
				case StudioCommand.DeleteLineRange:
					if (isReadOnly)
					{
						return false;
					}
					else
					{
						break;
					}
                // These return from here. An empty collection or read-only state gives false
                // before the view model is asked.
                case StudioCommand.RepeatEntries:
                case StudioCommand.MoveEntries:
					if (isReadOnly  || MultipleElementManager.DataElementCollection.Items.Count == 0)
					{
						return false;
					}

                    LineManipulationType type = GetLineManipulationTypeByCommandId(command.ID);
					return (MultipleElementManagerViewModel.SupportLineManipulation(type) &&
							MultipleElementManagerViewModel.CanDoLineManipulation(type,
																				  MultipleElementManagerViewModel.CurrentTableElement));
				// Overwriting needs a current item and at least two items; for example, a
				// single-row collection rejects it.
				case StudioCommand.OverwriteEntry:
					if (isReadOnly || ((ICollectionView)MultipleElementManagerViewModel).CurrentItem == null || (MultipleElementManager.DataElementCollection.Items.Count <= 1))
					{
						return false;
					}
					else
					{
						break;
					}

				case StudioCommand.ShowComment:
					return CommonCommands.ShowCommentCommand.CanExecute(null, null);

				case StudioCommand.JumpToRow:
					return this.MultipleElementManagerViewModel.SupportJumpToRow();
			}

			// Reached by commands that broke out of the first switch and by commands it does not
			// list, such as Zoom, the checker commands, Help and OpenExpressionEditor.
			switch (command.ID)
			{
				case StudioCommand.CreateLine:
					return MultipleElementManagerViewModel.CanCreateLineAfterCurrentLine();

				case StudioCommand.DeleteLine:    
				case StudioCommand.DeleteLineRange:
					return MultipleElementManagerViewModel.CanDeleteCurrentLine();

				case StudioCommand.CreateHeaderLine:
					return MultipleElementManagerViewModel.CanCreateHeaderLineAfterCurrentLine();

				case StudioCommand.CreateLineBefore:
                    return MultipleElementManagerViewModel.CanCreateLineBeforeCurrentLine();

				case StudioCommand.CreateHeaderLineBefore:
					return MultipleElementManagerViewModel.CanCreateHeaderLineBeforeCurrentLine();

				case StudioCommand.Zoom:
					// Zoom stays enabled when either zooming or picking is possible for the
					// current item.
					return CanExecuteZoomCommand() || CanExecutePickItemCommand();
                            
                case StudioCommand.ExecuteChecker:
                case StudioCommand.ExecuteCheckerToEnd:
                case StudioCommand.ExecuteNextChecker:
                    return MultipleElementManagerViewModel.CanExecuteChecker();

				case StudioCommand.RepeatEntries:
                case StudioCommand.MoveEntries:
                case StudioCommand.OverwriteEntry:
					return (MultipleElementManagerViewModel.SupportLineManipulation(GetLineManipulationTypeByCommandId(command.ID)) &&
							MultipleElementManagerViewModel.CanDoLineManipulation(GetLineManipulationTypeByCommandId(command.ID),
																				  MultipleElementManagerViewModel.CurrentTableElement));

				case StudioCommand.Help:
					return true;

				case StudioCommand.OpenExpressionEditor:
					return true;
			
					// Any other command, MobileDesignMode included, is reported as not executable.
					default:
						return false;
			}
		}

		protected virtual void OnEditModeChanged(DataGridEditMode editMode) { }

		/// <summary>
		/// The old trigger is detached before a new one is created, so only one trigger ever drives
		/// edit starts. OnEditModeChanged runs after the new trigger is attached.
		/// </summary>
		public void SetEditMode(DataGridEditMode editMode)
		{
			if (editMode != currentEditMode)
			{
				if (beginEditTrigger != null)
				{
					beginEditTrigger.Detach();
				}

				currentEditMode = editMode;
				if (editMode == DataGridEditMode.AlwaysBeginEdit)
				{
					beginEditTrigger = new ItemsPresenter.AlwaysBeginEditTrigger();
				}
				else
				{
					beginEditTrigger = new ItemsPresenter.BeginEditOnNewItemTrigger();
				}
				beginEditTrigger.AttachTo(this);

				OnEditModeChanged(editMode);
			}
		}

        /// <summary>
        /// A hierarchy wrapper is unwrapped to its Data before the pick command is asked, so the
        /// command sees the data object rather than the row view.
        /// </summary>
        protected virtual bool CanExecutePickItemCommand()
		{
			object currentItem = ItemsView.CurrentItem;
			if (currentItem is HierarchyItemView)
			{
				currentItem = ((HierarchyItemView)currentItem).Data;
			}

			return CommonCommands.PickItemCommand.CanExecute(currentItem, this);
		}

		/// <summary>
		/// RootItemsControl is looked up once. When items exist but none is current (position -1),
		/// one is chosen so the grid has a row to focus.
		/// </summary>
		protected override void HandleLoadedEvent()
		{
			base.HandleLoadedEvent();

			if (RootItemsControl == null)
			{
                RootItemsControl = TorriMex.Common.Controls.UIUtils.GetVisualChild<ItemsControl>(this);
			}

            if(ItemsView != null && ItemsView.Count > 0 )
            {
                 //When the item have not initialize with place, move to begin place before focus on the grid
                 if (ItemsView.CurrentPosition == -1)
                 {
                      MoveCurrentToFirstParkableItem();
                 }
            }
		}

        /// <summary>
        /// Unloading clears clipboard data of this view model's Format, so cut or copied rows do
        /// not outlive the presenter.
        /// </summary>
        protected override void HandleUnLoadedEvent()
        {
            base.HandleUnLoadedEvent();
            ClearDataFromClipboard();
        }

        /// <summary>
        /// The base picks the first item. Subclasses override this to skip rows that cannot be
        /// parked on.
        /// </summary>
        protected virtual void MoveCurrentToFirstParkableItem()
		{
			this.ItemsView.MoveCurrentToFirst();
		}

		/// <summary>
		/// AlwaysBeginEdit is the mode set after initialization; SetEditMode can replace it later.
		/// </summary>
		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);

			SetEditMode(DataGridEditMode.AlwaysBeginEdit);
		}
        


		/// <summary>
		/// The target is the ItemsPresenter instance whose class binding caught the routed command.
		/// </summary>
		private static void OnCanExecuteCommand(object target, CanExecuteRoutedEventArgs args)
		{
			((ItemsPresenter)target).OnCanExecuteCommand(args);
		}
		private static void OnExecutedCommand(object target, ExecutedRoutedEventArgs args)
		{
			((ItemsPresenter)target).OnExecutedCommand(args);
		}


		/// <summary>
		/// Blocks editing when more than one row is selected and marks the query handled. Otherwise
		/// the args are left untouched, so the result comes from elsewhere in the routing.
		/// </summary>
		private void BeginEditCommand_CanExecute(object sender, CanExecuteRoutedEventArgs args)
		{
			if (SelectedItems.Count > 1)
			{
				args.CanExecute = false;
				args.Handled = true;
			}
		}
		private void BeginEditCommand_Executed(object sender, ExecutedRoutedEventArgs args) { }





		#region DataContextChanged

		/// <summary>
		/// Done in order: handlers come off the old context, the subclass handles the transition,
		/// and handlers go on the new context. OldValue is null on the first assignment, so nothing
		/// is unregistered then.
		/// </summary>
		private void This_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			log.LogSeparator(Level.Debug);
			log.DebugFormat("DataContext changed");

			// 1:	Unregister for events from source data object (if it's a [hierarchical] view to one).
			if (e.OldValue != null)
			{
				UnregisterContextEventHandlers(e.OldValue);
			}

			// 2:	Handle transition from old data context to source data object.
			HandleDataContextChange();

			// 3:	Register for events from source data object (if it's a [hierarchical] view to one).
			RegisterContextEventHandlers(DataContext);
		}
		#endregion

		#region Context Event Handlers

		/// <summary>
		/// Expanded and collapsed events let the subclass react after the hierarchy changes. The
		/// -ing events call StopEdit(false) before the change happens.
		/// </summary>
		private void ViewModel_ItemCollapsed(object sender, ItemExpansionChangedEventArgs e)
		{
			log.DebugLogMethod();

			HandleItemExpansionChange(e.Item);
		}

		private void ViewModel_ItemCollapsing(object sender, ItemExpansionChangedEventArgs e)
		{
			StopEdit(false);
		}

		private void ViewModel_ItemExpanded(object sender, ItemExpansionChangedEventArgs e)
		{
			log.DebugLogMethod();

			HandleItemExpansionChange(e.Item);
		}

		private void ViewModel_ItemExpanding(object sender, ItemExpansionChangedEventArgs e)
		{
			StopEdit(false);
		}
		#endregion
		#endregion

		#region Methods

		/// <summary>
		/// Focus moves to the current item only when the base activation succeeded.
		/// </summary>
		public override bool Activate()
		{
			bool activateResult = base.Activate();

			if (activateResult)
			{
				MoveFocusToCurrentItem();
				return true;
            }
            else
            {
                return false;

            }
		}

		/// <summary>
		/// A null pick leaves the current item unchanged. Otherwise the view's current item moves
		/// to the picked object.
		/// </summary>
		public void BeforePickItem(object pickedItem)
		{
			if (pickedItem != null)
			{
				// The presenter receives data objects that represents expression editor host,
				// while we work with presentation objects for expansion state.
				ItemsView.MoveCurrentTo(pickedItem);
			}
		}

		/// <summary>
		/// Returns the underlying data instead of a HierarchyItemView wrapper, matching what
		/// callers of pick operations receive.
		/// </summary>
		public object FindItemByDisplayIndex(int displayIndex)
		{
			object findItem = MultipleElementManagerViewModel.FindItemByDisplayIndex(displayIndex);
			if (findItem is HierarchyItemView)
			{
				return ((HierarchyItemView)findItem).Data;
			}
			else
			{
				return findItem;
			}
		}

		public virtual void MoveToRow(object item)
		{
		}

		/// <summary>
		/// Requires a hierarchical DataContext, because HierarchyView is dereferenced without a
		/// null check.
		/// </summary>
		public void MoveCurrentToItem(object item)
		{
			// 1:	Make sure item becomes visible.
			HierarchyView.EnsureVisibility(item);

			// 2:	Call subclass (some subclasses will like to know when the item becomes current).
			MoveToRow(item);

			// 3:	Move focus to item.
			MoveFocusToCurrentItem();
		}

		public virtual void SelectItem(Predicate<object> match)
		{
		}

		public virtual void EnsureFocusOnParkableCellWIthDispatcher()
		{
		}

		protected override void AfterZoom(FrameworkElement control, ZoomType zoomType)
		{
		}

		/// <summary>
		/// Puts the current data item into edit through the hierarchy view's
		/// IEditableCollectionView side before the zoom control opens.
		/// </summary>
		protected override void BeforeZoom(FrameworkElement control, ZoomType zoomType)
		{
			// Force the item to be in edit mode before zooming,
			// thus removing the temporary mode (if previously existed).
			((IEditableCollectionView)HierarchyView).EditItem(HierarchyView.CurrentDataItem);
		}

		protected virtual string GetElementDescription(object element)
        {
            return element.ToString();
        }

		/// <summary>
		/// Does nothing without subscribers. A HierarchyItemView current item is unwrapped to its
		/// Data, and a picked Folder ends the method without raising the event.
		/// </summary>
		protected virtual void OnItemPicked()
		{
			if (ItemPicked != null)
			{
				//Set the event args attributes accordingly
				ItemPickedEventArgs ItemPickedArgs = new ItemPickedEventArgs();

				HierarchyItemView cur = ((ICollectionView)this.DataContext).CurrentItem as HierarchyItemView;
				if (cur == null)
					ItemPickedArgs.PickedItem = ((ICollectionView)this.DataContext).CurrentItem;
				else
					ItemPickedArgs.PickedItem = cur.Data;

				//We should not support picking for Studio Folders
				if (ItemPickedArgs.PickedItem is Studio.Repositories.Folder) 
					return;

				ItemPickedArgs.PickedItemDescription = GetElementDescription(ItemPickedArgs.PickedItem);
				ItemPicked(this, ItemPickedArgs);
			}
		}
		/// <summary>
		/// Must stay symmetrical with UnregisterContextEventHandlers; contexts that are not
		/// IHierarchyView get no subscriptions.
		/// </summary>
		protected virtual void RegisterContextEventHandlers(object context)
		{
			// 1:	Register for events from source data object (if it's a [hierarchical] view to one).
			if (context is IHierarchyView)
			{
				((IHierarchyView)context).ItemCollapsing += ViewModel_ItemCollapsing;
				((IHierarchyView)context).ItemExpanding += ViewModel_ItemExpanding;
				((IHierarchyView)context).ItemCollapsed += ViewModel_ItemCollapsed;
				((IHierarchyView)context).ItemExpanded += ViewModel_ItemExpanded;
			}
		}
		protected virtual void UnregisterContextEventHandlers(object context)
		{
			// 1:	Unregister for events from source data object (if it's a [hierarchical] view to one).
			if (context is IHierarchyView)
			{
				((IHierarchyView)context).ItemCollapsing -= ViewModel_ItemCollapsing;
				((IHierarchyView)context).ItemExpanding -= ViewModel_ItemExpanding;
				((IHierarchyView)context).ItemCollapsed -= ViewModel_ItemCollapsed;
				((IHierarchyView)context).ItemExpanded -= ViewModel_ItemExpanded;
			}
		}

        /// <summary>
        /// True only for Alt with a ComboBox or ComboBoxItem as the original source.
        /// OnPreviewKeyDown then skips group navigation so the combo can toggle its drop-down.
        /// </summary>
        public static bool IfShouldToggleComboBox(System.Windows.Input.KeyEventArgs e)
        {
            object src = e.OriginalSource;
            ComboBox combo = src as ComboBox;
            ComboBoxItem comboItem = src as ComboBoxItem;

            if (e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt))
            {
                if (combo != null || comboItem != null)
                {
                    return true;
                }

            }
            return false;
        }

        /// <summary>
        /// Alt+Down with a hierarchical context moves the selection to the next group. The key is
        /// marked handled even when no group is found or the ItemsControl lacks IMultiSelection, so
        /// the grid never sees Alt+Down. HierarchyView must also implement IGroupsNavigator.
        /// </summary>
        protected void HandleDownKey(KeyEventArgs e)
        {
            // Handle multi selection and navigation on datagrid W/D group control
            // If Alt key down, search for next group control 
            if (e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) && HierarchyView != null)
            {
                IMultiSelection multiSelectionProvider = ItemsControl as IMultiSelection;

                if (multiSelectionProvider != null)
                {
                    object found = ((IGroupsNavigator)HierarchyView).GetNextGroup(ItemsView);
                    if (found != null)
                    {
                        multiSelectionProvider.SetSelectedItem(found as IDataGridItemView);
                    }
                }

                // No need to handle navigation in datagrid
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same as HandleDownKey but moves to the previous group, and it also swallows Alt+Up
        /// whether or not a group was found.
        /// </summary>
        protected void HandleUpKey(KeyEventArgs e)
        {
            // Handle multi selection and navigation on datagrid W/D group control
            // If Alt key down, search for previous group control 
            if (e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) && HierarchyView != null)
            {
                IMultiSelection multiSelectionProvider = ItemsControl as IMultiSelection;

                if (multiSelectionProvider != null)
                {
                    object found = ((IGroupsNavigator)HierarchyView).GetPreviousGroup(ItemsView);
                    if (found != null)
                    {
                        multiSelectionProvider.SetSelectedItem(found as IDataGridItemView);
                    }
                }

                // No need to handle navigation in datagrid
                e.Handled = true;
            }
        }

        /// <summary>
        /// When Alt is held, WPF reports Key.System and puts the real key in SystemKey, so Alt+Up
        /// and Alt+Down are still recognized here. The base handler always runs afterwards.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            log.LogSeparator(Level.Debug);

            // Support both regular or Alt down with arrows
            Key keyPressed = (e.Key == Key.System) ? e.SystemKey : e.Key;

            log.DebugLogMethod(keyPressed);

            switch (keyPressed)
            {
                case Key.Down:
                    if (!IfShouldToggleComboBox(e))
                    {
                        HandleDownKey(e);
                    }
                    break;
                case Key.Up:
                    if (!IfShouldToggleComboBox(e))
                    {
                        HandleUpKey(e);
                    }
                    break;
                
            }
            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Reports not dirty when DataContext does not implement IPersistDocData.
        /// </summary>
        public override bool IsDocDataDirty()
        {
            bool res = false;
            if (DataContext is IPersistDocData)
            {
                res = ((IPersistDocData)DataContext).IsDocDataDirty();
            }
            return res;
        }

        public override void MarkAsDirty()
        {
            if (DataContext is IPersistDocData)
            {
                ((IPersistDocData)DataContext).MarkAsDirty();
            }
        }

        /// <summary>
        /// Any pending edit is cancelled before the context reloads; the result of CancelEdit is
        /// not checked.
        /// </summary>
        public override void ReloadDocData(bool isClosing)
        {
            if (DataContext is IPersistDocData)
            {
                CancelEdit();
                ((IPersistDocData)DataContext).ReloadDocData(isClosing);
            }
        }

        /// <summary>
        /// StopEdit(true) runs before the context saves. saveCanceled is 0 when there is nothing to
        /// save, and otherwise holds whatever the context's SaveDocData writes.
        /// </summary>
        public override void SaveDocData(out int saveCanceled)
        {
            //If grid in edit mode, close edit mode
            if (DataContext is IPersistDocData)
            {
                StopEdit(true);

                saveCanceled = 0;

                ((IPersistDocData)DataContext).SaveDocData(out saveCanceled);
            }
            else
                saveCanceled = 0;
        }

        /// <summary>
        /// Clears the shared line-manipulation clipboard only when it holds data in this view
        /// model's Format, so clipboard data in other formats is left as it is.
        /// </summary>
        public void ClearDataFromClipboard()
        {
            if (LineManipulationUtils.LineManipulationClipboard.ContainsData(MultipleElementManagerViewModel.Format))
            {
                LineManipulationUtils.LineManipulationClipboard.ClearClipboard();
            }
        }

        /// <summary>
        /// Without checkToEnd the checker covers the multi-selected items; with it, every item from
        /// the current one onward. The checker runs only when CommitEdit succeeds.
        /// </summary>
        public override void ExecuteChecker(TorriMex.Studio.Validation.CheckerResults.ICheckerResultNode currentResultsNode, List<NavigationHintBase> navigationHints, bool checkToEnd)
        {
            IList selectedItems;
            if (checkToEnd == false)
            {
                selectedItems = this.SelectedItemsForMultiSelection;
            }
            else
            {
                selectedItems = this.MultipleElementManagerViewModel.ItemsFromCurrent();
            }

            // Validation is calling the NonReversible Save in AIO and it calls CommitEdit that might leave the datagrid in edit mode
            // and that was causing issue#857386 that we were not able to fix Navigation when we are in plain view mode at that real time only
            // in Single view mode we were not having the issue. so we have CommitEdit now.
            if (this.CommitEdit())
                this.MultipleElementManagerViewModel.ExecuteChecker(currentResultsNode, selectedItems, navigationHints);
        }

        /// <summary>
        /// MobileDesignMode is ignored before anything else. For example, deleting three selected
        /// rows snapshots them into MultiSelectionItems, disables edit starts, and defers refresh.
        /// It then deletes them one by one, restores the saved row index, and clears the clipboard.
        /// </summary>
        public override void HandleCommand(CommandType command)
        {
            if (command.ID == StudioCommand.MobileDesignMode)
                return;

            bool isFocusMust = false;
            log.LogSeparator(Level.Info);
            log.LogMessage(Level.Info, "Handling command {0}", command);
            // MULTISELECTION - CHECK IF COMAND NEED MULTISELECT OPERTION OR NOT
            if (this.IsMultiSelectionActivate && this.IsActionSupportMultiSelection(command))
            {
                this.PrepeareForMultiSelection(command);
            }
            // Create, paste and line-manipulation commands drop the multi-selection and act on the
            // current item only.
            if (this.NeedToCancelMultiSelection(command))
            {
                this.CleanMultiSelectionAndSelectCurrentItem();
            }

            // Automatic edit starts are suppressed for the whole command. Disposing this rearms
            // the begin-edit timer once.
            using (this.DisableEditing())
            {

                //
                // Set flag indicates artifact left by clipboard operation - cut or copy
                //
                bool forceClearClipboard = false;

                // Save the current index of the item selected
                int currentIndex = this.MultipleElementManagerViewModel.CurrentPosition;

                // Defer refresh to prevent overhead resulting from the modifications that is 
                // in progress (setting the CurrentItem).
                using (ItemsView.DeferRefresh())
                {
                    // MULTISELECTION - CHECK IF MULTI SELECT EXIST
                    // mark there is a multi selection operation
                    if (this.MultiSelectionItems != null)
                    {
                        using (this.LockSelection())
                        {
                            // The loop stops at the first item where CanExec or DoActionOnOneItem
                            // returns false. DeleteLineRange reports false after its single range
                            // deletion, so it runs once.
                            bool IsCommandExcuteOnOneItem = true;
                            //every item do delete action
                            for (int i = 0; i < this.MultiSelectionItems.Length && IsCommandExcuteOnOneItem == true; i++)
                            {
                                ITableElement curElement = (ITableElement)this.MultiSelectionItems.GetValue(i);
                                this.MultipleElementManagerViewModel.MoveCurrentTo(curElement);
                                IsCommandExcuteOnOneItem = CanExec(command, null);
                                if (IsCommandExcuteOnOneItem)
                                {
                                    IsCommandExcuteOnOneItem =
                                         this.DoActionOnOneItem(command, ref forceClearClipboard, ref currentIndex, ref isFocusMust);
                                }

                                // After the first item, IsSilentMode suppresses the delete
                                // confirmation, so the user is asked only once per
                                // multi-selection.
                                this.IsSilentMode = true;//for the next items do action without message on confirm
                            }

                            // The snapshot and silent mode are reset inside the selection lock,
                            // before the deferred refresh ends.
                            this.MultiSelectionItems = null;
                            this.IsSilentMode = false;// remove silent mode after do action in all items
                        }

                    }
                    else// there is no multi select do action on one items
                    {
                        this.DoActionOnOneItem(command, ref forceClearClipboard, ref currentIndex, ref isFocusMust);

                    }
                }   // Statement ends with defered refresh operation for the collection

                //Automatically expand headers that their commands lead to auto creation of their children
                //(generally speaking - creation of grandparent)
                IDataGridItemView itemView = this.MultipleElementManagerViewModel.CurrentItem as IDataGridItemView;
                // A header created or reached by the command is expanded so its new or
                // auto-created children are visible.
                if (isFocusMust && itemView != null && itemView.IsHeader && !itemView.IsExpanded)
                {
                    itemView.IsExpanded = true;
                }

                // Get back to the appropriate row
                currentIndex = Math.Min(currentIndex, ItemsView.Count - 1);
                // currentIndex is clamped to the last row. For example, after deleting the last of
                // 10 rows, 9 becomes 8; an empty view gives -1, meaning no current item.
                this.ItemsView.MoveCurrentToPosition(currentIndex);

                // Handle clip board - clear flag
                HandleClipboard(command, forceClearClipboard);

            }//end of using (this.DisableEditing())
        }

        /// <summary>
        /// Copy, Cut and Paste are not listed, so they report not visible here even though CanExec
        /// handles them.
        /// </summary>
        public override bool IsCommandVisible(CommandType command)
        {
            switch (command.ID)
            {
                case StudioCommand.Delete: 
                case StudioCommand.CreateLine:
                case StudioCommand.DeleteLine: 
                case StudioCommand.CreateHeaderLine:
                case StudioCommand.CreateLineBefore:
                case StudioCommand.CreateHeaderLineBefore: 
                case StudioCommand.Zoom: 
                case StudioCommand.ExecuteChecker: 
                case StudioCommand.ExecuteCheckerToEnd: 
                case StudioCommand.ExecuteNextChecker: 
                case StudioCommand.OpenExpressionEditor:
                case StudioCommand.RepeatEntries: 
                case StudioCommand.MoveEntries: 
                case StudioCommand.OverwriteEntry: 
                case StudioCommand.DeleteLineRange:
                case StudioCommand.JumpToRow:
                case StudioCommand.ShowComment:
                case StudioCommand.Help:
                    return true;

                default:
                    return false;
            }
        }
        /// <summary>
        /// use by table that use frame dataelement
        /// </summary>
        public virtual void CanceEditItems()
        {

        }
        /// <summary>
        /// Subclasses may replace this. The base returns the trigger's token, which rearms the
        /// begin-edit timer when disposed.
        /// </summary>
        protected virtual IDisposable DisableEditing()
        {
            return this.beginEditTrigger.DisableTemporarily();
        }

        /// <summary>
        /// Paste and any unlisted command return default(LineManipulationType).
        /// </summary>
        protected LineManipulationType GetLineManipulationTypeByCommandId(StudioCommand commandID)
        {
            LineManipulationType lineManipulationType = default(LineManipulationType);
            switch (commandID)
            {
                case StudioCommand.Copy:
                case StudioCommand.RepeatEntries:
                    lineManipulationType = LineManipulationType.Copy;
                    break;

                case StudioCommand.Cut:
                case StudioCommand.MoveEntries:
                    lineManipulationType = LineManipulationType.Cut;
                    break;

                case StudioCommand.OverwriteEntry:
                    lineManipulationType = LineManipulationType.Overwrite;
                    break;

                case StudioCommand.Paste:
                default:
                    break;
            }

            return lineManipulationType;
        }

        /// <summary>
        /// Defers to the concrete view model with the zoom property name; any other data context
        /// makes every item selectable.
        /// </summary>
        protected override bool isItemSelectable(object item)
        {
            if (DataContext is MultipleElementManagerViewModel)
            {
                return ((MultipleElementManagerViewModel)DataContext).IsSelectableItem(item, zoomPropertyName);
            }
            else if (DataContext is MultipleElementManagerViewModelComposite)
            {
                return ((MultipleElementManagerViewModelComposite)DataContext).IsSelectableItem(item, zoomPropertyName);
            }

            return true;
        }

        /// <summary>
        /// True with even one selected item, so single-row deletes also go through the snapshot
        /// loop.
        /// </summary>
        public bool IsMultiSelectionActivate
        {
            get
            {
                return (SelectedItemsForMultiSelection != null) && (SelectedItemsForMultiSelection.Count > 0);
            }
        }

        /// <summary>
        /// When true, DeleteLine and DeleteLineRange skip the confirmation box.
        /// </summary>
        public bool IsSilentMode
        {
            get;
            set;
        }

        /// <summary>
        /// A snapshot of the selection taken by PrepeareForMultiSelection. It is non-null only
        /// during HandleCommand's loop, which sets it back to null.
        /// </summary>
        public Array MultiSelectionItems
        {
            get;
            set;
        }

        ///<summary>
        ///locks updating the selection to avoid triggering setting the current items by multiple handlers for selection changed
        ///</summary>
        protected virtual IDisposable LockSelection()
        {
            // The base lock does nothing; subclasses return a real guard.
            return new DisposalActionCaller(() => { });
        }
        /// <summary>
        /// check command support multiselect operation
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        private bool IsActionSupportMultiSelection(CommandType command)
        {
            return (command.ID == StudioCommand.DeleteLine || command.ID == StudioCommand.DeleteLineRange);
        }

        /// <summary>
        /// Set the MultiSelectionItems member
        /// </summary>
        /// <param name="command"></param>
        private void PrepeareForMultiSelection(CommandType command)
        {
            // Copying to an array keeps iteration stable while deletes change the live selection.
            this.MultiSelectionItems = new object[this.SelectedItemsForMultiSelection.Count];
            this.SelectedItemsForMultiSelection.CopyTo(this.MultiSelectionItems, 0);
        }

        /// <summary>
        /// Text inputs are left unhandled so routing goes on past the presenter. Otherwise the
        /// routed command is mapped to a studio command and answered by CanExec.
        /// </summary>
        protected virtual void OnCanExecuteCommand(CanExecuteRoutedEventArgs args)
        {
            if (!PresenterBase.isEditableText(args.OriginalSource))
            {
                var cmd = ICommandToStudioCommand(args.Command);

                args.CanExecute = CanExec(new CommandType(cmd, null), null);
                args.Handled = true;//Avoid other commanding calls.
            }
        }

        /// <summary>
        /// Mirrors OnCanExecuteCommand: outside editable text the command runs through
        /// HandleCommand and routing stops here.
        /// </summary>
        protected virtual void OnExecutedCommand(ExecutedRoutedEventArgs args)
        {
            if (!PresenterBase.isEditableText(args.OriginalSource))
            {
                var cmd = ICommandToStudioCommand(args.Command);

                this.HandleCommand(new CommandType(cmd, null));
                args.Handled = true; //Avoid other commanding calls.
            }
        }

        /// <summary>
        /// Clears the current item during a delete and restores the index on dispose, clamped to
        /// the new count. For example, index 5 in a list shrunk to 5 items becomes 4, and an
        /// emptied list gives -1.
        /// </summary>
        protected IDisposable TemporarilyUnselectCurrentItem()
        {
            var currentIndex = MultipleElementManagerViewModel.CurrentPosition;
            MultipleElementManagerViewModel.MoveCurrentToPosition(-1);

            return new DisposalActionCaller(() =>
            {
                //Check new item pos
                if (currentIndex >= MultipleElementManagerViewModel.Count)
                {
                    currentIndex = MultipleElementManagerViewModel.Count - 1;
                }

                //set item pos.
                MultipleElementManagerViewModel.MoveCurrentToPosition(currentIndex);
            });
        }

        /// <summary>
        /// Any command other than Paste or Cut maps to Copy.
        /// </summary>
        private static StudioCommand ICommandToStudioCommand(ICommand icommand)
        {
            StudioCommand cmd = StudioCommand.Copy;
            if (icommand == ApplicationCommands.Paste)
            {
                cmd = StudioCommand.Paste;
            }
            else if (icommand == ApplicationCommands.Cut)
            {
                cmd = StudioCommand.Cut;
            }

            return cmd;
        }

        /// <summary>
        /// operator on one item
        /// </summary>
        /// <param name="command"></param>
        /// <param name="forceClearClipboard"></param>
        /// <param name="itemPosition"></param>
        /// <param name="IsActionLeadsToExpandHeader"></param>
        /// <returns></returns>
        private bool DoActionOnOneItem(CommandType command, ref bool forceClearClipboard, ref int itemPosition, ref bool IsActionLeadsToExpandHeader)
        {
            bool actionSuccess = true;
            switch (command.ID)
            {
                //
                // Handle "cut or copy to clipboard" commands
                //
                case StudioCommand.Copy:
                case StudioCommand.Cut:
                    {
                        if (CommitEdit())
                        {
                            // The selected items are passed in, so with multi-selection on the
                            // whole selection is copied or cut, not just the current row.
                            LineManipulationType currentLineManipulationType = (command.ID == StudioCommand.Copy) ? LineManipulationType.Copy : LineManipulationType.Cut;

                            // Items on which the operation is allowed
                            // Multi selection is on - get the selected items list,
                            // Otherwise use the current items
                            LineManipulationUtils.OnCopyOrCutByClipboard(SelectedItemsForMultiSelection, currentLineManipulationType, MultipleElementManagerViewModel);
                        }
                    }
                    break;

                //
                // Handle "paste" command
                //
                case StudioCommand.Paste:
                    {
                        if (CommitEdit())
                        {
                            // A true result forces HandleClipboard to clear the clipboard even
                            // though Paste normally keeps it.
                            forceClearClipboard = LineManipulationUtils.OnPasteByClipboard(
                                                     MultipleElementManagerViewModel.CurrentTableElement,
                                                     LineManipulationUtils.LineManipulationClipboard.Data,
                                                     MultipleElementManagerViewModel);
                        }
                    }
                    break;

                //
                // Handle "create header line after current line" commands
                //
                case StudioCommand.CreateHeaderLine:
                    if (CommitEdit())
                    {
                        MultipleElementManagerViewModel.CreateHeader(InsertLocation.AfterCurrentItem);
                        itemPosition += 1;
                    }

                    break;

                case StudioCommand.CreateLineBefore:
                    if (CommitEdit())
                    {
                        // The flag is set before creating the line so HandleCommand expands a
                        // header that ends up current.
                        IsActionLeadsToExpandHeader = true;
                        MultipleElementManagerViewModel.CreateLine(InsertLocation.BeforeCurrentItem, null);
                        break;
                    }

                    break;
				case StudioCommand.JumpToRow:
					// A cancelled dialog leaves itemPosition untouched. On success it takes the
					// new current position, so HandleCommand's restore does not undo the jump.
					if (!JumpToRowDialog.OpenJumpToRowDialog(this, MultipleElementManagerViewModel))
					{
						break;
					}
					itemPosition = MultipleElementManagerViewModel.CurrentPosition;
					IsActionLeadsToExpandHeader = true;
					break;
                case StudioCommand.RepeatEntries:
                case StudioCommand.MoveEntries:
                case StudioCommand.OverwriteEntry:
					// The dialog receives the manipulation type from the command: RepeatEntries
					// copies, MoveEntries cuts, and OverwriteEntry overwrites.
					if (!this.CommitEdit())
						break;
					LineManipulationDialog.OpenLineManipulationDialog(GetLineManipulationTypeByCommandId(command.ID), MultipleElementManagerViewModel);
					break;
                //
                // Handle "create line after current line" commands
                //
                case StudioCommand.CreateLine:
                    if (CommitEdit())
                    {
                        MultipleElementManagerViewModel.CreateLine(InsertLocation.AfterCurrentItem, null);
                        itemPosition += 1;
                        IsActionLeadsToExpandHeader = true;
                    }

                    break;

                //
                // Handle "delete current item" command
                //
                case StudioCommand.DeleteLine:
                case StudioCommand.DeleteLineRange:
                {
                    //Confirm
                    MessageBoxResult result = MessageBoxResult.Yes;
                    // Stays false when the user declines or CancelEdit fails, which ends a
                    // multi-item loop.
                    actionSuccess = false;
                    if (!IsSilentMode)
                    {
                        result = MgMessageBox.ConfirmationBox(Properties.Resources.ConfirmDeleteOperation_s);
                    }

                    //Cancel Edit if there is change
                    if (result == MessageBoxResult.Yes && CancelEdit())
                    {
                        // Captured before TemporarilyUnselectCurrentItem moves the current
                        // position to -1.
                        var currentItemIndex = MultipleElementManagerViewModel.CurrentPosition; //Save the current index of the selected item

                        CanceEditItems(); //Dataelement fix inner edit mode.

                        using (TemporarilyUnselectCurrentItem())
                        {
                            log.Debug(@"Deleting item");
                            using (LoggingExtensions.Indent())
                            {
                                // A range delete of more than one item removes them all in one
                                // call. Otherwise only the row at the saved index is deleted.
                                if (MultiSelectionItems != null && MultiSelectionItems.Length > 1 && command.ID == StudioCommand.DeleteLineRange)
                                {
                                    var ls = new List<ITableElement> (MultiSelectionItems.Cast<ITableElement>());
                                    MultipleElementManagerViewModel.DeleteLineRange(ls);
                                }
                                else
                                {
                                    MultipleElementManagerViewModel.DeleteLineAt(currentItemIndex);
                                }
                            }
                            log.Debug(@"Finished deleting item");
                        }

                        // DeleteLine reports success so the next selected row is processed;
                        // DeleteLineRange reports false because the whole range is already gone.
                        actionSuccess = command.ID == StudioCommand.DeleteLine;
                    }
                    break;
                }

                case StudioCommand.CreateHeaderLineBefore:
                    if (CommitEdit())
                    {
                        MultipleElementManagerViewModel.CreateHeader(InsertLocation.BeforeCurrentItem);
                        break;
                    }

                    break;

                case StudioCommand.ShowComment:
                    CommonCommands.ShowCommentCommand.Execute(null, null);
                    break;

                case StudioCommand.Help:
                    // With no HelpWindowId the help window opens for the collection handle and the
                    // current element's Isn, using 0 when there is no current element.
                    if (HelpWindowId != HelpWindowId.None)
                    {
                        base.HandleCommand(command);
                    }
                    else
                    {
                        StudioDllWrapper.Instance.OpenHelpWindow(MultipleElementManagerViewModel.MultipleElementManager.DataElementCollection.Handle, 
                            MultipleElementManagerViewModel.CurrentTableElement == null ? 0 :
                                MultipleElementManagerViewModel.CurrentTableElement.Isn, 0, this.IsPickListHelpContext, IntPtr.Zero);
                    }
                    break;

                //
                // Handle rest of the commands
                //
                default:
                    // Unknown commands go to PresenterBase.
                    base.HandleCommand(command);
                    break;
            } // end of switch (command.ID) 

            return actionSuccess;
        }

        /// <summary>
        /// Copy, Cut and Paste keep the clipboard unless a paste forced clearing; every other
        /// command clears data in this view model's Format.
        /// </summary>
        private void HandleClipboard(CommandType command, bool forceClearClipboard)
        {
            bool clearClipboard = true;
            switch (command.ID)
            {
                case StudioCommand.Copy:
                case StudioCommand.Cut: 
                case StudioCommand.Paste: 
                    clearClipboard = false;
                    break;

                default: 
                    clearClipboard = true;
                    break;
            } // end of switch (command.ID) 

            if (clearClipboard || forceClearClipboard)
            {
               ClearDataFromClipboard();
            }
        }

        /// <summary>
        /// Lists the commands that act only on the current item, so HandleCommand drops the
        /// multi-selection first.
        /// </summary>
        private bool NeedToCancelMultiSelection(CommandType command)
        {
            bool retVal = false;
            switch (command.ID)
            {
                case StudioCommand.Paste:
                case StudioCommand.CreateLine:
                case StudioCommand.CreateHeaderLine:
                case StudioCommand.CreateLineBefore:
                case StudioCommand.CreateHeaderLineBefore:
                case StudioCommand.RepeatEntries:
                case StudioCommand.MoveEntries:
                case StudioCommand.OverwriteEntry:
                    retVal = true;
                    break;
                default: break;
            }
            return retVal;
        }

        #region Drag&Drop

        /// <summary>
        /// Does nothing when the ItemsControl has no drag extender; UnRegisterDragAndDropEvents
        /// must be paired with it.
        /// </summary>
        protected void RegisterDragAndDropEvents()
        {
            DataGridDragAndDropExtender dataGridDragAndDropExtender = GetDataGridDragAndDropExtender();
            if (dataGridDragAndDropExtender != null)
            {
                dataGridDragAndDropExtender.StartDrag += DataGridDragAndDropExtender_StartDragEventHandler;
                dataGridDragAndDropExtender.Drop += DataGridDragAndDropExtender_DropEventHandler;
                dataGridDragAndDropExtender.Dragging += DataGridDragAndDropExtender_DraggingHandler;
            }
        }

        protected void UnRegisterDragAndDropEvents()
        {
            DataGridDragAndDropExtender dataGridDragAndDropExtender = GetDataGridDragAndDropExtender();
            if (dataGridDragAndDropExtender != null)
            {
                dataGridDragAndDropExtender.StartDrag -= DataGridDragAndDropExtender_StartDragEventHandler;
                dataGridDragAndDropExtender.Drop -= DataGridDragAndDropExtender_DropEventHandler;
                dataGridDragAndDropExtender.Dragging -= DataGridDragAndDropExtender_DraggingHandler;
            }
        }

        #endregion

        #region Drag&Drop

        /// <summary>
        /// A drop is allowed only when every source range validates against the destination.
        /// Holding Ctrl validates as a copy; otherwise it validates as a cut. Checking stops at the
        /// first failing range.
        /// </summary>
        private void DataGridDragAndDropExtender_DraggingHandler(object sender, OnDraggingEventArgs e)
        {
            object data = e.Data; // LineManipulationDataDescription or null
            object destinationItem = e.DestinationItem;
            DragDropKeyStates dragDropKeyStates = e.DragDropKeyStates;

            // Make sure we have source
            LineManipulationDataDescription dataDescription = data as LineManipulationDataDescription;
            IList<LineManipulationRange> sourceRangeList = dataDescription != null ? dataDescription.SourceRangeList : null;
            bool haveSource = (sourceRangeList != null && sourceRangeList.Count > 0);

            // Reject the drop by default...
            e.IsDropAllowed = false;

            if (haveSource && destinationItem != null)
            {
                bool validateDest = true;
                for (int i = 0; i < sourceRangeList.Count && validateDest; ++i)
                {
                    LineManipulationRange currSource = sourceRangeList[i];

                    // Have CTRL? - yes then it's a copy otherwise it's a cut
                    LineManipulationType dropLineManipulatioType =
                        ((dragDropKeyStates & DragDropKeyStates.ControlKey) == DragDropKeyStates.ControlKey) ?
                                    LineManipulationType.Copy : LineManipulationType.Cut;

                    bool validateIfSourceParent = false;

                    if (dropLineManipulatioType == LineManipulationType.Copy || !validateIfSourceParent)
                    {
                        ITableElement destITableElement = destinationItem as ITableElement;
                        if (MultipleElementManagerViewModel.CanDoLineManipulation(dropLineManipulatioType, destITableElement))
                        {
                            // Ranges are checked against the current item count of the collection;
                            // the destination may be adjusted by reference during the check.
                            validateDest = MultipleElementManagerViewModel.CheckLineManipulationData(dropLineManipulatioType, ref destITableElement, currSource.From, currSource.To, MultipleElementManagerViewModel.DataElementCollection.Items.Count).IsValid;
                        }
                        else
                        {
                            validateDest = false;
                        }
                    }
                }

                if (validateDest)
                {
                    e.IsDropAllowed = true;
                }
            }
        }

        /// <summary>
        /// Reuses the clipboard paste path with the dragged data. The destination must be an
        /// ITableElement.
        /// </summary>
        private void DataGridDragAndDropExtender_DropEventHandler(object sender, OnDropEventArgs e)
        {
            LineManipulationUtils.OnPasteByClipboard((ITableElement)e.DestinationItem, e.Data, MultipleElementManagerViewModel);
        }

        /// <summary>
        /// A drag always starts as a cut of the selected items, and the payload and format come
        /// from the same path as a clipboard cut.
        /// </summary>
        private void DataGridDragAndDropExtender_StartDragEventHandler(object sender, OnStartDragEventArgs e)
        {
            LineManipulationType dragLineManipulationType;

            dragLineManipulationType = LineManipulationType.Cut;
            e.Data = LineManipulationUtils.OnCopyOrCutByClipboard(SelectedItemsForMultiSelection, dragLineManipulationType, MultipleElementManagerViewModel);
            e.Format = MultipleElementManagerViewModel.Format;

        }

        /// <summary>
        /// Returns the first DataGridDragAndDropExtender among the ItemsControl's extenders, or
        /// null when there are none.
        /// </summary>
        private DataGridDragAndDropExtender GetDataGridDragAndDropExtender()
        {
            DataGridDragAndDropExtender dataGridDragAndDropExtender = null;
            IList extenders = ElementExtensions.GetExtenders(ItemsControl);
            if (extenders != null)
            {
                dataGridDragAndDropExtender = extenders.OfType<DataGridDragAndDropExtender>().FirstOrDefault();
            }

            return dataGridDragAndDropExtender;
        }

        #endregion
        #endregion
    }
}
