/*
 * Presents a list of expressions that the user can pick and edit, with two editing modes and a
 * rich-text view below them. The top pane is a tab host with hidden headers: one tab holds a
 * one-line-per-row pick list, the other a full "wide mode" code editor. The bottom pane shows the
 * current expression as rich text, bound to the view model. The view model's IsInWideMode property
 * drives the switch between modes. Its change notifications queue SwitchToWideMode or
 * SwitchToLineMode at Render priority, and a line editor can ask for wide mode itself when its
 * text overflows, contains a line break or scrolls. The itemIsModified and
 * resetModificationIndication flags are kept by text-change events, pick-list commands and commit
 * commands, and they decide whether a commit reports success.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using log4net;
using TorriMex.Common;
using TorriMex.Common.Controls;
using TorriMex.Common.Utils;
using TorriMex.Common.ViewModel;
using TorriMex.Common.VisualStudio.CommandHandling;
using TorriMex.Common.VisualStudio.Controls;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog.Filters;
using TorriMex.Studio.Forms.SplitPanel;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Expressions;
using TorriMex.Studio.Utils;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.TextManager.Interop;
using Studio.VSIntegration.CommandHandling;
using Clipboard = System.Windows.Clipboard;
using MenuItem = System.Windows.Controls.MenuItem;

namespace Studio.VSIntegration.Expressions
{
    public class ExpressionSelectionControl : SplitPresenter, INotifyItemPicked
    {
        #region State

        /// <summary>
        /// Read-only for callers. It is written only through CanZoomPropertyKey in SetCanZoom, and
        /// it is true while the list has items or wide mode is open.
        /// </summary>
        public static readonly DependencyProperty CanZoomProperty;
        private static readonly DependencyPropertyKey CanZoomPropertyKey;
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Captured by CustomizeExpressionColumn when the pick list builds its expression column,
        /// and disposed when the control unloads.
        /// </summary>
        private ExpressionColumn                        column;
        private RTFPresenter                            expandedViewPresenter;
        /// <summary>
        /// Cached in RegisterEventHandlers from the pick list's DataContext, which is
        /// ViewModel.ItemsView. OpenWideMode uses it to reach the ExpressionsManager.
        /// </summary>
        private IMultipleElementManagerViewModel        expressionsView;
        private PickListPresenter                       exprListPresenter;        
        /// <summary>
        /// Starts at 0. When the initial display index is above 0, it is set after load to the Isn
        /// of the item that is then current.
        /// </summary>
        private int                                     initialItemIsn;
        /// <summary>
        /// Set by any CodeTextChanged event in the control. It is cleared when the grid begins or
        /// cancels an edit, or at the next pick check after resetModificationIndication was raised.
        /// A commit with errors still succeeds while this is false.
        /// </summary>
        private bool                                    itemIsModified;
        private LineModeCodeEditorKeyboardFilter        lineModeKeyboardFilter;
        private TabbedPresenter                         modesPresenter;
        /// <summary>
        /// Asks for itemIsModified to be cleared later, at the next CanPickCurrentItem call, rather
        /// than right away. This keeps the flag valid for the commit or pick that is still being
        /// handled.
        /// </summary>
        private bool                                    resetModificationIndication;
        private CodeEditorPresenter                     wideModePresenter;
        /// <summary>
        /// At most one subscriber exists at a time. AttachToLineEditor disposes the previous one
        /// before it advises a newly created line editor.
        /// </summary>
        private TraceCaretPosition                      textViewEventsSubscriber;
        private bool                                    allowEditExpressions;

        #endregion State

        /// <summary>
        /// Registers CanZoom as a read-only dependency property with a default of false. Only code
        /// that holds the key can set it. The public CanZoomProperty field lets bindings and
        /// GetValue read it.
        /// </summary>
        static ExpressionSelectionControl()
        {
            CanZoomPropertyKey =
                DependencyProperty.RegisterReadOnly(nameof(CanZoom),
                    typeof(bool),
                    typeof(ExpressionSelectionControl),
                    new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));
            CanZoomProperty = CanZoomPropertyKey.DependencyProperty;
        }

        #region Constructor

        /// <summary>
        /// DataContext must be set before any use of ViewModel, because that property only casts
        /// DataContext. The panes are then added in display order: the mode tabs on top and the
        /// rich-text view below.
        /// </summary>
        public ExpressionSelectionControl(MultipleElementManagerViewModel itemsView,
            int initiallySelectedDisplayIndex,
            Task task)
        {
            allowEditExpressions = true;

            // The filter is set on the items view before the view is wrapped in the
            // ExpressionEditorView, so the list shows only items that the filter accepts.
            itemsView.SetFilter(new ExpressionFilterFactory().CreateFilter());
            DataContext = new ExpressionEditorView(itemsView, task);

            Padding = new Thickness(0, 0, 0, 2);
            modesPresenter = new TabbedPresenter();
            modesPresenter.ShowTabHeaders = false;
            modesPresenter.Focusable = true;
            modesPresenter.ApplyDefaultMargin();

            // The tab host is the upper split pane with a minimum height of 80. Its two tabs are
            // added below.
            AddPresenter("ExpressionList", modesPresenter, p => p.MinHeight = 80);

            // The builder passes each expression column it creates to CustomizeExpressionColumn.
            // That method hooks AttachToLineEditor, so every line editor the column creates gets
            // the caret tracer and the keyboard filters.
            var builder = new ExpressionColumnBuilder(CustomizeExpressionColumn);
            exprListPresenter = new PickListPresenter(builder, true, initiallySelectedDisplayIndex, HelpWindowId.ExpressionPickList);
            exprListPresenter.SetEditMode(DataGridEditMode.Tabular);
            exprListPresenter.DataContext = ViewModel.ItemsView;
            exprListPresenter.DisplayToolBar = false;
            exprListPresenter.Name = @"Boundary";
            exprListPresenter.DisplayErrorIcon = true;
            exprListPresenter.CanPickItemCallback = CanPickCurrentItem;

            // The list does not commit an open edit when it is deactivated. Commits go through
            // CommitEditCommand and the handlers bound to it below.
            exprListPresenter.ShouldCommitOnDeactivation = false;
            exprListPresenter.Margin = new Thickness(0);
            // Mouse wheel input is taken over by the list unless an IntelliSense session is open.
            // See exprListPresenter_PreviewMouseWheel.
            exprListPresenter.PreviewMouseWheel += exprListPresenter_PreviewMouseWheel;

            //adding ability to copy expression to clipboard when it is in readonly mode
            if (IsInReadOnlyMode)
            {
                //Add Copy to context menu
                exprListPresenter.ContextMenu = new ContextMenu();

                // The Copy menu and its command binding are built only if the control is read-only
                // at construction time. Later changes to read-only mode don't add or remove them.
                MenuItem copy = new MenuItem { Command = ApplicationCommands.Copy };

                System.Windows.Controls.Image img = new System.Windows.Controls.Image();
                img.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/Torrimex.Studio;component/Resources/Copy.png"));
                copy.Icon = img;

                exprListPresenter.ContextMenu.Items.Add(copy);

                // Copy works on the current item's plain text, not on the selected rows or on the
                // editor's selection.
                exprListPresenter.CommandBindings.Add(new CommandBinding(ApplicationCommands.Copy, Copy_Executed, Copy_CanExecute));
            }
            modesPresenter.AddPresenter("List", exprListPresenter);

            // One filter instance is shared by every line editor that AttachToLineEditor wires up,
            // and Dispose disposes it once.
            lineModeKeyboardFilter = new LineModeCodeEditorKeyboardFilter(false, exprListPresenter);

            // The cast requires the items view's manager to be an ExpressionsManager. Any other
            // manager type throws here.
            wideModePresenter = new CodeEditorPresenter((ExpressionsManager)itemsView.MultipleElementManager, ViewModel);
            wideModePresenter.CodeEditorPreviewKeyDown += WideModeEditor_PreviewKeyDown;
            // The word-wrap setting is restored from persisted state.
            // ExpressionSelectionControl_Loaded restores it again, and Unloaded and Dispose write
            // it back.
            wideModePresenter.Editor.WordWrapStyle = ExpressionEditorTextWrapState.IsStateSet() ? WordWrapStyles.WordWrap : WordWrapStyles.None;

            // The tab names "List" and "Wide mode" are the keys that SwitchToLineMode and
            // SwitchToWideMode pass to MoveToPresenter. Renaming a tab here requires changing
            // those calls too.
            modesPresenter.AddPresenter("Wide mode", wideModePresenter);

            expandedViewPresenter = new RTFPresenter();
            expandedViewPresenter.Focusable = true;

            expandedViewPresenter.ApplyDefaultMargin();

            // The binding has no Source, so it resolves against the inherited DataContext, which
            // is the ExpressionEditorView.
            var textBinding = new Binding("ExpressionRichText");
            BindingOperations.SetBinding(expandedViewPresenter, RTFPresenter.TextProperty, textBinding);

            // The pane title follows the view model's CurrentItemIndex, converted to text by
            // ExpandedViewTitleConverter.
            var titleBinding = new Binding("CurrentItemIndex") { Source = ViewModel, Converter = new ExpandedViewTitleConverter() };
            BindingOperations.SetBinding(expandedViewPresenter, RTFPresenter.TitleProperty, titleBinding);

            // The rich-text pane sits below the tabs with a minimum height of 60 and a proportion
            // weight of 1.
            AddPresenter("Rtf", expandedViewPresenter, p => p.MinHeight = 60, paneProportionWeight: 1);

            // The preview handler watches grid commands before they run. BeginEdit and CancelEdit
            // clear itemIsModified, and PickItem raises resetModificationIndication.
            CommandManager.AddPreviewExecutedHandler(exprListPresenter, PickList_PreviewCommandExecuted);
            // The list may have no CommitEdit binding. When it has one,
            // ExpressionsList_CommandExecuted runs after it and fills in the commit result.
            CommandBinding commitCommandbinding = UIUtils.GetCommandBinding(exprListPresenter, CommonCommands.CommitEditCommand);
            if (commitCommandbinding != null)
            {
                commitCommandbinding.Executed += ExpressionsList_CommandExecuted;
            }

			// Adds the handler that marks modification for handled events too, and caches
			// expressionsView. It runs after the list's DataContext was set above.
			RegisterEventHandlers();
            
            initialItemIsn = 0;

            // For a start index of 0, initialItemIsn keeps its 0 value and nothing is queued.
            if (initiallySelectedDisplayIndex > 0)
            {
                exprListPresenter.ExecuteOnceOnLoaded(e =>
                {
                    if (ViewModel.ItemsView.CurrentDataItem != null)
                    {
                        initialItemIsn = ((TorriMex.Studio.Program.Expressions.Expression)ViewModel.ItemsView.CurrentDataItem).Isn;
                    }
                });
            }

            Unloaded += ExpressionSelectionControl_Unloaded;
            Loaded += ExpressionSelectionControl_Loaded;

            ((INotifyPropertyChanged)ViewModel.ItemsView).PropertyChanged += exprView_PropertyChanged;
            ViewModel.PropertyChanged += exprView_PropertyChanged;
            // Registered without handledEventsToo, so this handler sees only CodeTextChanged
            // events that nothing below has marked handled. RegisterEventHandlers adds the other
            // handler for all events.
            AddHandler(CodeEditor.CodeTextChangedEvent, new RoutedEventHandler(LineCodeEditor_CodeTextChanged));

            // In wide mode, CommitEdit is decided here. In line mode, CommitEdit_CanExecute sets
            // ContinueRouting so the command goes on to other bindings.
            CommandBindings.Add(new CommandBinding(CommonCommands.HelpCommand, ExecuteHelp, CanExecuteHelp));
            CommandBindings.Add(new CommandBinding(CommonCommands.CommitEditCommand, CommitEdit_Executed, CommitEdit_CanExecute));
            CommandBindings.Add(new CommandBinding(CommonCommands.ValidateCommand, Validate_Executed, Validate_CanExecute));
            CommandBindings.Add(new CommandBinding(CommonCommands.WrapTextCommand, ExecuteWrapText, CanWrapText));

            PresenterName = "Expressions";
        }

        #endregion Constructor

        #region Events

        /// <summary>
        /// A handler is attached to both presenters, so a pick in either mode reaches the
        /// subscriber. Add and remove must stay symmetric, or a presenter keeps a stale handler.
        /// </summary>
        public event EventHandler<ItemPickedEventArgs> ItemPicked
        {
            add
            {
                exprListPresenter.ItemPicked += value;
                wideModePresenter.ItemPicked += value;
            }
            remove
            {
                exprListPresenter.ItemPicked -= value;
                wideModePresenter.ItemPicked -= value;
            }
        }

        #endregion Events

        /// <summary>
        /// The setter also switches the pick list's read-only state. The getter gates the
        /// WorkWithExpression toggle in HandleCommand.
        /// </summary>
        public bool AllowEditExpressions
        {
            get
            {
                return allowEditExpressions;
            }
            set
            {
                allowEditExpressions = value;
                exprListPresenter.SetIsReadOnly(!value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the view model's IsInWideMode property is true.
        /// </summary>
        internal bool IsInWideMode => ViewModel.IsInWideMode;

        #region Properties

        /// <summary>
        /// Read through the dependency property so bindings see changes made by SetCanZoom.
        /// </summary>
        public bool CanZoom => (bool)GetValue(CanZoomProperty);

        /// <summary>
        /// Gets a list of the currently selected items.
        /// </summary>
        public override IList SelectedItems => exprListPresenter.SelectedItems;
        
        internal object ExprListPresenter => exprListPresenter;

        /// <summary>
        /// Yields null if DataContext is replaced by anything other than an ExpressionEditorView.
        /// The members of this control assume it is not.
        /// </summary>
        internal ExpressionEditorView ViewModel => DataContext as ExpressionEditorView;

        #endregion Properties

        #region Public and Internal Methods

        /// <summary>
        /// Called by the base class when it's time to check if a given command can be executed in this window.
        /// </summary>
        public override bool CanExec(CommandType command, IUIContext context)
        {
            // Opening or closing wide mode needs a current table element. Expression validation is
            // always enabled here, and HandleCommand rechecks the element before acting.
            if (command.ID == StudioCommand.WorkWithExpression)
            {
                return ((ExpressionEditorView) DataContext).ItemsView.CurrentTableElement != null;
            }

            if (command.ID == StudioCommand.ValidateExpression)
            {
                return true;
            }

            return base.CanExec(command, context);
        }

        /// <summary>
        /// Reads from the first CodeEditor found under this control, whichever mode is shown. It
        /// returns an empty string when no editor is found.
        /// </summary>
        public string GetCurrentExpressionText()
        {
            CodeEditor editor = GetCurrentCodeEditor();

            if (editor == null)
            {
                return String.Empty;
            }

            return editor.Text;
        }

        /// <summary>
        /// Called by the base class when it's time to handle a new incoming command.
        /// </summary>
        public override void HandleCommand(CommandType command)
        {
            // WorkWithExpression toggles between the two modes, but only while editing is allowed.
            // When editing is not allowed, the command is accepted and ignored.
            switch (command.ID)
            {
                case StudioCommand.WorkWithExpression:
                    if (AllowEditExpressions)
                    {
                        if (ViewModel.IsInWideMode)
                        {
                            ViewModel.CloseWideMode(true);
                        }
                        else
                        {
                            ViewModel.OpenWideMode(false);
                        }
                    }
                    break;
                case StudioCommand.Help:
                    OnHelp();
                    break;

                case StudioCommand.ValidateExpression:
                    ExpressionEditorView viewModel = (ExpressionEditorView) DataContext;

                    if (viewModel.ItemsView.CurrentTableElement != null)
                    {
                        // Records whether a row edit was open before the commit below ends it, so
                        // that editing can be resumed after validation.
                        bool resume = ((IEditableCollectionView) ViewModel.ItemsView).IsEditingItem;

                        if (viewModel.IsInWideMode)
                        {
                            ViewModel.AcceptWideModeChanges();
                        }
                        else
                        {
                            CommitCurrentEdit();
                        }

                        // The changes are committed first, so the native call receives the
                        // collection handle and the Isn of the element in its updated state.
                        StudioDllWrapper.Instance.FindMagicObject(viewModel.ItemsView.DataElementCollection.Handle, viewModel.ItemsView.CurrentTableElement.Isn);

                        if (resume)
                        {
                            // Invoke blocks until the dispatcher runs the delegate at Loaded
                            // priority. Editing is resumed only if ResumeEditCommand can run at
                            // that point.
                            exprListPresenter.Dispatcher.Invoke(DispatcherPriority.Loaded, (Action)(() =>
                            {
                                if (CommonCommands.ResumeEditCommand.CanExecute(null, null))
                                {
                                    CommonCommands.ResumeEditCommand.Execute(null, null);
                                }
                            }));
                        }
                    }

                    break;
                case StudioCommand.OperatorsList:
                    // OperatorsList is handled by the base class as an Intellisense command, with
                    // the original parameters passed on.
                    base.HandleCommand(new CommandType(StudioCommand.Intellisense, command.Parameters));
                    break;
                default:
                    base.HandleCommand(command);
                    break;
            }
        }

        /// <summary>
        /// Does nothing in read-only mode. Otherwise it makes sure a row edit is open on the
        /// current element, then replaces the selection in the found editor with str. Insertions
        /// that would exceed MaxLength are dropped silently.
        /// </summary>
        public void InsertInExpression(string str)
        {
            if (IsInReadOnlyMode)
            {
                return;
            }

            if (!exprListPresenter.IsEditing)
            {
                exprListPresenter.MoveCurrentToItem(exprListPresenter.MultipleElementManagerViewModel.CurrentTableElement);
                exprListPresenter.BeginEdit();
            }

            CodeEditor editor = GetCurrentCodeEditor();

            if (editor == null)
            {
                return;
            }

            // Invoke blocks until the delegate has run at Loaded priority, after the BeginEdit
            // above has been processed.
            editor.Dispatcher.Invoke(DispatcherPriority.Loaded, (Action)delegate
            {
                int selLength = editor.GetSelection().Length;

                // Checks the length the text would have after the insert. For example, 10
                // characters with 3 selected and a 5-character insert give 10 - 3 + 5 = 12, which
                // must not exceed MaxLength.
                if (GetCurrentExpressionText().Length - selLength + str.Length <= editor.MaxLength)
                {
                    editor.ReplaceSelectedText(str);
                    editor.EnsureCaretVisibility();
                }
            });
        }

        /// <summary>
        /// Selects a given range in the current expression editor's text.
        /// </summary>
        /// <param name="pos">Position of the first character to select.</param>
        /// <param name="length">Length of the text to select.</param>
        public void MarkTextInCurrentExpression(int pos, int length)
        {
            // When no editor is found, the call does nothing and no error is raised.
            CodeEditor editor = GetCurrentCodeEditor();

            if (editor == null)
            {
                return;
            }

            editor.SetSelection(pos, length);
        }

        /// <summary>
        /// For a switch caused by a text change, the manager's SwitchingToWideMode flag is raised
        /// before the view model changes mode. The wide editor is returned, but the visual switch
        /// happens later through exprView_PropertyChanged.
        /// </summary>
        public CodeEditor OpenWideMode(bool fromTextChange)
        {
            if (fromTextChange)
            {
                ((ExpressionsManager)expressionsView.MultipleElementManager).SwitchingToWideMode = true;
            }

            ViewModel.OpenWideMode(fromTextChange);

            return wideModePresenter.Editor;
        }

        public override void UnregisterEventHandlers()
        {
            base.UnregisterEventHandlers();
            // Removes the CodeTextChanged handler, the pick-list command hooks, the
            // property-change subscriptions and the key and wheel handlers that the constructor
            // and RegisterEventHandlers added.
            RemoveHandler(CodeEditor.CodeTextChangedEvent, new RoutedEventHandler(CodeEditor_CodeTextChanged));

            CommandManager.RemovePreviewExecutedHandler(exprListPresenter, PickList_PreviewCommandExecuted);
            CommandBinding commandbinding = UIUtils.GetCommandBinding(exprListPresenter, CommonCommands.CommitEditCommand);
            if (commandbinding != null)
            {
                commandbinding.Executed -= ExpressionsList_CommandExecuted;
            }

            ((INotifyPropertyChanged)ViewModel.ItemsView).PropertyChanged -= exprView_PropertyChanged;
            ViewModel.PropertyChanged -= exprView_PropertyChanged;
            exprListPresenter.PreviewMouseWheel -= exprListPresenter_PreviewMouseWheel;
            wideModePresenter.CodeEditorPreviewKeyDown -= WideModeEditor_PreviewKeyDown;
        }

        /// <summary>
        /// Disposes the expressionSelectionControl.
        /// The idea is to call it before the object is destroyed
        /// </summary>
        public override void Dispose()
        {
            // A caret tracer exists only after a line editor was attached, hence the null check.
            // The wrap state is saved before handlers are removed.
            if (textViewEventsSubscriber != null)
            {
                textViewEventsSubscriber.Dispose();
            }
            lineModeKeyboardFilter.Dispose();
            ExpressionEditorTextWrapState.Write(wideModePresenter.Editor.WordWrapStyle == WordWrapStyles.WordWrap);
            UnregisterEventHandlers();
        }

        /// <summary>
        /// Tab is swallowed anywhere in the control. Escape in the rich-text pane returns to the
        /// previous pane, then resumes the row edit at Render priority. Other keys pass on to the
        /// base class.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Tab:
                    e.Handled = true;
                    break;

                case Key.Escape:
                    if (CurrentPresenter == expandedViewPresenter)
                    {
                        MoveToPreviousPane();
                        Dispatcher.Invoke(DispatcherPriority.Render,
                            (Action)(() => { CommonCommands.ResumeEditCommand.Execute(null, null); }));
                        e.Handled = true;
                    }

                    break;
            }

            base.OnPreviewKeyDown(e);
        }

        #endregion Public and Internal Methods

        #region Private Methods

        #region Text View event handlers

        /// <summary>
        /// Called through the column's CreateElementCallback for each line editor that is created.
        /// Only the newest editor's text view events are watched. The lambda reads itemIsModified
        /// when scrolling fires, not when the editor is attached.
        /// </summary>
        private void AttachToLineEditor(CodeEditor editor)
        {
            if (textViewEventsSubscriber != null)
            {
                textViewEventsSubscriber.Dispose();
            }
            textViewEventsSubscriber = new TraceCaretPosition(() => OpenWideMode(itemIsModified));
            textViewEventsSubscriber.AdviseTextViewEvents(editor);

            editor.CommandFilters.Add(lineModeKeyboardFilter);
            editor.CommandFilters.Add(new LineEditorClipboardCommandsFilter());
        }

        /// <summary>
        /// Passes the text to the native help call as UTF-16 in COM task memory. A null text passes
        /// IntPtr.Zero, and a missing current element passes Isn 0.
        /// </summary>
        private void CallOpenHelpWindow(string str, int position)
        {
            IntPtr nativeStr = IntPtr.Zero;

            if (str != null)
            {
                nativeStr = Marshal.StringToCoTaskMemUni(str);
            }

            ExpressionEditorView viewModel = (ExpressionEditorView) DataContext;

            StudioDllWrapper.Instance.OpenHelpWindow(viewModel.ItemsView.DataElementCollection.Handle,
                viewModel.ItemsView.CurrentTableElement == null ? 0 : viewModel.ItemsView.CurrentTableElement.Isn,
                position,
                false,
                nativeStr);

            // The buffer is freed once the native call returns, so the pointer is valid only for
            // the duration of that call.
            if (nativeStr != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(nativeStr);
            }
        }

        /// <summary>
        /// Help is always available. Marking the event handled stops the CanExecute query from
        /// routing further.
        /// </summary>
        private void CanExecuteHelp(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = true;
            args.Handled = true;
        }

        /// <summary>
        /// A null item can never be picked. For any other item, a pending reset clears
        /// itemIsModified here, so the reset from a finished commit or pick takes effect before the
        /// next pick.
        /// </summary>
        private bool CanPickCurrentItem(object item)
        {
            if (item == null)
            {
                return false;
            }

            if (resetModificationIndication)
            {
                itemIsModified = false;
                resetModificationIndication = false;
            }

            return true;
        }

        private void CodeEditor_CodeTextChanged(object sender, RoutedEventArgs args)
        {
            itemIsModified = true;
        }

        /// <summary>
        /// In line mode, the control leaves CanExecute unset and lets routing continue, so another
        /// binding (such as the pick list's) decides.
        /// </summary>
        private void CommitEdit_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            if (ViewModel.IsInWideMode)
            {
                args.CanExecute = true;
            }
            else
            {
                args.ContinueRouting = true;
            }
        }

        private void CommitEdit_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            CommitEditCommandParameters parameters = args.Parameter as CommitEditCommandParameters;
            
            if (ViewModel.IsInWideMode)
            {
                // Asking to commit while focus is outside the modes presenter, and without a
                // forced request, reports failure and pulls focus back instead of committing. The
                // result is reported only when the parameter is CommitEditCommandParameters.
                if (!modesPresenter.IsKeyboardFocusWithin && parameters != null && !parameters.Forced)
                {
                    parameters.IsSuccessful = false;
                    modesPresenter.Focus();
                }
                else
                {
                    // With nothing modified, the commit is skipped and reported as successful.
                    if (ViewModel.IsBeingModified)
                    {
                        wideModePresenter.CommitEdit();
                        if (parameters != null)
                        {
                            // The result reflects the expression's error state after
                            // wideModePresenter has committed, so an expression with errors
                            // reports failure.
                            parameters.IsSuccessful = !ViewModel.CurrentExpressionView.ExpressionHasErrors;
                        }
                    }
                    else
                    {
                        if (parameters != null)
                        {
                            parameters.IsSuccessful = true;
                        }
                    }
                }
                
                // Marked handled only in wide mode. In line mode, the command keeps routing to the
                // list's own handling.
                args.Handled = true;
            }
        }

        /// <summary>
        /// Validation commits in whichever mode is active. In wide mode, a set
        /// IgnorePropertyChanges flag on the editor is reset after the commit.
        /// </summary>
        private void Validate_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            if (ViewModel.IsInWideMode)
            {
                wideModePresenter.CommitEdit();

                if (wideModePresenter.Editor.IgnorePropertyChanges.IsSet)
                {
                    wideModePresenter.Editor.IgnorePropertyChanges.Reset();
                }
            }
            else
            {
                exprListPresenter.CommitEdit();
            }
        }

        /// <summary>
        /// Enabled only when editing is allowed and exactly one row is selected. Zero or several
        /// selected rows disable validation.
        /// </summary>
        private void Validate_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = !IsInReadOnlyMode &&
                exprListPresenter.SelectedItemsForMultiSelection.Count == 1;
        }

        /// <summary>
        /// Wrapping applies only to the wide-mode editor, so the command is enabled only in that
        /// mode.
        /// </summary>
        private void CanWrapText(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = ViewModel.IsInWideMode;
            args.Handled = true;
        }

        /// <summary>
        /// The parameter must be a boolean. A null or non-boolean parameter makes the cast throw.
        /// </summary>
        private void ExecuteWrapText(object sender, ExecutedRoutedEventArgs args)
        {
            wideModePresenter.Editor.WordWrapStyle = (bool)args.Parameter ? WordWrapStyles.WordWrap : WordWrapStyles.None;
        }

        /// <summary>
        /// Called back by ExpressionColumnBuilder. The column is kept for disposal on unload, and
        /// each editor it creates is wired up by AttachToLineEditor.
        /// </summary>
        private void CustomizeExpressionColumn(ExpressionColumn column)
        {
            this.column = column;
            column.CreateElementCallback = AttachToLineEditor;
        }

        /// <summary>
        /// Only a string parameter opens help, at the position of the text's last character. An
        /// empty string gives position -1. Any other parameter does nothing.
        /// </summary>
        private void ExecuteHelp(object sender, ExecutedRoutedEventArgs args)
        {
            string currentText = args.Parameter as string;

            if (currentText != null)
            {
                CallOpenHelpWindow(currentText, currentText.Length - 1);
            }
        }

        /// <summary>
        /// The view model is initialized on every load, and the persisted wrap state is applied
        /// again to the wide editor.
        /// </summary>
        private void ExpressionSelectionControl_Loaded(object sender, RoutedEventArgs e)
        {
            log.Debug($"{nameof(ExpressionSelectionControl_Loaded)}()");
            ViewModel.Init();

            wideModePresenter.Editor.WordWrapStyle = ExpressionEditorTextWrapState.IsStateSet() ? WordWrapStyles.WordWrap : WordWrapStyles.None;
        }

        /// <summary>
        /// Saves the wrap state, then disposes the wide presenter, the view model and the column.
        /// The handler detaches itself, so this teardown runs for the first unload only.
        /// </summary>
        private void ExpressionSelectionControl_Unloaded(object sender, RoutedEventArgs e)
        {
            log.Debug($"{nameof(ExpressionSelectionControl_Unloaded)}()");
            ExpressionEditorTextWrapState.Write(wideModePresenter.Editor.WordWrapStyle == WordWrapStyles.WordWrap);
            wideModePresenter.Dispose();
            ViewModel.Dispose();

            column?.Dispose();

            Unloaded -= ExpressionSelectionControl_Unloaded;
        }

        /// <summary>
        /// Runs after the list's own CommitEdit handler. A commit succeeds unless the item was
        /// modified and has errors: modified with errors reports false, unmodified with errors
        /// reports true. It then queues a reset of the modified flag.
        /// </summary>
        private void ExpressionsList_CommandExecuted(object sender, ExecutedRoutedEventArgs args)
        {
            if (args.Command.Equals(CommonCommands.CommitEditCommand))
            {
                CommitEditCommandParameters parameters = args.Parameter as CommitEditCommandParameters;
                if (parameters != null)
                {
                    parameters.IsSuccessful = !itemIsModified || !ViewModel.CurrentExpressionView.ExpressionHasErrors;
                    resetModificationIndication = true;
                }
            }
        }

        /// <summary>
        /// While IntelliSense is closed, wheel input is passed to the list's own scrolling and
        /// marked handled. While it is open, the event goes on to the IntelliSense popup.
        /// </summary>
        private void exprListPresenter_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!IntellisenseSessionTracker.IntellisenseSessionIsOpen)
            {
                exprListPresenter.MouseWheeled(e);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Every property change recomputes CanZoom. Only IsInWideMode triggers a mode switch,
        /// which is queued at Render priority, skipped if the control is no longer loaded, and
        /// based on the mode current when it runs.
        /// </summary>
        private void exprView_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SetCanZoom(ViewModel.ItemsView.Count > 0 || ViewModel.IsInWideMode);
            if (e.PropertyName == nameof(ExpressionEditorView.IsInWideMode))
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Render, (Action) (() =>
                {
                    if (!IsLoaded)
                    {
                        {
                            return;
                        }
                    }

                    if (ViewModel.IsInWideMode)
                    {
                        SwitchToWideMode();
                    }
                    else
                    {
                        SwitchToLineMode();
                    }
                }));
            }
        }

        /// <summary>
        /// Takes the first CodeEditor that FindChildren yields anywhere under this control. Callers
        /// treat a null result as no editor. Unlike GetCurrentItemEditor, the search is not limited
        /// to the pick list.
        /// </summary>
        private CodeEditor GetCurrentCodeEditor()
        {
            IEnumerator editors = this.FindChildren<CodeEditor>().GetEnumerator();
            editors.MoveNext();

            return editors.Current as CodeEditor;
        }

        private void OnHelp()
        {
            // In wide mode, the wide editor supplies the caret and text. Otherwise the first
            // editor in the list does. With no editor, help opens at position 0 with no text.
            CodeEditor editor = ViewModel.IsInWideMode ? wideModePresenter.Editor : GetCurrentItemEditor();
            int currentPosition = 0;
            string currentText = null;

            if (editor != null)
            {
                currentPosition = editor.GetCaretStartPosition();
                currentText = editor.Text;
            }

            CallOpenHelpWindow(currentText, currentPosition);
        }

        private void PickList_PreviewCommandExecuted(object sender, ExecutedRoutedEventArgs args)
        {
            // Beginning or cancelling a row edit starts a fresh unmodified state. A pick only
            // raises the deferred reset, so CanPickCurrentItem can clear the flag at the proper
            // moment.
            if (args.Command.Equals(DataGrid.BeginEditCommand) || args.Command.Equals(DataGrid.CancelEditCommand))
            {
                itemIsModified = false;
            }
            else if (args.Command.Equals(CommonCommands.PickItemCommand))
            {
                resetModificationIndication = true;
            }
        }

        private void RegisterEventHandlers()
        {
            // handledEventsToo is true, so itemIsModified is set even when a child editor marks
            // the text change handled.
            AddHandler(CodeEditor.CodeTextChangedEvent, new RoutedEventHandler(CodeEditor_CodeTextChanged), true);

            // The cast yields null unless the list's DataContext implements
            // IMultipleElementManagerViewModel. OpenWideMode reads this field.
            expressionsView = exprListPresenter.DataContext as IMultipleElementManagerViewModel;
        }

        private void SetCanZoom(bool value)
        {
            SetValue(CanZoomPropertyKey, value);
        }

        private CodeEditor GetCurrentItemEditor()
        {
            // Returns the first CodeEditor inside the pick list, searched first to last, or null
            // when no row editor exists.
            return exprListPresenter.GetVisualChild<CodeEditor>(x => true, SearchOrder.FirstToLast);
        }

        /// <summary>
        /// Decides whether an edit in a line editor should open wide mode. Nothing happens in wide
        /// mode, for a non-editor source, or while the focused editor has a key held down. The
        /// decision is queued with BeginInvoke.
        /// </summary>
        private void LineCodeEditor_CodeTextChanged(object sender, RoutedEventArgs args)
        {
            if (ViewModel.IsInWideMode)
            {
                return;
            }

            CodeTextChangedEventArgs e = args as CodeTextChangedEventArgs;
            CodeEditor editor = e.OriginalSource as CodeEditor;

            if (editor == null || editor.IsKeyboardFocusWithin && KeyboardStateHelper.AnyKeyPressed())
            {
                return;
            }
            
            CodeEditor.TextLineInfo firstLine = editor.GetLineInfo(0);
            CodeTextChange change = e.Changes[0];
            double ExpectedLineWidth = firstLine.TextWidth;
            ExpectedLineWidth = firstLine.TextWidth / firstLine.Length * (firstLine.Length + (change.NewEndIndex - change.OldEndIndex));
            double visibleWidth = firstLine.VisibleArea.Width - 5;
            // Opens wide mode when the laid-out visible width minus 5 is below the estimate (for
            // example, 110 - 5 = 105 < 120), or when the text has a newline or the newline
            // surrogate. A visible width of 0 skips the width test.
            if (!(((firstLine.VisibleArea.Width != 0) && (visibleWidth < ExpectedLineWidth)))
                && !editor.Text.Contains("\n")
                && !editor.Text.Contains(Constants.NewLineSurrogate))
            {
                return;
            }

            Dispatcher.BeginInvoke((Action) (() =>
            {
                ViewModel.OpenWideMode(true);
            }));
        }

        /// <summary>
        /// Shows the list tab, then once the list has loaded selects the wide-mode item again so
        /// the row's editor reloads its text. Render priority ranks above Loaded, so the row move
        /// and resumed edit run before the caret is placed at 0,0, focused and scrolled.
        /// </summary>
        private void SwitchToLineMode()
        {
            modesPresenter.MoveToPresenter("List");

            exprListPresenter.ExecuteOnceOnLoaded(e =>
            {
            
                // here we force the reload of the current cell's editor content, in case the user made changes using wide mode
                ViewModel.ItemsView.MoveCurrentTo(ViewModel.WideModeItem);

                e.Dispatcher.BeginInvoke(DispatcherPriority.Render, (Action) (() =>
                {
                    exprListPresenter.MoveToRow(((ExpressionItemView)ViewModel.WideModeItem).Data);
                
                    if (CommonCommands.ResumeEditCommand.CanExecute(null, null))
                    {
                        CommonCommands.ResumeEditCommand.Execute(null, null);
                    }
                }));

                e.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, (Action) (() =>
                {
                    CodeEditor itemEditor = GetCurrentItemEditor();

                    if (itemEditor == null)
                    {
                        return;
                    }

                    itemEditor.CaretPosition = new CodeEditor.SimplifiedCaretPosition(0, 0);
                    itemEditor.SetFocus();
                    itemEditor.ScrollTo(0, 0);
                }));
            });
        }

        /// <summary>
        /// Captures the line editor's selection if the editor is fully initialized and has a text
        /// view. Otherwise an empty selection is used. The row edit is then cancelled
        /// synchronously, and the selection is passed to the wide editor before its tab is shown.
        /// </summary>
        private void SwitchToWideMode()
        {
            log.Debug("Opening Wide Mode");

            using (LoggingExtensions.Indent())
            {
                CodeEditor.SimplifiedCaretPosition currentPosition = new CodeEditor.SimplifiedCaretPosition(0, 0);
                CodeEditor editor = GetCurrentItemEditor();
                SelectionRange selection = new SelectionRange();

                if (editor != null && editor.InitializationCompleted && editor.IsTextViewCreated)
                {
                    selection = editor.GetSelection();
                    // The end is translated before Start is overwritten, because both translations
                    // need the untranslated start value. The length is the translated end minus
                    // the translated start.
                    int end = TranslatePosition(selection.Start + selection.Length, editor.Text, Constants.NewLineSurrogate, Environment.NewLine);
                    selection.Start = TranslatePosition(selection.Start, editor.Text, Constants.NewLineSurrogate, Environment.NewLine);
                    selection.Length = end - selection.Start;

                    EnhancedFocusScope.SetFocusOnActiveElementInScope(this);
                }

                Dispatcher.Invoke(DispatcherPriority.Render, (Action)delegate
                {
                    if (CommonCommands.CancelEditCommand.CanExecute(null, null))
                    {
                        CommonCommands.CancelEditCommand.Execute(null, null);
                    }
                });

                wideModePresenter.SetSelection(selection);

                modesPresenter.MoveToPresenter("Wide mode");
            }
        }

        /// <summary>
        /// Scans the source text and counts the number of source line separators,
        /// then uses the difference between sourceLineSeparator and targetLineSeparator and the number of occurrences to translate the sourcePosition
        /// </summary>
        private int TranslatePosition(int sourcePosition, string sourceText, string sourceLineSeparator, string targetLineSeparator)
        {
            int separatorOccurrences = 0;
            for (int i = sourceText.IndexOf(sourceLineSeparator); i < sourcePosition && i > -1; i = sourceText.IndexOf(sourceLineSeparator, i + 1))
            {
                separatorOccurrences++;
            }
            return sourcePosition + (separatorOccurrences * (targetLineSeparator.Length - sourceLineSeparator.Length));
        }
           
        private void WideModeEditor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Return:

                    //disable new line due to enter because these new lines were corrupting the expression value
                    e.Handled = true;
                    break;
                case Key.Escape:
                    // Escape closes wide mode with true and stops the key from reaching the
                    // editor.
                    ViewModel.CloseWideMode(true);
                    e.Handled = true;
                    break;
            }
        }
        #endregion
        #endregion Private Methods
        
        #region Command Implementation
        /// <summary>
        /// When nothing is selected, the find command is run on the list first. Activation is
        /// always reported as successful.
        /// </summary>
        public override bool Activate()
        {
            if (SelectedItems.Count == 0)
            {
                MultipleElementsManagerPresenterBase.FindCommand.Execute(this, exprListPresenter);
            }

            return true;
        }

        public override bool Deactivate()
        {
            return true;
        }
        #endregion

        /// <summary>
        /// Subscribes to a line editor's native text view events and calls the given action when
        /// the view scrolls past its first unit. The subscription cookie from AdviseTextViewEvents
        /// is needed by Dispose, so Dispose expects Advise to have been called.
        /// </summary>
        private class TraceCaretPosition : Microsoft.VisualStudio.TextManager.Interop.IVsTextViewEvents, IDisposable
        {
            private Action switchToWideMode;
            private uint textViewEventsCookie;
            private TextViewHelper helper;
            public TraceCaretPosition(Action switchToWideMode)
            {
                this.switchToWideMode = switchToWideMode;
            }
            public void AdviseTextViewEvents(CodeEditor editor)
            {
                helper = editor.GetTextViewHelper();
                textViewEventsCookie = helper.AdviseTextViewEvents(this);
            }

            public void OnChangeCaretLine(IVsTextView pView, int iNewLine, int iOldLine)
            {
            }
            public void OnChangeScrollInfo(IVsTextView pView, int iBar, int iMinUnit, int iMaxUnits, int iVisibleUnits, int iFirstVisibleUnit)
            {
                // Scroll changes made while the left mouse button is down are ignored, so dragging
                // in the editor does not open wide mode.
                if(InputManager.Current.PrimaryMouseDevice.LeftButton == MouseButtonState.Pressed)
                {
                    return;
                }
                if (iFirstVisibleUnit > 0)
                {
                    // The action is posted to the dispatcher of the thread that receives the
                    // callback instead of being run inside the native event.
                    Dispatcher.CurrentDispatcher.BeginInvoke(switchToWideMode);
                }
            }
            public void OnKillFocus(IVsTextView pView)
            {
            }
            public void OnSetBuffer(IVsTextView pView, IVsTextLines pBuffer)
            {
            }
            public void OnSetFocus(IVsTextView pView)
            {
            }

            public void Dispose()
            {
                // Releases the native subscription with the stored cookie and drops the action, so
                // later events no longer reach this control.
                helper.UnadviseTextViewEvents(textViewEventsCookie);
                switchToWideMode = null;
            }
        }

        private void Copy_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            // Copy is enabled only while the list shows at least one row.
            args.CanExecute = exprListPresenter.ItemsControl.Items.Count > 0;
        }

        #region Command Implementation

        private void Copy_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // The current item must be an ExpressionItemView. Its plain expression text replaces
            // the clipboard contents.
            Clipboard.SetText(((ExpressionItemView)exprListPresenter.MultipleElementManagerViewModel.CurrentItem).PlainExpressionText);
        }

        #endregion
    }
}
