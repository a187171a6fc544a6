/*
 * Shows a collection view model of elements in a data grid and keeps the grid's columns,
 * selection, current row, edit state and keyboard focus in step with that collection. When the
 * data context changes, the columns are rebuilt from the element type and the grid is bound to the
 * view model. Each collection change is handled in two steps. BeforeChange commits or cancels any
 * pending row edit and records where a removed row was; AfterChange is queued on the dispatcher
 * and then restores the current item, selection and focus. Edit, find and comment commands are
 * bound in the constructor and passed on to the grid. Handlers attached in RegisterEventHandlers
 * and RegisterContextEventHandlers are detached in UnregisterEventHandlers and
 * UnregisterContextEventHandlers, so each pair must be changed together.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Controls;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors.TextUIEditors;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;
using log4net;
using log4net.Core;
using TorriMex.Common.Controls;
using TorriMex.Common.Controls.DataGrid;
using TorriMex.Common.Controls.DataGrid.DataGridValidation;
using TorriMex.Common.Controls.Extensibility;
using TorriMex.Common.Controls.SearchTextBox;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Program;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using Clipboard = System.Windows.Clipboard;
using WinForms = System.Windows.Forms;
using DataGrid = System.Windows.Controls.DataGrid;
using CollectionChangeEventArgs = TorriMex.Studio.DataElement.CollectionChangeEventArgs;

namespace TorriMex.Studio.Forms
{
    public partial class MultipleElementsManagerPresenterBase : ItemsPresenter
    {
        /// <summary>
        /// One logger serves every instance. The type comes from the declaring method of the static
        /// initializer, so subclasses also log under this base type.
        /// </summary>
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Ctrl+L focuses the search box. Its handlers mark it handled only while DisplayToolBar is
        /// true. Activate and TakeKeyboardFocus run it when the grid has no rows that can take
        /// focus.
        /// </summary>
        public static readonly RoutedCommand FindCommand = new RoutedCommand("Find", typeof(CommonCommands),
                                                                              new InputGestureCollection
                                                                              {
                                                                                  new KeyGesture(Key.L, ModifierKeys.Control)
                                                                              });

        /// <summary>
        /// When a subclass returns true, UpdateStateAfterChange raises OnPresenterDataChanged after
        /// each Add or Remove so that other presenters can react.
        /// </summary>
        protected virtual bool NotifyOtherPresenters{get{return false;}}
        /// <summary>
        /// No metadata is given, so the default is the bool default, false.
        /// </summary>
        public static readonly DependencyProperty DisplayErrorIconProperty = DependencyProperty.Register("DisplayErrorIcon", typeof (bool), typeof (MultipleElementsManagerPresenterBase));
        public static readonly DependencyProperty DisplayPickItemButtonProperty = DependencyProperty.Register("DisplayPickItemButton", typeof (bool), typeof (MultipleElementsManagerPresenterBase), new UIPropertyMetadata(false));
        public static readonly DependencyProperty DisplayToolBarProperty = DependencyProperty.Register("DisplayToolBar", typeof (bool), typeof (MultipleElementsManagerPresenterBase), new UIPropertyMetadata(false, OnDisplayToolBarPropertyChanged));
        /// <summary>
        /// The row index column starts visible unless a caller or a style sets this.
        /// </summary>
        public static readonly DependencyProperty RowIndexVisibilityProperty = DependencyProperty.Register("RowIndexVisibility", typeof(Visibility), typeof(MultipleElementsManagerPresenterBase),new UIPropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty DisplayCommentIconButtonProperty= DependencyProperty.Register("DisplayCommentIconButtonProperty", typeof (bool), typeof (MultipleElementsManagerPresenterBase), new UIPropertyMetadata(false));
        /// <summary>
        /// Set by RefreshBindings when the grid is hidden, so the binding refresh waits until the
        /// grid next gets focus. BaseDataGrid_GotFocus runs it and clears the flag.
        /// </summary>
        private bool bindingRecalculationRequired;
        /// <summary>
        /// Holds the raw list from the latest read of SelectedItems or
        /// SelectedItemsForMultiSelection. Each read overwrites it.
        /// </summary>
        private IList dataGridSelectedItems;
        /// <summary>
        /// Row index of the first removed item, taken before the removal. After the removal it is
        /// clamped to the new last row. Example: with rows 0–4 and row 4 removed, it holds 4, the
        /// count becomes 4 and min(4, 3) selects row 3.
        /// </summary>
        private int postDeleteItemIndex;
        private DataGridColumn SavedFocusedColumn { get; set; }

        /// <summary>
        /// Gets the column builder.
        /// </summary>
        /// <value>The column builder.</value>
        protected IColumnBuilder ColumnBuilder { get; set; }

        /// <summary>
        /// Wraps UpdateStateAfterChange, so AfterChange events are handled on the dispatcher at
        /// Input priority and not inside the call that raised them.
        /// </summary>
        private DispatcherSingletonOperation afterChangeOperation;

        /// <summary>
        /// ColumnBuilder is assigned before InitializeComponent and Initialize, so both can use it.
        /// Initialize runs before afterChangeOperation and the event handlers exist, so overrides
        /// must not rely on them.
        /// </summary>
        public MultipleElementsManagerPresenterBase(IColumnBuilder columnBuilder)
        {
            
            log.DebugFormat("Creating a new presenter of type {0}", GetType().Name);

            ColumnBuilder = columnBuilder;
            InitializeComponent();
            Initialize();
            
            HasSelection = false;
            
            // The cast picks the two-argument delegate type for the method group. BeginInvoke
            // later passes sender and event args through it.
            afterChangeOperation = new DispatcherSingletonOperation((Action<object, CollectionChangeEventArgs>)UpdateStateAfterChange);
            afterChangeOperation.InvocationPriority = DispatcherPriority.Input;
            RegisterEventHandlers();
            // The binding has no source, so it reads IsEmpty from the DataContext. The presenter
            // can therefore take focus itself only while the bound collection reports that it is
            // empty.
            var binding = new Binding { Path = new PropertyPath("IsEmpty") };
            SetBinding(UIElement.FocusableProperty, binding);

            // Each CanExecute handler below sets Handled, so while it decides, these commands do
            // not route further up the tree. Find and ShowComment are the exceptions: they stay
            // unhandled when their toolbar or button is off.
            CommandBindings.Add(new CommandBinding(CommonCommands.ResumeEditCommand, ExecuteResumeEdit, CanResumeEdit));
            CommandBindings.Add(new CommandBinding(CommonCommands.CommitEditCommand, ExecuteCommitEdit, CanCommitEdit));
            CommandBindings.Add(new CommandBinding(CommonCommands.CancelEditCommand, ExecuteCancelEdit, CanCancelEdit));
            CommandBindings.Add(new CommandBinding(CommonCommands.ShowCommentCommand, ExecuteShowComment, CanExecuteShowComment));
            CommandBindings.Add(new CommandBinding(FindCommand, FindCommand_Executed, FindCommand_CanExecute));

            // The default is already false. Setting it here also leaves FindCommand disabled at
            // this level until the toolbar is turned on.
            DisplayToolBar = false;

            // The full task editor gets a wider row header (75) than the other mode (50). The
            // width is fixed once at construction from the global environment.
            if (StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
                this.BaseDataGrid.RowHeaderWidth = 75;
            else
                this.BaseDataGrid.RowHeaderWidth = 50;
        }

        /// <summary>
        /// Each new data context may carry a different element type, so whether comments are
        /// supported is checked again.
        /// </summary>
        void MultipleElementsManagerPresenterBase_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateCommentButtonIcon();
        }

        /// <summary>
        /// Shows the comment button only in full task editor mode and only when the element type
        /// implements IComment. This method only ever sets the flag to true; it never clears it for
        /// a later context.
        /// </summary>
        protected virtual void UpdateCommentButtonIcon()
        {
            if (this.IsFullTaskEditor)
            {
                if (typeof(IComment).IsAssignableFrom(MultipleElementManager.ElementType))
                    this.DisplayCommentIconButton = true;
            }
        }

        /// <summary>
        /// Read from the global environment on every access, not cached per instance.
        /// </summary>
        public bool IsFullTaskEditor
        {
            get { return StudioEnvironment.EnvironmentItem.IsFullTaskEditor; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to display error icon in a dedicated column on the left of the row index.
        /// </summary>
        /// <value>
        /// <c>true</c> if to display error icon in a dedicated column on the left of the row index; otherwise, <c>false</c>.
        /// </value>
        public bool DisplayErrorIcon
        {
            get { return (bool)GetValue(DisplayErrorIconProperty); }
            set { SetValue(DisplayErrorIconProperty, value); }
        }

        public bool DisplayPickItemButton
        {
            get { return (bool)GetValue(DisplayPickItemButtonProperty); }
            set { SetValue(DisplayPickItemButtonProperty, value); }
        }

        public bool DisplayToolBar
        {
            get { return (bool)GetValue(DisplayToolBarProperty); }
            set { SetValue(DisplayToolBarProperty, value); }
        }
        
        public Visibility RowIndexVisibility
        {
            get { return (Visibility) GetValue(RowIndexVisibilityProperty); }
            set { SetValue(RowIndexVisibilityProperty, value);}
        }
                
        public bool DisplayCommentIconButton
        {
            get { return (bool) GetValue(DisplayCommentIconButtonProperty); }
            set { SetValue(DisplayCommentIconButtonProperty, value);}
        }

        private static void OnDisplayToolBarPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Columns are cleared first so that the old element type's columns never remain. With no
        /// manager the grid has no columns but is still bound. Dragging is allowed only when the
        /// view model supports DragSource line manipulation. Selection is Extended only when the
        /// view model supports multi-selection; it is Single when there is no view model.
        /// </summary>
        protected override void HandleDataContextChange()
        {
            BaseDataGrid.Columns.Clear();

            if (MultipleElementManager != null)
            {
                ColumnBuilder.BuildColumns(BaseDataGrid, MultipleElementManager.ElementType);
            }
            BaseDataGrid.ItemsSource = MultipleElementManagerViewModel;
            BaseDataGrid.AllowDrop = MultipleElementManagerViewModel != null && MultipleElementManagerViewModel.SupportLineManipulation(LineManipulationType.DragSource);
            BaseDataGrid.SelectionMode = MultipleElementManagerViewModel == null || !MultipleElementManagerViewModel.SupportMultiSelection() ? DataGridSelectionMode.Single : DataGridSelectionMode.Extended;
        }

        /// <summary>
        /// Every subscription here has a matching removal in UnregisterEventHandlers. Drag and drop
        /// events are registered through their own helper.
        /// </summary>
        private void RegisterEventHandlers()
        {
            DataContextChanged += MultipleElementsManagerPresenterBase_DataContextChanged;
            BaseDataGrid.SelectionChanged += BaseDataGrid_SelectionChanged;
            BaseDataGrid.BeginningEdit += BaseDataGrid_BeginningEdit;
            BaseDataGrid.PreparingCellForEdit += BaseDataGrid_PreparingCellForEdit;
            BaseDataGrid.RowEditEnding += BaseDataGrid_RowEditEnding;
            BaseDataGrid.GotFocus += BaseDataGrid_GotFocus;

            RegisterDragAndDropEvents();
        }

        /// <summary>
        /// Runs the binding refresh that RefreshBindings put off while the grid was not visible,
        /// then clears the flag so that it runs once.
        /// </summary>
        private void BaseDataGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            if (bindingRecalculationRequired)
            {
                UIUtils.UpdateBindingTargets(BaseDataGrid, null);
                bindingRecalculationRequired = false;
            }
        }

        /// <summary>
        /// Each filter's PropertyChanged is observed so that changing a filter picks a valid
        /// current row again. View model change events are subscribed only when the context is an
        /// IMultipleElementManagerViewModel, which matches the removal rule in
        /// UnregisterContextEventHandlers.
        /// </summary>
        protected override void RegisterContextEventHandlers(object context)
        {
            base.RegisterContextEventHandlers(context);

            if (context is CollectionViewBase && ((CollectionViewBase)context).FiltersDictionary != null)
            {
                foreach (FilterBase filter in ((CollectionViewBase)context).FiltersDictionary.Values)
                {
                    filter.PropertyChanged += Filter_PropertyChanged;
                }
            }

            if (context is IMultipleElementManagerViewModel)
            {
                MultipleElementManagerViewModel.BeforeChange += multipleElementManagerViewModel_BeforeChange;
                MultipleElementManagerViewModel.AfterChange += multipleElementManagerViewModel_AfterChange;
                MultipleElementManagerViewModel.DataChanged += multipleElementManagerViewModel_DataChanged;
            }
        }

        /// <summary>
        /// Dispatcher.Invoke is synchronous, so the filter change does not return until the row is
        /// reselected. Queued work of higher priority than Render runs first.
        /// </summary>
        private void Filter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Dispatcher.Invoke(DispatcherPriority.Render, (Action)(() =>
            {
                // Always-in-edit mode is left after filtering, unless the column builder keeps
                // checkbox multi-selection on, which needs edit mode to stay.
                if (!(ColumnBuilder is IAllowCheckBoxMultiSelectionBuilder) ||
                    !((IAllowCheckBoxMultiSelectionBuilder)ColumnBuilder).AllowCheckBoxMultiSelection)
                    BaseDataGrid.IsAlwaysInEditMode = false;
                BaseDataGrid.State.IsOriginatedFromClick = false;
                // The view model's current item is cleared first. The grid can then choose the
                // current row, or the first row if none is current, from the filtered items, and
                // that choice is copied back into the view model.
                MultipleElementManagerViewModel.MoveCurrentTo(null);
                BaseDataGrid.SelectCurrentOrFirstRow(BaseDataGrid.CurrentItem as IDataGridItemView);
                MultipleElementManagerViewModel.MoveCurrentTo(BaseDataGrid.CurrentItem);
                var focusSCope = FocusManager.GetFocusScope(this);
                // With nothing keyboard-focused, the current scope is null, so it differs from
                // this presenter's scope.
                var currentFocusScope = Keyboard.FocusedElement == null
                                            ? null
                                            : FocusManager.GetFocusScope((DependencyObject)Keyboard.FocusedElement);
                // Only logical focus inside this presenter's scope is moved to the current row.
                // Keyboard focus in another scope is left where it is.
                if (focusSCope != currentFocusScope)
                {
                    FocusManager.SetFocusedElement(focusSCope, BaseDataGrid.CurrentRow);
                }
            }));
        }

        /// <summary>
        /// The data changed without a grid selection event, so listeners get the current selection
        /// again as data objects.
        /// </summary>
        private void multipleElementManagerViewModel_DataChanged(object sender, EventArgs e)
        {
            OnSelectionChanged(SelectedItems);
        }

        /// <summary>
        /// RemoveHandler matches delegates by method and target, so the new delegate in
        /// UnregisterZoomHandlers removes this one.
        /// </summary>
        public override void RegisterZoomHandlers()
        {
            AddHandler(Zoomable.ZoomEvent, new RoutedEventHandler(Zoomable_Zoom));
        }

        public override void UnregisterZoomHandlers()
        {
            RemoveHandler(Zoomable.ZoomEvent, new RoutedEventHandler(Zoomable_Zoom));
        }

        /// <summary>
        /// Detaches everything attached in RegisterEventHandlers and RegisterContextEventHandlers,
        /// plus the view model's and the grid's own handlers. The view model is cast to
        /// CollectionViewBase, so it must derive from it when it is not null.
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
            BaseDataGrid.GotFocus -= BaseDataGrid_GotFocus;

            if (this.MultipleElementManagerViewModel != null)
                ((CollectionViewBase)this.MultipleElementManagerViewModel).UnregisterEventHandlers();

            BaseDataGrid.UnregisterEventHandlers();
            DataContextChanged -= MultipleElementsManagerPresenterBase_DataContextChanged;
        }

        /// <summary>
        /// A manager that cannot roll back never keeps uncommitted editor values, so the active
        /// editor's value is always pushed to the source before the row commit. Example:
        /// StopEdit(false) on such a manager still calls ForceCellUpdate.
        /// </summary>
        public override void StopEdit(bool forceUpdate)
        {
            forceUpdate = forceUpdate || !MultipleElementManager.SupportRollback;

            if (forceUpdate)
            {
                ForceCellUpdate();
            }

            BaseDataGrid.CommitRowEdit();
        }

        /// <summary>
        /// Uses the passed context rather than the current DataContext, so handlers come off the
        /// old context during a context change.
        /// </summary>
        protected override void UnregisterContextEventHandlers(object context)
        {
            base.UnregisterContextEventHandlers(context);

            if (context is CollectionViewBase && ((CollectionViewBase)context).FiltersDictionary != null)
            {
                foreach (FilterBase filter in ((CollectionViewBase)context).FiltersDictionary.Values)
                {
                    filter.PropertyChanged -= Filter_PropertyChanged;
                }
            }

            if (context is IMultipleElementManagerViewModel)
            {
                var viewModel = (IMultipleElementManagerViewModel)context;

                viewModel.BeforeChange -= multipleElementManagerViewModel_BeforeChange;
                viewModel.AfterChange -= multipleElementManagerViewModel_AfterChange;
                viewModel.DataChanged -= multipleElementManagerViewModel_DataChanged;
            }
        }

        /// <summary>
        /// Scrolls so that a row whose expansion changed stays in view.
        /// </summary>
        protected override void HandleItemExpansionChange(object item)
        {
            BaseDataGrid.ScrollIntoView(item);
        }

        private void BaseDataGrid_PreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
        {
        }

        protected virtual void Initialize()
        {
        }

        /// <summary>
        /// Every Loaded event resets the manager. This may happen more than once if the control is
        /// unloaded and loaded again. A non-null DataContext must be an
        /// IMultipleElementManagerViewModel, or the cast throws.
        /// </summary>
        protected override void HandleLoadedEvent()
        {
            base.HandleLoadedEvent();

            if(DataContext != null)
                ((IMultipleElementManagerViewModel)DataContext).MultipleElementManager.Reset();
        }

        /// <summary>
        /// Only turns read-only on. Leaving read-only mode needs SetIsReadOnly(false).
        /// </summary>
        public override void ApplyReadOnlyMode()
        {
            if (IsInReadOnlyMode)
            {
                BaseDataGrid.IsReadOnly = true;
            }
        }

        /// <summary>
        /// Edit permission is decided on the element itself, not on the row wrapper. Each grid item
        /// is expected to be a HierarchyItemView.
        /// </summary>
        private void BaseDataGrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            if (!MultipleElementManagerViewModel.CanEditItem((((HierarchyItemView) e.Row.Item).Data)))
            {
                e.Cancel = true;
            }
        }

        private void GetEditedValueInfo(FrameworkElement editingElement, out string boundPropertyName, out object newValue)
        {
            newValue = null;
            boundPropertyName = null;

            DependencyProperty changedProperty = UIUtils.GetEditableProperty(editingElement);

            if (changedProperty != null)
            {
                newValue = UIUtils.GetValueAsString(editingElement);
            }

            if (editingElement.TemplatedParent is IProvideEditablePropertyInfo)
            {
                editingElement = (FrameworkElement)editingElement.TemplatedParent;
                changedProperty = UIUtils.GetEditableProperty(editingElement);
            }

            if (changedProperty != null)
            {
                var binding = BindingOperations.GetBinding(editingElement, changedProperty);
                boundPropertyName = binding.Path.Path;
            }
        }

        /// <summary>
        /// Only commits reach the view model. A cancelled row edit does nothing here.
        /// </summary>
        private void BaseDataGrid_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (e.EditAction == DataGridEditAction.Commit)
            {
                log.Debug("Committing row data");
                MultipleElementManagerViewModel.CommitEdit();
            }
        }

        /// <summary>
        /// The current cell is cleared before the selection. Selection is then cleared with null as
        /// the selected item.
        /// </summary>
        protected void UnselectCurrentItem()
        {
            var selector = BaseDataGrid;
            var dataGrid = BaseDataGrid;
            object selectedItem;
            selectedItem = null;
            dataGrid.CurrentItem = null;
            selector.SelectedItem = selectedItem;
        }

        #region ISelectable Members

        public override bool IsSelectionSupported
        {
            get { return true; }
        }

        /// <summary>
        /// HasSelection follows the count of the selection passed in: for example, zero items gives
        /// false.
        /// </summary>
        protected override void OnSelectionChanged(IList newSelection)
        {
            log.DebugFormat("Selection changed. New count: {0}", newSelection.Count);
            HasSelection = newSelection.Count > 0;
            base.OnSelectionChanged(newSelection);
        }

        public virtual bool HasSelection { get; protected set; }

        /// <summary>
        /// SelectedItems returns element data, not grid rows, so listeners get the underlying
        /// objects.
        /// </summary>
        private void BaseDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Call OnSelectionChanged only after DataGrid initialization is completed.
            if (BaseDataGrid.SelectedItems != null)
                OnSelectionChanged(SelectedItems);
        }

        /// <summary>
        /// Uses the grid's multi-mark selection. When the first entry is a HierarchyItemView, every
        /// wrapper is turned into its Data; OfType drops any entry that is not a wrapper. Otherwise
        /// the entries are copied as they are. A null list gives an empty array.
        /// </summary>
        public override IList SelectedItemsForMultiSelection
        {
            get
            {
                log.LogMessage(Level.Finer, "Retrieving MULTI selected items from data grid.");
                object[] result = new object[0];

                dataGridSelectedItems = BaseDataGrid.GetSelectedItemsForMultiMark();

                if (dataGridSelectedItems != null)
                {
                    if (dataGridSelectedItems.Count > 0 && dataGridSelectedItems[0] is HierarchyItemView)
                    {
                        result = dataGridSelectedItems.OfType<HierarchyItemView>().Select((a) => a.Data).ToArray();
                    }
                    else
                    {
                        result = dataGridSelectedItems.Cast<object>().ToArray();
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Same unwrapping as SelectedItemsForMultiSelection, but over the grid's ordinary
        /// selection. A new array is built on each read, so changes to it do not affect the grid.
        /// </summary>
        public override IList SelectedItems
        {
            get
            {
                log.LogMessage(Level.Finer, "Retrieving selected items from data grid.");
                var result = new object[0];

                dataGridSelectedItems = BaseDataGrid.SelectedItems;
                if (dataGridSelectedItems != null)
                {
                    if (dataGridSelectedItems.Count > 0 &&
                        dataGridSelectedItems[0] is HierarchyItemView)
                    {
                        result = dataGridSelectedItems.OfType<HierarchyItemView>().Select(a => a.Data).ToArray();
                    }
                    else
                    {
                        result = dataGridSelectedItems.Cast<object>().ToArray();
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Any exception is swallowed, including a DataContext that is null or not an
        /// ICollectionView, so the call is a quiet no-op then.
        /// </summary>
        public void ClearSelection()
        {
            try
            {
                ((ICollectionView)DataContext).MoveCurrentTo(null);
            }
            catch { }
        }

        /// <summary>
        /// Moves Current selection (Focus) to the row of the given item
        /// </summary>
        /// <param name="item"></param>
        public override void MoveToRow(object item)
        {
            if (MultipleElementManagerViewModel.Count > 0)
            {
                var index = ((IIndexedCollectionView)DataContext).FindIndex(x => ((HierarchyItemView)x).Data == item);
                if (index < 0)
                {
                    //Initiating default selection if selected item is not in collection
                    index = MultipleElementManagerViewModel.FindIndex(0, MultipleElementManagerViewModel.Count, x => ((HierarchyItemView)x).CanBeSelected);
                    if (index < 0) return;
                }
                BaseDataGrid.MoveToRow(index);
            }
        }

        #endregion
        
        /// <summary>
        /// The predicate is tested on the view's items, which are the row wrappers. If nothing
        /// matches, the fallback here ignores the predicate and picks the first row that can be
        /// selected. An empty view returns before any selection is cleared.
        /// </summary>
        public override void SelectItem(Predicate<object> match)
        {
            var position = 0;
            if (((CollectionViewBase)DataContext).Count == 0)
            {
                return;
            }
            ClearSelection();
            position = ((IIndexedCollectionView)DataContext).FindIndex(match);

            if (position < 0)
            {
                position = FindNextParkableItem(match);
            }

            if (position >= 0)
            {
                ((ICollectionView) DataContext).MoveCurrentToPosition(position);
                // The grid's selection is set from the view model's current item, which
                // MoveCurrentToPosition has just changed.
                BaseDataGrid.SetSelectedItem(MultipleElementManagerViewModel.CurrentItem as IDataGridItemView);
                BaseDataGrid.ScrollIntoView(BaseDataGrid.Items[position]);
                BaseDataGrid.EnsureFocusOnParkableCell();
            }
        }

        #region ISelectablePresenter members

        /// <summary>
        /// Returns the index of the first row that can be selected and is not a header, or a
        /// negative value if there is none. This base version does not use match.
        /// </summary>
        protected virtual int FindNextParkableItem(Predicate<object> match)
        {
            return MultipleElementManagerViewModel.FindIndex(0, MultipleElementManagerViewModel.Count, x => ((HierarchyItemView)x).CanBeSelected && !((HierarchyItemView)x).IsHeader);
        }
        
        /// <summary>
        /// Dispatcher invokes the given method after it finished with pending transactions
        /// like loading of control
        /// </summary>
        public override void EnsureFocusOnParkableCellWIthDispatcher()
        {
            Dispatcher.Invoke(DispatcherPriority.Loaded,
                new Action(
                          () =>
                          {
                              BaseDataGrid.EnsureFocusOnParkableCell();
                          }));
        }
        #endregion

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            HandlePreviewKeyDown(e,false);
        }

        /// <summary>
        /// Numeric keypad + and − act as Right and Left arrows outside edit mode. While a row is
        /// being edited and checkbox selection is off, special keys mark the document as changed.
        /// In read-only or checkbox mode, navigation and Shift keys stay with the grid. Other keys
        /// move focus to the search box, and in checkbox mode so does Space. The base handler
        /// always runs.
        /// </summary>
        public void HandlePreviewKeyDown(KeyEventArgs e,bool allowCheckBoxMultiSelection)
        {
            log.LogSeparator(Level.Debug);
            log.DebugLogMethod(e.Key);
            switch (e.Key)
            {
                case Key.Add:
                    if (!IsEditing)
                    {
                        BaseDataGrid.HandleLeftRightKey(e, Key.Right);
                    }
                    break;
                case Key.Subtract:
                    if (!IsEditing)
                    {
                        BaseDataGrid.HandleLeftRightKey(e, Key.Left);
                    }
                    break;
                default:
                    if (IsEditing && !allowCheckBoxMultiSelection)
                    {
                        SetDirtyForSpecialKeys(e.Key, e.OriginalSource);
                    }
                    else if (IsReadOnly() || allowCheckBoxMultiSelection)
                    {
                        switch (e.Key)
                        {
                            case Key.PageUp:
                            case Key.PageDown:
                            case Key.End:
                            case Key.Home:
                            case Key.Up:
                            case Key.Down:
                            case Key.LeftShift:
                            case Key.RightShift:
                                break;
                            case Key.Space:
                                if (!allowCheckBoxMultiSelection)
                                {
                                    FocusSearchTextBox(e);
                                }
                                break;
                            case Key.Left:
                            case Key.Right:
                            default:
                                {
                                    FocusSearchTextBox(e);
                                }
                                break;
                        }
                    }
                    break;
            }

            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Tab and keys held with Ctrl, Alt or other modifiers do not move focus; Shift is allowed
        /// so that capital letters still start a search. The event is not marked handled.
        /// </summary>
        private void FocusSearchTextBox(KeyEventArgs e)
        {
            if (e.Key != Key.Tab && (Keyboard.Modifiers == ModifierKeys.None || Keyboard.Modifiers == ModifierKeys.Shift))
            {
                if (!SearchTextBox.IsKeyboardFocusWithin)
                {
                    SearchTextBox.Focus();
                }
            }
        }

        /// <summary>
        /// Editing means a row edit is open in the grid, not just that a cell has focus.
        /// </summary>
        public override bool IsEditing
        {
            get { return BaseDataGrid.IsEditingRow; }
        }

        /// <summary>
        /// When nothing is current, the view model's initial item is used, or the first row if it
        /// has none; the row is selected only if it can be selected. Focus then goes to the same
        /// column index. If SetFocusOn fails, the row is scrolled into view and focus falls back to
        /// the scope's active element. Edit mode is entered again if a row was being edited before
        /// the move.
        /// </summary>
        protected override void MoveFocusToCurrentItem()
        {
            if (BaseDataGrid.Items.CurrentItem == null)
            {
                var item = MultipleElementManagerViewModel.InitializeSelectedItem();
                if (item != null)
                {
                    BaseDataGrid.Items.MoveCurrentTo(item);
                }
                else
                {
                    BaseDataGrid.Items.MoveCurrentToFirst();
                }

                if (MultipleElementManagerViewModel.CurrentItem != null && ((HierarchyItemView)MultipleElementManagerViewModel.CurrentItem).CanBeSelected)
                {
                    BaseDataGrid.SetSelectedItem(MultipleElementManagerViewModel.CurrentItem as IDataGridItemView);
                }
            }

            if (BaseDataGrid.Items.CurrentItem != null)
            {
                int col = 0;
                if (BaseDataGrid.CurrentColumn != null)
                {
                    col = BaseDataGrid.CurrentColumn.DisplayIndex;
                }
                bool wasEditing = BaseDataGrid.IsEditingRow;
                if (!BaseDataGrid.SetFocusOn(BaseDataGrid.Items.CurrentItem, col, false))
                {
                    BaseDataGrid.ScrollIntoView(BaseDataGrid.Items.CurrentItem);
                    Utils.EnhancedFocusScope.SetFocusOnActiveElementInScope(BaseDataGrid);
                }

                if (wasEditing)
                {
                    BaseDataGrid.BeginEdit();
                }
            }
        }

        /// <summary>
        /// The first character typed into an editable element during a row edit marks the document
        /// as changed. Ctrl and Alt chords are skipped because they are shortcuts, not text.
        /// Modifiers are read from Windows Forms state.
        /// </summary>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if (isEditableText(e.OriginalSource) && IsEditing)
            {
                //return if CTRL or ALT is pressed
                if (WinForms.Control.ModifierKeys.HasFlag(WinForms.Keys.Control) || WinForms.Control.ModifierKeys.HasFlag(WinForms.Keys.Alt))                 
                {
                    return;
                }
                
                if (!IsDocDataDirty())
                {
                    MarkAsDirty();
                }
            }
        }

        private void multipleElementManagerViewModel_BeforeChange(object sender, CollectionChangeEventArgs eventArgs)
        {
            OnMultipleElementManagerViewModelBeforeChange(sender, eventArgs);
        }

        /// <summary>
        /// When a pending edit exists, Replace and Remove cancel it and clear the current item,
        /// while other actions commit it. A Remove records the first removed item's row index now,
        /// because it cannot be found once the item is gone.
        /// </summary>
        protected virtual void OnMultipleElementManagerViewModelBeforeChange(object sender, CollectionChangeEventArgs eventArgs)
        {
            log.DebugFormat("Handling pre action event of {0}. Action is {1}", sender, eventArgs.Action);

            //
            // Commit the current edit prior to making changes. 
            // If we cancel edit here with Escape, then it'll also undo the changes we're trying to make in this function
            // due to some weird WPF behaviour.
            //
            if(IsEditing)
            {
                if (eventArgs.Action == NotifyCollectionChangedAction.Replace || eventArgs.Action == NotifyCollectionChangedAction.Remove)
                {
                    CancelEdit();
                    UnselectCurrentItem();
                }
                else
                {
                    StopEdit(false);
                }
            }

            switch (eventArgs.Action)
            {
                case NotifyCollectionChangedAction.Remove:
                    postDeleteItemIndex = ((CollectionViewBase)MultipleElementManagerViewModel).IndexOf(eventArgs.Changeset.First());
                    break;
            }

            UIUtils.ForceVisualRefresh();
        }
        //
        //Description:    Makes sure the focus is on the item (row) at the given position
        private void EnsureFocusOnCurrentItem(int row, int column)
        {
            if (row < 0 || column < 0)
            {
                return;
            }
            Dispatcher.BeginInvoke(DispatcherPriority.Render, (Action)(() =>
            {
                BaseDataGrid.SetFocusOn(row, column, false);
            }));
        }

        /// <summary>
        /// Pushes the active editor's current value to its bound source without ending the row
        /// edit.
        /// </summary>
        private void ForceCellUpdate()
        {
            UIUtils.UpdateBoundSource(BaseDataGrid.ActiveEditElement);
        }

        /// <summary>
        /// A negative row means there is no current item. If Find can run, the search box gets
        /// focus; otherwise the grid does. Otherwise the first column of that row is focused. Every
        /// branch runs later at Render priority.
        /// </summary>
        private void TakeKeyboardFocus(int row)
        {
            if (row < 0 && !FindCommand.CanExecute(null, this))
            {
                Dispatcher.BeginInvoke((Action)(() => BaseDataGrid.Focus()), DispatcherPriority.Render);
            }
            else if (row < 0 && FindCommand.CanExecute(null, this))
            {
                Dispatcher.BeginInvoke((Action)(() => FindCommand.Execute(null, this)), DispatcherPriority.Render);
            }
            else
            {
                Dispatcher.BeginInvoke((Action)(() => BaseDataGrid.SetFocusOn(row, 0)), DispatcherPriority.Render);
            }
        }

        /// <summary>
        /// Handled through afterChangeOperation, so the view model finishes its change before the
        /// grid state is updated.
        /// </summary>
        private void multipleElementManagerViewModel_AfterChange(object sender, CollectionChangeEventArgs eventArgs)
        {
            afterChangeOperation.BeginInvoke(sender, eventArgs);            
        }

        /// <summary>
        /// The grid's current item is first set from the view model's. Add, Replace and Move make
        /// the changed item visible and current. Add also turns on always-edit mode and focuses
        /// column 0, while Replace keeps the current column. Move does not change the current item,
        /// so it only takes keyboard focus. Remove selects the row at the clamped recorded index.
        /// </summary>
        protected virtual void UpdateStateAfterChange(object sender, CollectionChangeEventArgs eventArgs)
        {
            log.DebugFormat("Handling post action event of {0}. Action is {1}", sender, eventArgs.Action);
            BaseDataGrid.CurrentItem = MultipleElementManagerViewModel.CurrentItem;

            switch (eventArgs.Action)
            {
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                    HierarchyView.EnsureVisibility(eventArgs.Changeset.First());
                    if (eventArgs.Action == NotifyCollectionChangedAction.Add)
                    {
                        //add default row/item when pressing INSERT
                        BaseDataGrid.IsAlwaysInEditMode = true;
                    }

                    MoveCurrentToItem(eventArgs.Changeset.First());
                    int col = 0;
                    if (BaseDataGrid.CurrentColumn != null)
                    {
                        col = BaseDataGrid.CurrentColumn.DisplayIndex;
                    }

                    /* Move doesn't change the CurrentItem thus no need to do anything !*/
                    if(eventArgs.Action != NotifyCollectionChangedAction.Move)
                        EnsureFocusOnCurrentItem(ItemsView.CurrentPosition, eventArgs.Action == NotifyCollectionChangedAction.Add ? 0 : col);
                    IList<object> selectedItemsList = new List<object>();
                    selectedItemsList.Add(BaseDataGrid.CurrentItem);
                    BaseDataGrid.UpdateDataGridMode(selectedItemsList);

                    if (eventArgs.Action == NotifyCollectionChangedAction.Move)
                        TakeKeyboardFocus(ItemsView.CurrentPosition);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // If every row was removed, the count is 0 and the index becomes −1.
                    // ClearMultiSelectionAndSelectIndex then gets −1.
                    postDeleteItemIndex = Math.Min(postDeleteItemIndex, ItemsView.Count - 1);
                    BaseDataGrid.ClearMultiSelectionAndSelectIndex(postDeleteItemIndex);
                    TakeKeyboardFocus(ItemsView.CurrentPosition);
                    break;
            }

            if (NotifyOtherPresenters)
            {
                switch (eventArgs.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                    case NotifyCollectionChangedAction.Remove:
                        log.Debug("line added/removed, notify editor pane");
                        OnPresenterDataChanged(MultipleElementManager.GetDataChangeEventArgs());
                        break;
                }
            }
        }

        /// <summary>
        /// If the grid's first commit fails, the collection view's own edit is committed and the
        /// grid commit is tried again. The return value is the result of the first attempt only.
        /// </summary>
        public override bool CommitEdit()
        {
            var res = BaseDataGrid.CommitRowEdit();
            if (!res)
            {
                if (ItemsView is IEditableCollectionView)
                {
                    ((IEditableCollectionView)ItemsView).CommitEdit();
                }
                BaseDataGrid.CommitRowEdit();                
            }
            return res;
        }

        protected override bool CancelEdit()
        {
            return BaseDataGrid.CancelEdit();
        }

        public override bool IsReadOnly()
        {
            return BaseDataGrid.IsReadOnly;
        }

        public bool BeginEdit()
        {
            return BaseDataGrid.BeginEdit();
        }

        public void SetIsReadOnly(bool setValue)
        {
            BaseDataGrid.IsReadOnly = setValue;
        }

        /// <summary>
        /// Both suppressions are released together when the returned object is disposed, so
        /// BeginEdit stays blocked for that time.
        /// </summary>
        protected override IDisposable DisableEditing()
        {
            return new JointDisposables(new CommandSuppresser(DataGrid.BeginEditCommand, BaseDataGrid), base.DisableEditing());
        }

        protected override void CleanMultiSelectionAndSelectCurrentItem()
        {
            if (BaseDataGrid != null)
            {
                ((IDragAndDropSelectedItems)BaseDataGrid).CleanMultiSelectionAndSelectCurrentItem();
            }
        }

        public override void CanceEditItems()
        {
            (HierarchyView as IEditableCollectionView).CancelEdit();
        }

        /// <summary>
        /// Same rule as StopEdit(false), but it returns whether the row commit succeeded.
        /// </summary>
        public override bool CommitCurrentEdit()
        {
            if (!MultipleElementManager.SupportRollback)
            {
                ForceCellUpdate();
            }
            return BaseDataGrid.CommitRowEdit();
        }

        /// <summary>
        /// BeginEdit is blocked while zooming so that the zoom cannot open a cell editor. The using
        /// block lifts the block even if the zoom throws.
        /// </summary>
        protected override void Zoom(FrameworkElement zoomedControl, ZoomType zoomType, Predicate<object> filter, object param)
        {
            using (new CommandSuppresser(DataGrid.BeginEditCommand, BaseDataGrid))
            {
                base.Zoom(zoomedControl, zoomType, filter, param);
            }
        }

        /// <summary>
        /// Only collection-level data changes refresh the grid bindings; other change events are
        /// ignored.
        /// </summary>
        public override void RefreshDisplayBindings(DataChangeEventArgs e)
        {
            if (!(e is CollectionDataChangeEventArgs))
                return;

            RefreshBindings();
        }

        /// <summary>
        /// Binding targets are refreshed at once only while the grid is visible. Otherwise the
        /// refresh waits for the grid's next GotFocus.
        /// </summary>
        protected void RefreshBindings()
        {
            log.DebugFormat("MultipleElementsManagerPresenterBase: Refreshing binding expressions, presenter: {0}", this);
            DependencyObject activeEditorElement = null;

            if (BaseDataGrid.IsVisible)
            {
                UIUtils.UpdateBindingTargets(BaseDataGrid, activeEditorElement);
            }
            else
            {
                bindingRecalculationRequired = true;
            }
        }

        #region Validation

        private bool validationErrorMessageBox(ValidationResultPresenter validationResultPresenter)
        {
            MessageBoxResult clickedButton = ValidationErrorMessageBox.Show(validationResultPresenter.Message);
            
            return clickedButton != MessageBoxResult.Cancel;
        }

        #endregion

        public override string ToString()
        {
            return "{Presenter of " + MultipleElementManager + "}";
        }
        
        
        /// <summary>
        /// Changes from the criteria combo box are ignored. If the current element reports
        /// ShouldChangeValue false, the combo is reset from its bound source with UpdateTarget,
        /// which reverses the visible choice. The base handler still runs in both branches.
        /// </summary>
        protected override void HandleComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource is System.Windows.Controls.ComboBox && ((ComboBox) e.OriginalSource) == CriteriaComboBox)
            {
                return;
            }

            bool shouldChangeValue = true;
            
            if (MultipleElementManagerViewModel.CurrentDataItem != null)
            {
                var item = MultipleElementManagerViewModel.CurrentDataItem as IChangeValue;
                if (item != null)
                {
                    shouldChangeValue = item.ShouldChangeValue;
                }
            }

            if (!shouldChangeValue && e.OriginalSource is ComboBox)
            {
                var combo = (ComboBox) e.OriginalSource;
                DependencyProperty comboProperty = UIUtils.GetEditableProperty(combo);
                BindingExpression binding = combo.GetBindingExpression(comboProperty);
                binding.UpdateTarget();
                base.HandleComboBoxSelectionChanged(sender, e);
            }
            else
            {
                base.HandleComboBoxSelectionChanged(sender, e);
            }
        }

        public override ItemsControl ItemsControl
        { 
            get { return BaseDataGrid; } 
        }

        /// <summary>
        /// Selection stays locked until the returned object is disposed.
        /// </summary>
        protected override IDisposable LockSelection()
        {
            return BaseDataGrid.LockSelection.Set();
        }

        /// <summary>
        /// While the toolbar is hidden, the event is left unhandled, so the command can still be
        /// enabled by an element further up the tree.
        /// </summary>
        private void FindCommand_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            if (DisplayToolBar)
            {
                args.CanExecute = true;
                args.Handled = true;
            }
    }

        private void FindCommand_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            if (DisplayToolBar)
            {
                SearchTextBox.Focus();
                args.Handled = true;
            }
        }

        /// <summary>
        /// A null target makes the routed command query the element with keyboard focus, not this
        /// grid.
        /// </summary>
        private void CanCancelEdit(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = DataGrid.CancelEditCommand.CanExecute(null, null);
            args.Handled = true;
        }

        /// <summary>
        /// Commit and resume are checked against this grid, not against the focused element.
        /// </summary>
        private void CanCommitEdit(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = DataGrid.CommitEditCommand.CanExecute(null, BaseDataGrid);
            args.Handled = true;
        }

        private void CanResumeEdit(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = DataGrid.BeginEditCommand.CanExecute(null, BaseDataGrid);
            args.Handled = true;
        }

        /// <summary>
        /// A null target sends the cancel to the element with keyboard focus.
        /// </summary>
        private void ExecuteCancelEdit(object sender, ExecutedRoutedEventArgs args)
        {
            DataGrid.CancelEditCommand.Execute(null, null);
        }

        /// <summary>
        /// The caller learns whether the commit worked only through a CommitEditCommandParameters
        /// argument; other parameters get no result.
        /// </summary>
        private void ExecuteCommitEdit(object sender, ExecutedRoutedEventArgs args)
        {
            bool successful = CommitCurrentEdit();

            if (args.Parameter is CommitEditCommandParameters)
            {
                ((CommitEditCommandParameters)args.Parameter).IsSuccessful = successful;
            }
        }

        private void ExecuteResumeEdit(object sender, ExecutedRoutedEventArgs args)
        {
            DataGrid.BeginEditCommand.Execute(null, null);
        }

        /// <summary>
        /// The row passed as the command parameter, if any, is made current first, and a row edit
        /// is opened so that the comment change belongs to that edit.
        /// </summary>
        private void BeforeShowCommentDialog(object item)
        {
            if (item != null)
            {
                ItemsView.MoveCurrentTo(item);
            }
            
            BaseDataGrid.BeginEdit();
        }

        /// <summary>
        /// Header rows get no dialog. The current element must implement ITaskElement, IComment and
        /// IItemName. The comment is read-only unless the element's task equals the program's
        /// current task. It is written back to the element only when the dialog ends with OK.
        /// </summary>
        private void ExecuteShowComment(object sender, ExecutedRoutedEventArgs args)
        {
            BeforeShowCommentDialog(args.Parameter);

            if (!((HierarchyItemView) MultipleElementManagerViewModel.CurrentItem).IsHeader)
            {
                Task curTask = ((ITaskElement) (MultipleElementManagerViewModel.CurrentDataItem)).Task.Program.CurrentTask;
                Task itemTask = ((ITaskElement) (MultipleElementManagerViewModel.CurrentDataItem)).Task;
                WinForms.TextBox BaseElementComment = new WinForms.TextBox(){ReadOnly = !curTask.Equals(itemTask)};
                ITextUIEditorUser BaseElementCommentEditor = new CommentTextEditorUser(BaseElementComment, (IComment) MultipleElementManagerViewModel.CurrentDataItem);
                TextUIEditor BaseElementCommentUIEditor = new TextUIEditor(BaseElementCommentEditor, BaseElementComment);

                IDialogContentProvider dialogContent = new OKCancelContentProvider()
                                                       {ContentPresenter = BaseElementCommentUIEditor, Title = Properties.Resources.CommentForWithColonSpace_s + ((IItemName) MultipleElementManagerViewModel.CurrentDataItem).Name};
                dialogContent.PreferredSize = new Size(430, 300);
                DialogWindow dlgCommentEditorDialog = new DialogWindow(new TextUIEditorContentProvider(BaseElementCommentUIEditor, dialogContent), ProjectManager.VsMainWindow, false);
                dlgCommentEditorDialog.ShowDialog();

                if (dlgCommentEditorDialog.DialogResult == true)
                {
                    ((IComment) MultipleElementManagerViewModel.CurrentDataItem).Comment = (string) BaseElementCommentEditor.GetData();
                }
            }
        }

        /// <summary>
        /// While the comment button is hidden, the event is left unhandled, so another element may
        /// still enable the command.
        /// </summary>
        private void CanExecuteShowComment(object sender, CanExecuteRoutedEventArgs args)
        {  
            if (this.DisplayCommentIconButton)
            {
                args.CanExecute = true;
                args.Handled = true;
            }
        }

        /// <summary>
        /// Up, Down, Page Up and Page Down pressed without modifiers in the search box move focus
        /// into the grid and navigate its rows, but only when the grid has at least one non-header
        /// row.
        /// </summary>
        private void SearchTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.PageUp || e.Key == Key.PageDown)
            {
                if (Keyboard.Modifiers == ModifierKeys.None && GetCountOfSelectableItems() > 0)
                {
                    BaseDataGrid.Focus();
                    BaseDataGrid.NavigateRowsByKey(e);
                }
            }
            
        }
        
        /// <summary>
        /// With no non-header rows and Find available, the search box gets focus and base
        /// activation is skipped. Otherwise, after activation, a row edit is started at ContextIdle
        /// priority, once pending dispatcher work is done.
        /// </summary>
        public override bool Activate()
        {
            if (GetCountOfSelectableItems() == 0 && FindCommand.CanExecute(null, this))
            {
                FindCommand.Execute(null, this);
                return true;
            }
            bool res = base.Activate();

            Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, (Action)(() => BaseDataGrid.BeginEdit()));
            
            return res;
        }

        /// <summary>
        /// Counts rows that are not headers. Every grid item must be an IDataGridItemView or the
        /// cast throws.
        /// </summary>
        private int GetCountOfSelectableItems()
        {
            int count = 0;
            if (BaseDataGrid.Items.Count == 0) return 0;
            foreach (var item in BaseDataGrid.Items)
                if (!((IDataGridItemView) item).IsHeader)
                    count++;

            return count;
        }

        /// <summary>
        /// Focuses the first column of the first row that can be selected. If no row qualifies,
        /// focus is unchanged.
        /// </summary>
        protected override void MoveCurrentToFirstParkableItem()
        {
            if (MultipleElementManagerViewModel.Count > 0)
            {

                int foundIndex = MultipleElementManagerViewModel.FindIndex(0, MultipleElementManagerViewModel.Count, (x) => ((HierarchyItemView)x).CanBeSelected);
                if (foundIndex >= 0)
                {
                    BaseDataGrid.SetFocusOn(foundIndex, 0);
                }                
            }
        }

        /// <summary>
        /// Cell focus is drawn in every edit mode except Compact.
        /// </summary>
        protected override void OnEditModeChanged(TorriMex.Common.Controls.DataGridEditMode editMode)
        {
            base.OnEditModeChanged(editMode);
            BaseDataGrid.VisualizeCellFocus = (editMode != TorriMex.Common.Controls.DataGridEditMode.Compact);
        }

        /// <summary>
        /// Each wheel event scrolls a fixed 4 units, whatever the size of the delta. A positive
        /// delta scrolls up.
        /// </summary>
        public void MouseWheeled(MouseWheelEventArgs e)
        {
            var sv = UIUtils.GetVisualChild<ScrollViewer>(BaseDataGrid);
            if(sv == null)
                return;
            sv.ScrollToVerticalOffset(sv.VerticalOffset + (e.Delta > 0 ? -4 : 4));
        }

        /// <summary>
        /// Paste is the only command that gets this treatment, and only when the view model has no
        /// current position.
        /// </summary>
        public override void HandleCommand(CommandType command)
        {
            // The Paste command will fail when the data grid is empty. CurrentItem set to null (#9672)
            // We set the current cell before paste so as we will be able to get this item and set it as the the last selected item:
            
            if (command.ID == StudioCommand.Paste && MultipleElementManagerViewModel.CurrentPosition == -1)
            {
                MultipleElementManagerViewModel.MoveCurrentTo(BaseDataGrid.CurrentCell.Item);
            }                                  
            base.HandleCommand(command);
        }

        /// <summary>
        /// Starts from the row header width. For each column it adds the desired width, or the
        /// finite MaxWidth when no desired width is set, or 100 otherwise. Example: header 50, one
        /// column desired 120, one with MaxWidth 80 and one unbounded gives 350. Width is at least
        /// 300 and height is always 470.
        /// </summary>
        public Size GetPrefferedSize()
        {
            double width = BaseDataGrid.RowHeaderActualWidth;
            foreach (var column in BaseDataGrid.Columns)
            {
                if (column.Width.DesiredValue != 0)
                    width += column.Width.DesiredValue;
                else if (!double.IsPositiveInfinity(column.MaxWidth))
                {
                    width += column.MaxWidth;
                }
                else
                    width += 100;
            }
            return new Size(Math.Max(300, width), 470);
        }

        /// <summary>
        /// Cancels the active editor's binding group so that pending edits are not written back. It
        /// always returns true.
        /// </summary>
        public override bool ClearBindings()
        {
            if (BaseDataGrid.ActiveEditElement != null)
            {
                BaseDataGrid.ActiveEditElement.BindingGroup.CancelEdit(); 
            }
            return true;
        }                
    }
}
