/*
 * Hosts a modal dialog whose content, preferred size, buttons and command handling all come from
 * an IDialogContentProvider. The constructor places the provider's presenter in DataArea and
 * builds buttons from ButtonsData. It binds the button and extended commands to ExecuteCommand and
 * CanExecuteCommand, both of which defer to the provider. The CommandResult a command returns
 * decides whether Close sets DialogResult and ends the dialog. ShowDialog runs the modal loop
 * inside the registered show hook, disposes the provider if it is IDisposable, and pushes onto a
 * static stack that backs Current, Count and the status-changed callback. Wizard providers swap
 * content and left-side buttons through ContentChanged.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using TorriMex.Common.Utils;
using System.Windows.Interop;
using log4net;
using System.Reflection;
using TorriMex.Common.Wizard;
using System.ComponentModel;

#endregion

namespace TorriMex.Common.Forms
{
    /// <summary>
    /// A universal wrapper for dialogs.
    /// The dialog content is initialized by the Content Provider that implements IDialogContentProvider.
    /// </summary>
	public partial class DialogWindow : Window
	{
        /// <summary>
        /// Selects which of the provider's buttons AddButtons creates: all of them, or only those
        /// docked on one side.
        /// </summary>
        private enum ButtonArea
        {
            All,
            Left,
            Right
        };

        /// <summary>
        /// Added to the provider's preferred content size to get the window size. For example,
        /// preferred content of 400x300 gives a 416x375 window.
        /// </summary>
        private const int DialogBorderWidth = 16;
        private const int DialogCaptionAndButtonsAreaHeight = 75;

        public delegate void PickListOpenningDelegate(Object presenterObj);
        /// <summary>
        /// Optional static callback. Given the registry key built by SetDialogSize, it returns the
        /// saved left, top, width and height; any value returned as null is not applied.
        /// </summary>
        public delegate void GetDialogWindowRect(String key, out Object left, out Object top, out Object width, out Object height);
        public static GetDialogWindowRect getDialogWindowRect = null;
        public delegate void DialogWindowStatusChangedDelegate(Boolean isOpened);

        public event PickListOpenningDelegate OnPickListOpenning;

        /// <summary>
        /// Dialogs currently inside ShowDialog, with the innermost on top. PushDialog pushes and
        /// disposing its result pops, so nested modal dialogs unwind in order.
        /// </summary>
        private static Stack<DialogWindow> dialogsStack = new Stack<DialogWindow>();

        #region Hooks
        // ShowDialog hook
        private class DoNothingHook : HookBase
        {
            /// <summary>
            /// Attaches nothing and returns a disposable that does nothing. It is the initial show
            /// hook and the one in place while DisableHooks is in effect.
            /// </summary>
            protected override IDisposable AttachToTarget(Object hookTarget) { return new DisposalActionCaller(() => { }); }
        }
        private static HookBase showDialogHook = new DoNothingHook();
        /// <summary>
        /// False only between a DisableHooks call and disposal of the object it returned. A nested
        /// DisableHooks call during that span gets a no-op disposable.
        /// </summary>
        private static bool hooksAreEnabled = true;
        public static DialogWindowStatusChangedDelegate DialogWindowStatusChanged;
        #endregion //Hooks

        /// <summary>
        /// A property describing whether the content area of the dialog should have a margin.
        /// </summary>
        #region NoMarginProperty representation
        public static readonly DependencyProperty NoMarginProperty = DependencyProperty.RegisterAttached("NoMargin",
            typeof(Boolean), typeof(DialogWindow), new FrameworkPropertyMetadata(false));
        public static void SetNoMargin(UIElement element, Boolean value)
        {
            element.SetValue(NoMarginProperty, value);
        }
        public static Boolean GetNoMargin(UIElement element)
        {
            return (Boolean)(element.GetValue(NoMarginProperty));
        }
        #endregion //NoMarginProperty representation

        private IDialogContentProvider contentProvider;

        public IDialogContentProvider ContentProvider
        {
            get { return contentProvider; }
        }

        // default command stuff
        private DialogButtonData defaultCommandButtonData;
        /// <summary>
        /// Reads through defaultCommandButtonData, so it throws NullReferenceException when no
        /// default button is set; callDefaultCommand checks for that first.
        /// </summary>
        private ICommand defaultCommand
        {
            get { return defaultCommandButtonData.command; }
        }

        /// <summary>
        /// The buttons created by the latest AddButtons call, in sorted order. Keyboard rotation of
        /// the default button cycles through this list, so after a wizard content change it holds
        /// only the left-side buttons.
        /// </summary>
        private List<DialogButtonData> buttonsToBeAdded;

        /// <summary>
        /// When true, Tab, Shift+Tab and the Left and Right arrow keys also move the default-button
        /// marking. The key event is not marked handled, so normal focus movement still happens.
        /// </summary>
        public bool TabMoveDefaultButton { get; set; }
        public bool EscapeKeyWillCloseDialog { get; set; }

        /// <summary>
        /// A provider reporting a 0x0 preferred size gets SizeToContent. A 0x0 minimum size leaves
        /// MinWidth and MinHeight unset.
        /// </summary>
        private static Size zeroSize = new Size(0, 0);

        /// <summary>
        /// Result of the last command run through CallCommand or ForceClose. Close and OnClosing
        /// turn it into DialogResult, and DoNotClose cancels a close.
        /// </summary>
        private CommandResult lastCommandResult = CommandResult.DoNotClose;

        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Constructor

		/// <summary>
		/// Initializes a new instance of the DialogWindow class with a given ContentProvider and an
		/// owner given as the int window handle that the host reports.
		/// </summary>
		public DialogWindow(IDialogContentProvider contentProvider, int owner, bool allowResize = false, WindowStyle windowStyle = WindowStyle.None)
			: this(contentProvider, new IntPtr(owner), allowResize, windowStyle)
		{
		}

		/// <summary>
		/// Initializes a new instance of the DialogWindow class with a given ContentProvider and owner.
		/// </summary>
		/// <param name="contentProvider">The dialog content provider</param>
        /// <param name="owner">The dialog owner</param>
		public DialogWindow(IDialogContentProvider contentProvider, IntPtr owner, bool allowResize = false, WindowStyle windowStyle = WindowStyle.None)
		{
            this.InitializeComponent();

            // The provider is the data context, so bindings in the window's markup resolve against
            // it.
            this.DataContext = contentProvider;

            // disable the margins in the content area
            if (GetNoMargin(contentProvider.ContentPresenter))
            {
                DataAreaGrid.Margin = new Thickness(0);
            }

            // add content changed event handler
            if (contentProvider is IWizardContentManager)
            {
                (contentProvider as IWizardContentManager).ContentChanged += wizardContentProvider_ContentChanged;
            }

            if (allowResize)
            {
                // WindowExtensions.HideMinimizeButton runs on SourceInitialized, the first point
                // at which the window has a native handle.
                SourceInitialized += (sender, args) => WindowExtensions.HideMinimizeButton(this);
            }
            else
            {
                ResizeMode = ResizeMode.NoResize;
            }

            this.contentProvider = contentProvider;

            // add the provider content
            DataArea.Children.Add(contentProvider.ContentPresenter);

            // Gives the provider a way to run the current default button's command. Close sets it
            // back to null.
            contentProvider.CallDefaultButtonCommand = callDefaultCommand;

            // Set the size (like wpf does except zero-initializes both)
			if (contentProvider.PreferredSize == zeroSize)
			{
				// A zero preferred size means the window sizes itself to its content instead of
				// using fixed dimensions.
				this.SizeToContent = SizeToContent.WidthAndHeight;
			}
			else
			{
				this.Width = contentProvider.PreferredSize.Width + DialogBorderWidth;
				this.Height = contentProvider.PreferredSize.Height + DialogCaptionAndButtonsAreaHeight;
			}

			if (contentProvider.PreferredMinimumSize != zeroSize)
			{
				this.MinWidth = contentProvider.PreferredMinimumSize.Width + DialogBorderWidth;
				this.MinHeight = contentProvider.PreferredMinimumSize.Height + DialogCaptionAndButtonsAreaHeight;
			}

            // Set owner
			this.SetDialogOwner(owner);

            // Set window style - if provided
            if (windowStyle != WindowStyle.None)
            {
                this.WindowStyle = windowStyle;
            }

			//	Add buttons.
            this.AddButtons(contentProvider, ButtonArea.All);

			//	Add content's command bindings.
			this.CommandBindings.AddRange(contentProvider.ContentPresenter.CommandBindings);

            // add command bindings for extended commands that are not parts of the buttons
			if (contentProvider is IPublishExtendedCommands)
			{
				foreach (ICommand command in (contentProvider as IPublishExtendedCommands).ExtendedCommands)
				{
					this.CommandBindings.Add(new CommandBinding(command, ExecuteCommand, CanExecuteCommand));
				}
			}

			//	Add close command binding
			this.CommandBindings.Add(new CommandBinding(CommonCommands.CloseCommand, ExecuteCommand, CanExecuteCommand));

            // Runs after the size has been taken from PreferredSize, so a saved rectangle
            // overrides it.
            SetDialogSize();

            // PreviewKeyDown sees keys before the child controls do, so Escape handling and
            // default-button rotation work wherever focus is.
            PreviewKeyDown += new KeyEventHandler(DialogWindow_PreviewKeyDown);
		}
        #endregion

        /// <summary>
        /// Sets the owner by native handle through WindowInteropHelper, so the owner does not need
        /// to be a WPF Window.
        /// </summary>
        private void SetDialogOwner(IntPtr owner)
        {
            WindowInteropHelper helper = new WindowInteropHelper(this);
            helper.Owner = owner;
        }

        #region SetDialogSize
        /// <summary>
        /// Does nothing unless a registry-key delegate is set. It first builds
        /// WindowLocationRegistryUtils.registryKey from the provider's title. For a resizable
        /// dialog with getDialogWindowRect set, each non-null returned value is parsed as a double
        /// and applied; a non-numeric value throws FormatException. If all four values are null the
        /// window is centred on screen, otherwise it is placed manually. A non-resizable dialog is
        /// always centred.
        /// </summary>
        public void SetDialogSize()
        {
            if (WindowLocationRegistryUtils.GetDialogRegistryKeyIdDelegateRef != null)
            {
                WindowLocationRegistryUtils.BuildRegistryKey(WindowLocationRegistryUtils.GetDialogRegistryKeyIdDelegateRef(contentProvider.Title));
                if (ResizeMode != ResizeMode.NoResize && getDialogWindowRect != null)
                {
                    object outLeft = null;
                    object outTop = null;
                    object outWidth = null;
                    object outHeight = null;

                    getDialogWindowRect(WindowLocationRegistryUtils.registryKey, out outLeft, out outTop, out outWidth, out outHeight);

                    if (outLeft != null)
                    {
                        this.Left = double.Parse(outLeft.ToString());
                    }
                    if (outTop != null)
                    {
                        this.Top = double.Parse(outTop.ToString());
                    }
                    if (outWidth != null)
                    {
                        this.Width = double.Parse(outWidth.ToString());
                    }
                    if (outHeight != null)
                    {
                        this.Height = double.Parse(outHeight.ToString());
                    }

                    if (outLeft == null && outTop == null && outWidth == null && outHeight == null)
                        this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    else
                        this.WindowStartupLocation = WindowStartupLocation.Manual;
                }
                else
                {
                    this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }
            }
        }
        #endregion

        /// <summary>
        /// Shift is read from the current keyboard state, not from the key event being handled.
        /// </summary>
        public bool isKeyNext(Key key)
        {
            var shift = Keyboard.Modifiers.HasFlag(ModifierKeys.Shift);
            return key == Key.Right || (key == Key.Tab && !shift);
        }

        public bool isKeyPrev(Key key)
        {
            var shift = Keyboard.Modifiers.HasFlag(ModifierKeys.Shift);
            return key == Key.Left || (key == Key.Tab && shift);
        }

        #region DialogWindow_PreviewKeyDown
        private void DialogWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (EscapeKeyWillCloseDialog && e.Key == Key.Escape)
            {
                ForceClose();
                return;
            }
            if (TabMoveDefaultButton)
            {
                if (isKeyNext(e.Key) || isKeyPrev(e.Key))
                {
                    // Previous keys step +1 and next keys step -1 through buttonsToBeAdded,
                    // wrapping at both ends. For example, with three buttons and the default at
                    // index 0, Right or Tab gives -1, which wraps to index 2.
                    int dir = isKeyPrev(e.Key) ? 1 : -1; 

                    int next = 0;
                    
                    // With no current default, next stays 0, so the first button becomes the
                    // default. With an empty list, newDefault stays null and the default is
                    // cleared.
                    if (defaultCommandButtonData != null)
                    {
                        next = buttonsToBeAdded.IndexOf(defaultCommandButtonData) + dir;

                        if (next < 0)
                            next = buttonsToBeAdded.Count() - 1;
                        else if (next >= buttonsToBeAdded.Count())
                            next = 0;
                    }

                    DialogButtonData newDefault = null;
                    if (next >= 0 && next < buttonsToBeAdded.Count())
                        newDefault = buttonsToBeAdded[next];
                    SetDefaultCommand(newDefault);
                }
            }
        }
        #endregion

        #region Wizard bussines logic
        /// <summary>
        /// Handles ContentChanged from a wizard provider. It removes the header, content and
        /// left-side buttons, then rebuilds them from the provider's current state. Right-side
        /// buttons and their bindings stay in place.
        /// </summary>
        public void wizardContentProvider_ContentChanged(object sender, EventArgs e)
        {
            RemoveCurrentContent();

            AddNewContent();
        }

        private void RemoveCurrentContent()
        {
            HeaderContent.Children.Clear();
            DataArea.Children.Clear();

            // Remove the left buttons command bindings
            var leftButtonsData = contentProvider.ButtonsData.Where(buttonData => buttonData.dockSide == DockSide.Left).ToList();
            // Only bindings whose command belongs to a left-side button are removed. They are
            // collected first because CommandBindings cannot be changed while it is being
            // enumerated.
            var cbsToRemove = new List<CommandBinding>();
            foreach (DialogButtonData buttonData in leftButtonsData)
            {
                foreach (CommandBinding cb in CommandBindings)
                {
                    if (cb.Command == buttonData.command)
                    {
                        cbsToRemove.Add(cb);
                    }
                }
            }
            foreach (CommandBinding cb in cbsToRemove)
            {
                CommandBindings.Remove(cb);
            }
            ButtonAreaL2R.Children.Clear();
        }

        /// <summary>
        /// Rebuilds from the provider's current state in this order: the optional header, the
        /// presenter, the left-side buttons, then the presenter's own command bindings.
        /// </summary>
        private void AddNewContent()
        {
            // If there is a HeaderContentPresenter for the new content (the one held in the content provider) - add it
            var header = contentProvider as IHeaderContentProvider;
            if( header != null && header.HeaderContentPresenter != null)
            {
                HeaderContent.Children.Add(header.HeaderContentPresenter);
            }

            // add content presenter of the new content (the one held in the content provider)
            DataArea.Children.Add(contentProvider.ContentPresenter);

            // Add left side buttons of the new content
            AddButtons(contentProvider, ButtonArea.Left);

            //	Add new content's command bindings.
            this.CommandBindings.AddRange(contentProvider.ContentPresenter.CommandBindings);
            // We don't handle the IPublishExtendedCommands interface of the contentProvider because it is intended for extended commands
            // that don't appear as buttons of the dialog, we don't remove the command bindings for buttons and therefore the extended
            // command bindings stay and should not be added twice.

        }

        #endregion //Wizard bussines logic

        #region AddButtons
        /// <summary>
        /// Add buttons
        /// </summary>
        /// <param name="contentProvider"></param>
        /// <param name="buttonArea">Left or right</param>
        private void AddButtons(IDialogContentProvider contentProvider, ButtonArea buttonArea)
        {
            // Null ButtonsData adds no buttons and leaves buttonsToBeAdded as it was.
            if (contentProvider.ButtonsData == null) return;

            // sort ascending by order, left buttons first.
            contentProvider.ButtonsData.Sort(CompareButtons); // sortt on empty list does not throw exceptions

            Style buttonStyle = this.FindResource("DialogBtnStyle") as Style;

            switch (buttonArea)
            {
                case ButtonArea.All:
                    // For All, the field refers to the provider's list itself; the Left and Right
                    // cases build new lists.
                    buttonsToBeAdded = contentProvider.ButtonsData;
                    break;
                case ButtonArea.Left:
                    buttonsToBeAdded = contentProvider.ButtonsData.Where(buttonData => buttonData.dockSide == DockSide.Left).ToList();
                    break;
                case ButtonArea.Right:
                    buttonsToBeAdded = contentProvider.ButtonsData.Where(buttonData => buttonData.dockSide == DockSide.Right).ToList();
                    break;
            }

            // for each button descriptor, create a button instance
            foreach (DialogButtonData buttonData in buttonsToBeAdded)
            {
                Button button = new Button();

                // store the button in the descriptor
                buttonData.controlButton = button;

                button.Content = buttonData.content;
                button.IsCancel = buttonData.isCancel;
                button.IsDefault = buttonData.isDefault;
                button.Command = buttonData.command;
                button.CommandParameter = buttonData.CommandParameter;
                // The order value doubles as the tab index, so keyboard focus follows the same
                // order the sort uses.
                button.TabIndex = buttonData.order;
                button.IsTabStop = buttonData.isTabStop;
                button.Style = buttonStyle;

                switch (buttonData.dockSide)
                {
                    case DockSide.Left:
                        ButtonAreaL2R.Children.Add(button);
                        break;
                    case DockSide.Right:
                        ButtonAreaR2L.Children.Add(button);
                        // Set on the button itself so that any right-to-left direction inherited
                        // from ButtonAreaR2L does not apply to the button's content.
                        button.FlowDirection = FlowDirection.LeftToRight;
                        break;
                }

                // Buttons already marked IsCommandBound get no extra binding here.
                if (!buttonData.IsCommandBound)
                {
                    this.CommandBindings.Add(new CommandBinding(buttonData.command, ExecuteCommand, CanExecuteCommand));
                }

                if (buttonData.isDefault)
                {
                    // Every isDefault button goes through SetDefaultCommand, which clears the
                    // previous default, so the last such button in sorted order wins.
                    SetDefaultCommand(buttonData);
                }
            }
        }
        #endregion

        /// <summary>
        /// Orders by the dockSide enum value first, then by order: ascending for Left and
        /// descending for any other side. For example, right-side buttons with order 1, 2 and 3
        /// sort as 3, 2, 1.
        /// </summary>
        private static int CompareButtons(DialogButtonData btn1, DialogButtonData btn2)
        {
            if (btn1.dockSide < btn2.dockSide)
                return -1;
            if (btn1.dockSide > btn2.dockSide)
                return 1;

            // buttons that are not on the left are laid out right to left, so their order is reversed
            if (btn1.dockSide != DockSide.Left)
                return -btn1.order.CompareTo(btn2.order);

            return btn1.order.CompareTo(btn2.order);
        }

        /// <summary>
        /// Clears the marking on the old default button's data and control before setting it on the
        /// new one. A null argument clears it without setting a replacement.
        /// </summary>
        private void SetDefaultCommand(DialogButtonData buttonData)
        {
            setButtonDefaultInfo(false);
            defaultCommandButtonData = buttonData;
            setButtonDefaultInfo(true);
        }

        private void setButtonDefaultInfo(bool set)
        {
            if (defaultCommandButtonData != null)
            {
                defaultCommandButtonData.isDefault = set;
                // controlButton is assigned only in AddButtons, so the descriptor must have gone
                // through it first.
                defaultCommandButtonData.controlButton.IsDefault = set;
            }
        }

        public void OpeningPicklist(Object presenterObj)
        {
            if (this.OnPickListOpenning != null)
            {
                this.OnPickListOpenning(presenterObj);
            }
        }

        /// <summary>
        /// Swaps in a DoNothingHook and returns a disposable that restores the previous hook. A
        /// call made while hooks are already disabled returns a no-op disposable, so only the
        /// outermost disposal re-enables them. A hook registered in between is overwritten on
        /// restore.
        /// </summary>
        public static IDisposable DisableHooks()
        {
            if (hooksAreEnabled)
            {
                hooksAreEnabled = false;
                HookBase oldHook = showDialogHook;
                showDialogHook = new DoNothingHook();
                return new DisposalActionCaller(() =>
                {
                    showDialogHook = oldHook;
                    hooksAreEnabled = true;
                });
            }
            else
            {
                return new DisposalActionCaller(() =>
                {
                });
            }
        }
        /// <summary>
        /// Replaces the static show hook and returns the previous one. HookBase.RegisterWith relies
        /// on that return value to chain the previous hook behind the new one.
        /// </summary>
        public static HookBase RegisterShowDialogHook(HookBase newShowDialogHook)
        {
            HookBase oldHook = showDialogHook;
            showDialogHook = newShowDialogHook;

            return oldHook;
        }

        /// <summary>
        /// The innermost dialog currently inside ShowDialog, or null when none is open.
        /// </summary>
        public static DialogWindow Current
        {
            get
            {
                return (dialogsStack.Count == 0) ? null : dialogsStack.Peek();
            }
        }

        /// <summary>
        /// IntPtr.Zero when no dialog is open.
        /// </summary>
        public static IntPtr CurrentWindowHandle
        {
            get
            {
                DialogWindow window = Current;
                return window == null ? IntPtr.Zero : new WindowInteropHelper(window).Handle;
            }
        }

        public static void OnDialogWindowStatusChanged(Boolean isOpened)
        {
            if (DialogWindowStatusChanged != null)
            {
                DialogWindowStatusChanged(isOpened);
            }
        }

        /// <summary>
        /// Pushes the dialog and reports true; disposing the result pops the top entry and reports
        /// false. This relies on strictly nested using blocks.
        /// </summary>
        private static IDisposable PushDialog(DialogWindow dw)
        {
            dialogsStack.Push(dw);
            OnDialogWindowStatusChanged(true);
            return new DisposalActionCaller(() =>
            {
                dialogsStack.Pop();
                OnDialogWindowStatusChanged(false);
            });
        }

        /// <summary>
        /// A provider that is not IDisposable gets a no-op disposable, so ShowDialog can use a
        /// single using statement either way.
        /// </summary>
        private static IDisposable ContentProviderAsIDisposable(IDialogContentProvider contentProvider)
        {
            IDisposable asDisposable = contentProvider as IDisposable;
            if(asDisposable != null)
            {
                return asDisposable;
            }

            // Return a dummy disposable object
            return new DisposalActionCaller(() => { });
        }

        public static int Count
        {
            get { return dialogsStack.Count; }
        }

        /// <summary>
        /// Hides Window.ShowDialog rather than overriding it, so a call through a Window reference
        /// skips this wrapping. The hook is attached first and detached last. PrepareToShowDialog
        /// runs before the dialog is pushed, and the provider is disposed after it is popped. The
        /// Title binding is cleared once the modal loop returns. An exception is logged and
        /// rethrown, and every using block still unwinds.
        /// </summary>
        public Nullable<Boolean> ShowDialog()
        {
            using (showDialogHook.SetupHook(this))
            {
                using (ContentProviderAsIDisposable(contentProvider)) // Dispose of content provider at the end
                {
                    // Enable the provider to perform any required actions just before the dialog is shown
                    contentProvider.PrepareToShowDialog();
                    using (PushDialog(this))
                    {
                        // Show dialog
                        try
                        {
                            var result = base.ShowDialog();
                            BindingOperations.ClearBinding(this, TitleProperty);
                            return result;
                        }
                        catch (Exception exception)
                        {
                            log.Error("Dialog window closed with exception:", exception);
                            throw;
                        }
                    }
                }
            }
        }

        #region Event handlers

        /// <summary>
        /// Unsubscribes itself, so activation and initial focus happen only on the first load.
        /// </summary>
        private void OnLoaded(Object sender, RoutedEventArgs e)
        {
            Activate();

            // set focus to the next element, might be that a provider calls MoveFocusToFirstEmptyControl
            DataArea.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));

            this.Loaded -= OnLoaded;
        }

        #endregion //Event handlers

        #region Command handlers

        private void callDefaultCommand()
        {
            if (defaultCommandButtonData == null) return;
            // The default command is called with no parameter.
            CallCommand(defaultCommand, null);
        }

        private void CallCommand(ICommand command, Object commandParameter = null)
        {
            log.Info("DialogWindow CallCommand " + command.ToString());
            // The provider decides the CommandResult. Any result other than DoNotClose closes the
            // dialog through Close.
            lastCommandResult = contentProvider.ExecuteCommand(this, command);
            if (lastCommandResult != CommandResult.DoNotClose)
            {
                log.DebugFormat("Command handling result is {0}", lastCommandResult);
                Close();
            }
        }

        private void ExecuteCommand(Object sender, ExecutedRoutedEventArgs args)
        {
            CallCommand(args.Command, args.Parameter);
            args.Handled = true;
        }

        private void CanExecuteCommand(Object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = contentProvider.CanExecuteCommand(args.Command);
            // Marking the event handled stops the query from reaching ancestor bindings, so the
            // provider's answer is the only one.
            args.Handled = true;
        }

        /// <summary>
        /// Closes with DialogResult true whatever the provider would decide.
        /// </summary>
        public void ForceClose()
        {
            lastCommandResult = CommandResult.CloseOK;
            Close();
        }

        /// <summary>
        /// Hides Window.Close. It clears all command bindings and detaches from the provider before
        /// setting DialogResult, because setting DialogResult on a modal window closes it. Only
        /// CloseOK gives true.
        /// </summary>
        public void Close()
        {
            log.DebugLogMethod();
            this.CommandBindings.Clear();
            contentProvider.CallDefaultButtonCommand = null;
            if (contentProvider is IWizardContentManager)
            {
                (contentProvider as IWizardContentManager).ContentChanged -= wizardContentProvider_ContentChanged;
            }

            while (Mouse.LeftButton == MouseButtonState.Pressed ||
                    Mouse.RightButton == MouseButtonState.Pressed)
            {
                // sleep until the mouse buttons is ready
                //    otherwise the dialog might pop back up again!!
                Dispatcher.Invoke(DispatcherPriority.Input, new Action(delegate
                {
                    System.Threading.Thread.Sleep(10);
                }));
            }

            bool retValue = (this.lastCommandResult == CommandResult.CloseOK);
            log.DebugFormat("Closing the window with result {0}", retValue);
            this.DialogResult = retValue;
        }

        /// <summary>
        /// A close that did not come through Close, such as the caption button, has no DialogResult
        /// yet, so CloseCommand is executed to let the provider decide. A close started by Close
        /// already has a DialogResult and skips this step. The switch then maps CloseOK to true and
        /// CloseCancel to false, and cancels the close for DoNotClose.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (!DialogResult.HasValue)
            {
                CommonCommands.CloseCommand.Execute(null, this);
            }

            switch (this.lastCommandResult)
            {
                case CommandResult.CloseOK:
                    this.DialogResult = true;
                    break;
                case CommandResult.CloseCancel:
                    this.DialogResult = false;
                    break;
                case CommandResult.DoNotClose:
                    this.DialogResult = null;
                    e.Cancel = true;
                    break;
            }

            base.OnClosing(e);
        }       
        
        #endregion //Command handlers
    }
}
