/*
 * Builds the task's expression editor as a split view with an expression list pane on the left and
 * a pane of selection lists on the right. The left pane wraps an ExpressionSelectionControl behind
 * an ExpressionToolbarPresenter, and both share one view model built from an ExpressionsManager
 * for the task. A toolbar command listed in commandsInfo switches the right pane to the matching
 * list and usually moves focus there. Picking an item in that list inserts its text into the
 * current expression and sends focus back to the left pane. Preview command handlers and the
 * ForceCommitEditAlthoughControlNotInFocus flag decide when a pending grid edit may be committed,
 * and UnregisterEventHandlers removes the subscriptions made in the constructor.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using com.torrimex.controls.utils.enums;
using com.torrimex.controls;
using log4net;
using TorriMex.Common.Controls;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Common.Utils.Converters;
using TorriMex.Common.VisualStudio.Controls;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.SplitPanel;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Expressions;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;

namespace Studio.VSIntegration.Expressions
{
    /// <summary>
    /// Presenter for selecting and editing the expressions of a task.
    /// </summary>
    public class ExpressionEditorPresenter : SplitPresenter, INotifyItemPicked, IDisposable, IBlockKeyDownHandling
    {
        #region User-Defined Variables
        // Holds the commands that this class processes.
        private static readonly Dictionary<StudioCommand, ToolbarButtonCommandInfo> commandsInfo =
            new Dictionary<StudioCommand, ToolbarButtonCommandInfo>()
            {
                { StudioCommand.Forms,        new ToolbarButtonCommandInfo("forms", false) },
                { StudioCommand.Functions,    new ToolbarButtonCommandInfo("functions", false) },
                { StudioCommand.Events,       new ToolbarButtonCommandInfo("events", true) },
                { StudioCommand.Shortcuts,    new ToolbarButtonCommandInfo("shortcuts", true) },
                { StudioCommand.Rights,       new ToolbarButtonCommandInfo("rights", false) },
                { StudioCommand.Controls,     new ToolbarButtonCommandInfo("controls", false) },
                { StudioCommand.DataSources,  new ToolbarButtonCommandInfo("data sources", false) },
                { StudioCommand.Programs,     new ToolbarButtonCommandInfo("programs", false) },
                { StudioCommand.Errors,       new ToolbarButtonCommandInfo("errors", false) },
                { StudioCommand.Menus,        new ToolbarButtonCommandInfo("menus", false) },
                { StudioCommand.LogicalNames, new ToolbarButtonCommandInfo("logical names", false) },
                { StudioCommand.Variables,    new ToolbarButtonCommandInfo("variables", false) },
            };

        // The title of the presenter hosting the toolbar buttons
        private const string ToolbarPresenterTitle = @"toolbar presenter";

        // Holds information about toolbar buttons.
        private ToolbarButtonInfo[] toolbarButtonInfo = null;

        /// <summary>
        /// Logger for this type, used only to trace the deferred initial-focus attempt made in the
        /// Loaded handler.
        /// </summary>
        private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The wrapper for expression list.
        /// </summary>
        private ExpressionSelectionControl expressionSelectionControl;

        /// <summary>
        /// The left toolbar for expression selection control.
        /// </summary>
        private ExpressionToolbarPresenter leftPane;

        /// <summary>
        /// The picked item is expression or one of real tasks elements
        /// </summary>
        private SelectionListsPresenter selectionListsPresenter;

        /// <summary>
        /// Its IsTaskRichClient and IsTaskWebClient flags decide which selection lists are offered
        /// and whether a zoom into a given list is allowed.
        /// </summary>
        private Task task;
        /// <summary>
        /// Loaded can fire more than once, so this makes the initial focus and begin-edit step run
        /// only the first time for an instance.
        /// </summary>
        private bool initialFocusSet;
  		/// <summary>
  		/// Created by this presenter from the task, and its event handlers are unregistered in
  		/// Dispose.
  		/// </summary>
  		private ExpressionsManager expressionsManager;
        #endregion // User-Defined Variables

        #region C'tor
        /// <summary>
        /// A class handler runs for every instance before instance handlers, so the filter in
        /// FilterNewSelectionEvents applies to every editor without any per-instance subscription.
        /// </summary>
        static ExpressionEditorPresenter()
        {
            EventManager.RegisterClassHandler(typeof(ExpressionEditorPresenter), PresenterBase.NewSelectionEvent,
                new NewSelectionEventHandler(FilterNewSelectionEvents));
        }

        /// <summary>
        /// Initializes an instance of the ExpressionEditorPresenter class.
        /// </summary>
        public ExpressionEditorPresenter(Task task, int brkIsn, int initiallySelectedDisplayIndex)
        {
            SplitOrientation = Orientation.Horizontal;

            this.task = task;

			// The task's expression collection is marked active in the bridge before the manager
			// and view models are built from it.
			TorriMex.Studio.Bridge.StudioDllWrapper.Instance.SetCurrentTaskAsActive(task.ExpressionsCollection.Handle);
 
			this.expressionsManager = new ExpressionsManager(task);
			// This single view model is shared by the selection control and the left toolbar
			// presenter built below, so both see the same expression data.
			var multipleElementManagerViewModel = new MultipleElementManagerViewModel(expressionsManager, new ExpressionHierarchyBuilder(expressionsManager));
 
			this.expressionSelectionControl = new ExpressionSelectionControl(multipleElementManagerViewModel, initiallySelectedDisplayIndex, task);
 
			// The array order sets the order of the toolbar buttons and of the entries in
			// GetEnabledPresentersTitles. Every CommandID here must be a key of commandsInfo,
			// because GetEnabledPresentersTitles and ZoomCommand_CanExecute index that dictionary
			// directly.
			this.toolbarButtonInfo = new[] {
                new ToolbarButtonInfo
                    {
                        ImageName = @"variables.png",
                        Tooltip = TorriMex.Studio.Properties.Resources.Variables_s,
                        CommandID = StudioCommand.Variables
                    },
                new ToolbarButtonInfo
                    {
                        ImageName = @"functions.png",
                        Tooltip = TorriMex.Studio.Properties.Resources.Functions_s,
                        CommandID = StudioCommand.Functions
                    },
                new ToolbarButtonInfo
                    {
                        ImageName = @"events.png",
                        Tooltip = TorriMex.Studio.Properties.Resources.Events_s,
                        CommandID = StudioCommand.Events
                    },
                new ToolbarButtonInfo
                    {
                        ImageName = @"shortcuts.png",
                        Tooltip = TorriMex.Studio.Properties.Resources.Shortcuts_s,
                        CommandID = StudioCommand.Shortcuts
                    },
                new ToolbarButtonInfo
                    {
                        ImageName = @"rightsToolbarButton.png",
                        Tooltip = TorriMex.Studio.Properties.Resources.Rights_s,
                        CommandID = StudioCommand.Rights
                    },
                new ToolbarButtonInfo
                    {
                        ImageName = @"controls.png",
                        Tooltip = TorriMex.Studio.Properties.Resources.Controls_s,
                        CommandID = StudioCommand.Controls
                    },
                new ToolbarButtonInfo
                    {
                        ImageName = @"DataSources.png",
                        Tooltip = TorriMex.Studio.Properties.Resources.DataSource_s,
                        CommandID = StudioCommand.DataSources
                    },
                new ToolbarButtonInfo
                    {
                        ImageName = @"programs.png",
                        Tooltip = TorriMex.Studio.Properties.Resources.Programs_s,
                        CommandID = StudioCommand.Programs
                    },
                new ToolbarButtonInfo
                    {
                        ImageName = @"errors.png",
                        Tooltip = TorriMex.Studio.Properties.Resources.Errors_s,
                        CommandID = StudioCommand.Errors
                    },
                new ToolbarButtonInfo
                    {
                        ImageName = @"menus.png",
                        Tooltip = TorriMex.Studio.Properties.Resources.Menus_s,
                        CommandID = StudioCommand.Menus
                    },
                new ToolbarButtonInfo
                    {
                        ImageName = @"forms.png",
                        Tooltip = TorriMex.Studio.Properties.Resources.Forms_s,
                        CommandID = StudioCommand.Forms
                    },
                new ToolbarButtonInfo
                    {
                        ImageName = @"LogicalNames.png",
                        Tooltip = TorriMex.Studio.Properties.Resources.LogicalNames_s,
                        CommandID = StudioCommand.LogicalNames
                    },
            };

            this.leftPane = new ExpressionToolbarPresenter(this.expressionSelectionControl,
                task.IsTaskRichClient, toolbarButtonInfo, multipleElementManagerViewModel);
            // The toolbar reaches the selection lists only through this delegate. That delegate
            // dereferences selectionListsPresenter, which is only assigned further down, so it
            // must not be invoked before construction finishes.
            this.leftPane.ActivatePresenter = this.ActivatePresenter;

            var expressionEditorView = expressionSelectionControl.DataContext as ExpressionEditorView;
            // Search in the toolbar is enabled only while the expression view is not in wide mode,
            // because the converter negates IsInWideMode.
            leftPane.SetBinding(ExpressionToolbarPresenter.IsSearchEnabledProperty, new Binding
                ("IsInWideMode") { Source = expressionEditorView, Converter = new BooleanNegationConverter() });

			AddPresenter("expression rules", leftPane, -1, 1);

            // Making the control an enhanced focus scope lets SetFocusOnActiveElementInScope in
            // the Loaded handler return focus to the control's remembered active element.
            EnhancedFocusScope.SetIsEnhancedFocusScope(expressionSelectionControl, true);

			// GetEnabledPresentersTitles already leaves out the lists disabled for rich and web
			// client tasks, so the right pane never offers them.
			selectionListsPresenter = new SelectionListsPresenter(task, brkIsn, 
                GetEnabledPresentersTitles());
            selectionListsPresenter.ObjectPicked += selectionListsPresenter_ObjectSelected;
            // The CustomizeSelectionListsPane callback binds the created pane's IsEnabled to
            // whether the expression list has any items.
            AddPresenter(ToolbarPresenterTitle, selectionListsPresenter,
                CustomizeSelectionListsPane, -1, 1);

            // The CanExecute handler can veto a grid commit when focus has left the control. The
            // Executed handler on the lists catches Cancel so that focus returns to the
            // expressions.
            CommandManager.AddPreviewCanExecuteHandler(expressionSelectionControl,
                ExpressionSelectionControl_CanExecuteCommand);
            CommandManager.AddPreviewExecutedHandler(selectionListsPresenter,
                SelectionLists_ExecutedCommand);

            DialogWindow.SetNoMargin(this, true);

            // Loaded turns the expression mapping commands on and sets the initial focus. Unloaded
            // turns them off again.
            Loaded += ExpressionEditorPresenter_Loaded;
            Unloaded += ExpressionEditorPresenter_Unloaded;

            ActivePaneVisualizer = new DimInactivePanes(this);

            // CanExec and ZoomCommand_Executed both go through this binding, so toolbar commands
            // and zoom requests share one routing path.
            CommandBindings.Add(new CommandBinding(CommonCommands.ZoomCommand, ZoomCommand_Executed, ZoomCommand_CanExecute));
        }

        /// <summary>
        /// Turns off the mapping commands that the Loaded handler turned on. The two handlers
        /// always run as a pair around the time the view is visible.
        /// </summary>
        private void ExpressionEditorPresenter_Unloaded(object sender, RoutedEventArgs e) {
            ProjectManager.UpdateExpressionMappingCommandsInvoke(false);
        }
        #endregion // C'tor

        #region INotifyItemPicked Interface
        /// <summary>
        /// The event has no invocation list of its own. Subscribers are attached directly to the
        /// selection control, which is the object that raises it.
        /// </summary>
        public event EventHandler<ItemPickedEventArgs> ItemPicked
        {
            add
			{
				this.expressionSelectionControl.ItemPicked += value;
			}

            remove
			{
				this.expressionSelectionControl.ItemPicked -= value;
			}
        }
        #endregion // INotifyItemPicked Interface

        #region Public Methods
 
        /// <summary>
        /// Read by ExpressionSelectionControl_CanExecuteCommand. When true, a grid commit is
        /// allowed even though keyboard focus is outside the expression control.
        /// </summary>
        public bool ForceCommitEditAlthoughControlNotInFocus { get; set; }

        public override bool CanExec(CommandType command, IUIContext context)
        {
            if (commandsInfo.Keys.Contains(command.ID))
            {
                // With a null target, WPF routes the query from the keyboard-focused element. The
                // answer therefore comes from ZoomCommand_CanExecute only when focus is inside
                // this presenter; otherwise no handler is found and the result is false.
                return CommonCommands.ZoomCommand.CanExecute(command.ID, null);
            }
            else
            {
                return base.CanExec(command,context);
            }
        }

        public override void Dispose()
        {
            // The preview handlers and the pick subscription are removed before the manager and
            // the control are torn down.
            UnregisterEventHandlers();

  			this.expressionsManager.UnregisterEventHandlers();

			expressionSelectionControl.Dispose();
        }

        public string GetCurrentExpressionText()
        {
            return expressionSelectionControl.GetCurrentExpressionText();
        }

        public override void HandleCommand(CommandType command)
        {
            if (commandsInfo.Keys.Contains(command.ID))
            {
                // Shortcuts changes the active list without taking focus from the expression being
                // edited. Every other list command, such as Variables, moves to the lists pane,
                // activates "variables" and focuses that pane.
                if(command.ID != StudioCommand.Shortcuts)
                    MoveToSelectionLists();
                selectionListsPresenter.ActivatePresenter(commandsInfo[command.ID].presenterID);
                if(command.ID != StudioCommand.Shortcuts)
                    selectionListsPresenter.Focus();
            }
            else
            {
                // The previous value is restored after the base call. Example: for OpenWideMode
                // the flag is true only while base.HandleCommand runs, so a commit during the
                // switch is not blocked and the old value comes back afterwards.
                bool temp = ForceCommitEditAlthoughControlNotInFocus;
                switch (command.ID)
                {
                    case StudioCommand.OpenWideMode:
                        ForceCommitEditAlthoughControlNotInFocus = true;
                        break;
                    default:
                        break;
                }
                base.HandleCommand(command);
                ForceCommitEditAlthoughControlNotInFocus = temp;
            }
        }

        // Marks a range of text in the current expression.
        public void MarkTextInCurrentExpression(int pos, int length)
        {
            expressionSelectionControl.MarkTextInCurrentExpression(pos, length);
        }
        public CodeEditor OpenWideMode()
        {
            return expressionSelectionControl.OpenWideMode(false);
        }

        public void ReplaceSelectedTextInCurrentExpression(string newText)
        {
            expressionSelectionControl.InsertInExpression(newText);
        }

        public override void UnregisterEventHandlers()
        {
            base.UnregisterEventHandlers();
            // Also clears the right pane's own handlers and removes the preview handlers that the
            // constructor attached to the two panes.
            selectionListsPresenter.UnregisterEventHandlers();
            selectionListsPresenter.ObjectPicked -= selectionListsPresenter_ObjectSelected;
            CommandManager.RemovePreviewExecutedHandler(selectionListsPresenter, SelectionLists_ExecutedCommand);
            CommandManager.RemovePreviewCanExecuteHandler(expressionSelectionControl, ExpressionSelectionControl_CanExecuteCommand);
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            // A click inside the left pane while keyboard focus is elsewhere, such as in a
            // selection list, first brings focus back through MoveToExpressionsPane. That step
            // also resets the search box and reselects the variables list before the click is
            // processed.
            PresenterBase presenter = UIUtils.GetAncestor<PresenterBase>((DependencyObject)e.OriginalSource);
            if (leftPane.IsAncestorOf(presenter) && !leftPane.IsKeyboardFocusWithin)
            {
                MoveToExpressionsPane();
            }

            base.OnPreviewMouseDown(e);
        }
        #endregion // Public Methods

        #region Private Methods
        /// <summary>Filters out NewSelectionEvents that are routed from items in our own presenters.</summary>
        private static void FilterNewSelectionEvents(object sender, NewSelectionEventArgs args)
        {
            // The handler is registered for this class only, so the sender is the editor instance
            // whose subtree raised the event.
            var presenter = sender as ExpressionEditorPresenter;

            // If the routed event was originated from something other than 
            // our expression list presenter, we ignore it.
            if (args.OriginalSource != presenter.expressionSelectionControl.ExprListPresenter)
            {
                // Marking the event handled stops it from routing further. Only selections from
                // the expression list presenter continue past this editor.
                args.Handled = true;
            }
        }

        /// <summary>
        /// Activates the specified presenter, such that the selection list for the corresponding
        /// data element type will become visible.
        /// </summary>
        /// <param name="presenterTitle">Title of the presenter to activate</param>
        private void ActivatePresenter(string presenterTitle)
        {
            this.selectionListsPresenter.ActivatePresenter(presenterTitle);
        }

        private void CustomizeSelectionListsPane(SplitPane createdPane)
        {
            // Example: Count 0 makes CollectionHasItemsConverter return false, which disables the
            // pane; Count 3 returns true and enables it.
            Binding binding = new Binding("Count");
            binding.Source = ((ExpressionEditorView)expressionSelectionControl.DataContext).ItemsView;
            binding.Converter = new CollectionHasItemsConverter();
            BindingOperations.SetBinding(createdPane, UIElement.IsEnabledProperty, binding);
        }

        /// <summary>
        /// When ExpressionEditorPresenter is opened, try to set focus on the first element.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExpressionEditorPresenter_Loaded(object sender, RoutedEventArgs e)
        {
            // The mapping commands are turned on every time the presenter loads, while the focus
            // step below runs only once.
            ProjectManager.UpdateExpressionMappingCommandsInvoke(true);
            if (initialFocusSet)
                return;
            initialFocusSet = true;
            // ContextIdle runs after layout and rendering are done, so the grid rows exist before
            // focus is placed. BeginEditCommand with a null target routes from whatever element
            // has just received focus.
            Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
            {
                log.Debug("Trying to set focus on 'Expression Selection Control'");
                if (EnhancedFocusScope.SetFocusOnActiveElementInScope(this.expressionSelectionControl))
                {
                    DataGrid.BeginEditCommand.Execute(null, null);
                }
                else
                {
                    log.Debug("Failed setting focus.");
                }
            }));
        }

        /// <summary>
        /// Decides whether or not to allow the current value to be committed.
        /// </summary>
        /// <param name="sender">The ExpressionSelectionControl.</param>
        /// <param name="eventArgs">Execution arguments. We decide whether or not to handle the event.</param>
        private void ExpressionSelectionControl_CanExecuteCommand(object sender, CanExecuteRoutedEventArgs eventArgs)
        {
            // The commit is vetoed only when all three conditions hold. Example: after a click
            // into a selection list the control has lost focus, so CommitEdit reports false and
            // the cell stays in edit mode; while the flag is set, the commit proceeds.
            if (!ForceCommitEditAlthoughControlNotInFocus
                && eventArgs.Command == DataGrid.CommitEditCommand
                && !expressionSelectionControl.IsKeyboardFocusWithin)
            {
                eventArgs.CanExecute = false;
                eventArgs.Handled = true;
            }
        }

        /// <summary>
        /// Returns a dictionary of the enabled presenters.
        /// The keys are the toolbar button tooltips, the values are the presenter IDs.
        /// Note: for rich client and web client tasks, presenters marked as disabled
        /// in those modes are left out.
        /// </summary>
        private Dictionary<string, string> GetEnabledPresentersTitles()
        {
            // Example: for a rich client task the Events and Shortcuts entries are dropped, which
            // leaves ten tooltip/ID pairs. Tooltips must be distinct, because ToDictionary throws
            // ArgumentException on a duplicate key.
            return toolbarButtonInfo
                .Where(item => ! ((task.IsTaskWebClient || task.IsTaskRichClient) && commandsInfo[item.CommandID].disableInRCBase))
                .ToDictionary(k => k.Tooltip, k => commandsInfo[k.CommandID].presenterID);
        }
        
        /// <summary>
        /// Moves the key focus back into the expressions pane.
        /// </summary>
        private void MoveToExpressionsPane()
        {
            selectionListsPresenter.ResetSearchTextBox();
            selectionListsPresenter.ActivatePresenter(commandsInfo[StudioCommand.Variables].presenterID);
            // A synchronous Invoke at Loaded priority first runs queued work of higher priority,
            // such as layout of the newly activated list. Only then does focus move to the
            // expression pane.
            Dispatcher.Invoke(DispatcherPriority.Loaded, new Action(() => { }));
            MoveToPresenterOf(expressionSelectionControl);
        }

        /// <summary>
        /// Moves the key focus forward into the selection lists pane.
        /// </summary>
        private void MoveToSelectionLists()
        {
            MoveToPresenter(selectionListsPresenter);
        }

        /// <summary>
        /// Moves the focus back to the expression list when a Cancel command is encountered.
        /// </summary>
        private void SelectionLists_ExecutedCommand(object sender, ExecutedRoutedEventArgs eventArgs)
        {
            // After focus goes to this scope's active element, the lists are reset. Marking the
            // command handled stops the Cancel from continuing its route.
            if (eventArgs.Command == CommonCommands.CancelCommand)
            {
                EnhancedFocusScope.SetFocusOnActiveElementInScope(this);
                MoveToExpressionsPane();
                eventArgs.Handled = true;
            }
        }

        private void selectionListsPresenter_ObjectSelected(string text)
        {
            // The text is inserted before focus returns to the expressions pane. Each of the two
            // key presses below is then sent synchronously at Input priority.
            expressionSelectionControl.InsertInExpression(text);
            MoveToExpressionsPane();
            // A Left press followed by a Right press goes to the main window handle, so the net
            // caret movement is zero.
            Dispatcher.CurrentDispatcher.Invoke(() => com.torrimex.controls.utils.Utils.SendKey(MainWindowHelper.CurrentWindowHwnd, (int)VirtualKeyShort.KEY_LEFT, true), DispatcherPriority.Input);
            Dispatcher.CurrentDispatcher.Invoke(() => com.torrimex.controls.utils.Utils.SendKey(MainWindowHelper.CurrentWindowHwnd, (int)VirtualKeyShort.KEY_RIGHT, true), DispatcherPriority.Input);
        }

        private void ZoomCommand_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
           
            // A null parameter gives a nullable with no value, which selects the else branch. A
            // parameter from a toolbar command carries its StudioCommand.
            StudioCommand? commandID = (StudioCommand?) args.Parameter;

            // Zoom command where the source panel is opened
			if (commandID.HasValue && commandID.HasValue == true)
            {
                // Example: Events on a web client task gives false because Events is marked
                // disabled for those tasks. Variables gives true whenever the control can zoom.
                // The ID must be a key of commandsInfo, otherwise the lookup throws.
                args.CanExecute = expressionSelectionControl.CanZoom
                    && (!commandsInfo[commandID.Value].disableInRCBase ||
                        (!task.IsTaskRichClient && !task.IsTaskWebClient));
            }
            else
            {
                // Without a target list, zoom is allowed only while the expression control itself
                // is the current pane.
                args.CanExecute = CurrentPresenter == expressionSelectionControl && expressionSelectionControl.CanZoom;
            }
        
            // The event is always marked handled, so outer bindings for the zoom command never
            // override this answer.
            args.Handled = true;
        }

        private void ZoomCommand_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // A zoom without a parameter opens the variables list. The call then goes through
            // HandleCommand's list branch, which moves focus to the lists.
            StudioCommand commandId = StudioCommand.Variables;
            if (args.Parameter != null)
            {
                commandId = (StudioCommand)args.Parameter;
            }
			
            HandleCommand(new CommandType(commandId, null));
        }
        #endregion // Private Methods



        public override List<SplitPresenter> GetAllSplitPresenterChildrens()
        {
            // The base list holds the direct split children. SplitPresenter instances hosted as
            // tabs of the right pane are added after them.
            var list = base.GetAllSplitPresenterChildrens();

            // Presenters with tab control on the selection lists pane (right)
            var tabbedPresenter = this.selectionListsPresenter.DataContext as PickListsTabbedPresenter;
            if (tabbedPresenter != null)
            {
                foreach (var presenterInfo in tabbedPresenter.GetPresenters())
                {
                    var presenter = presenterInfo.Presenter as SplitPresenter;
                    if (presenter != null)
                    {
                        list.Add(presenter);
                    }
                }
            }

            return list;
        }

        #region WinProc (HideWindow)
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            switch (e.Key)
            {
                // Handling 'Escape' 
                case Key.Escape:
                    // Escape closes the editor only when the task has no expressions at all.
                    // Otherwise it passes on unhandled.
                    if (expressionSelectionControl.ViewModel.ItemsView.DataElementCollection.Items.Count == 0)
                    {
                        CommonCommands.CloseCommand.Execute(null, this);
                        e.Handled = true;
                    }
                    break;
            }
            // The base handler runs even after Escape was handled here.
            base.OnPreviewKeyDown(e);
        }
        #endregion // WinProc (HideWindow)

        /// <summary>
        /// Use to disable WinProc handling
        /// </summary>
        public bool BlockKeyDownHandling
        {
            // True while the expression control is in wide mode, which reports that key-down
            // handling should be blocked.
            get { return expressionSelectionControl.IsInWideMode; }
        }

        private class CollectionHasItemsConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // The lifted comparison returns false for null or non-int values. Example: 0 gives
                // false, 5 gives true.
                return value as int? > 0;
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // Used only in a one-way binding from Count to IsEnabled, so a conversion back is
                // never needed.
                throw new NotSupportedException();
            }
        }
    }
}
