using log4net;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Reflection;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;

namespace TorriMex.Studio.Program.Forms
{
    /// <summary>
    /// Captures one keyboard shortcut and returns it as a Windows Forms Keys value.
    /// </summary>
    public class SelectSystemEventDialog : ISelectionDialog
    {
        SelectSystemEventDialogContent dialogContent;
        DialogWindow selectSystemEventWindow;
        static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

        public SelectSystemEventDialog()
        {
            log.DebugFormat("Displaying SelectSystemEventDialog");
            log.LogStackTrace();
            var viewModel = new SelectSystemEventKeyViewModel();
            dialogContent = new SelectSystemEventDialogContent(viewModel);
            this.dialogContent.Title = Resources.KeyDefinitionDialogTitle_s;
            selectSystemEventWindow = new DialogWindow(this.dialogContent, ProjectManager.VsMainWindow);

        }
        /// <summary>
        /// ShowDialog override that shows a modal window for selecting a new System event.
        /// </summary>
        /// <returns>A Nullable T value, boolean.</returns>
        public Nullable<bool> ShowDialog()
        {
            Nullable<bool> result;
            // DialogWindow hooks stay off for the whole modal session. The using block restores
            // them when it ends, also on exception.
            using (DialogWindow.DisableHooks())
            {
                result = selectSystemEventWindow.ShowDialog();
                // The result is false or null on cancel, so only an accepted combination is
                // logged.
                if (result == true)
                {
                    log.DebugFormat("SelectSystemEventDialog: keys pressed are {0}", this.SelectedItem);
                }
            }
            return result;
        }
        /// <summary>
        /// Returns the result of the user choosing a new System Event.
        /// </summary>
        public object SelectedItem
        {
            get
            {
                return dialogContent.SelectedItem;
            }
        }
    }
    /// <summary>
    /// Collects the keys held down during capture. The collected state is dropped on every key
    /// release.
    /// </summary>
    public class SelectSystemEventKeyViewModel
    {
        /// <summary>
        /// Handles the KeyDownEvent and defines which keys should be added to the keyCombination object.
        /// </summary>
        /// <param name="e">The KeyEventArgs that caused the KeyDownEvent</param>
        public void HandleKeyDown(KeyEventArgs e)
        {
            // WPF reports Alt combinations as Key.System, with the real key in SystemKey. Without
            // this, Alt+X would record System instead of X.
            Key key = (e.Key == Key.System? e.SystemKey : e.Key);
            // Either Ctrl key is recorded as LeftCtrl, so left and right Ctrl give the same
            // shortcut. It is added on every key-down, including auto-repeat.
            if ((Keyboard.Modifiers & ModifierKeys.Control) != 0)
            {
                keyCombination.AddKey(Key.LeftCtrl);
            }
            keyCombination.AddKey(key);
        }
        /// <summary>
        /// Handles the KeyUp event and cleans up the KeyCombination object. 
        /// </summary>
        public void HandleKeyUp(KeyEventArgs e)
        {
            // Any release discards the partial combination. All keys of a shortcut must be down
            // before any is let go.
            keyCombination.Clear();
        }

        /// <summary>
        /// Returns the Key or keys that has been pressed.
        /// </summary>
        public Keys SelectedItem
        {
            get
            {
                return keyCombination.KeyCombination;
            }
        }

        public KeyboardCombinationStatus CombinationStatus
        {
            get {
                return keyCombination.KeyCombinationStatus;
            }
        }
        /// <summary>
        /// Checks if the combination is valid or not. 
        /// </summary>
        public bool IsValidCombination
        {
            get {
                return keyCombination.IsValidCombination;
            }
        }
        private KeyboardCombination keyCombination = new KeyboardCombination();
    }
    public partial class SelectSystemEventDialogContent : PresenterBase, IDialogContentProvider, IPublishExtendedCommands
    {
        /// <summary>
        /// Called when the user wants to choose a new System event.
        /// </summary>
        public object SelectedItem
        {
            get
            {
                return ViewModel.SelectedItem;
            }
        }
        public SelectSystemEventDialogContent(SelectSystemEventKeyViewModel viewModel)
        {
            // InitializeComponent must run first so the named labels exist before
            // HandleIncompleteCombination sets their visibility.
            InitializeComponent();
            this.DataContext = viewModel;

            ButtonsData = new List<DialogButtonData>();
            // Cancel is the only button. Acceptance comes from pressing a valid combination, not
            // from a button.
            ButtonsData.Add(new DialogButtonData(Int32.MaxValue,
                                                 DockSide.Right,
                                                 Studio.Properties.Resources.Cancel_s,
                                                 CommonCommands.CancelCommand,
                                                 true,
                                                 true));
            // The dialog starts with the prompt shown and the error hidden.
            HandleIncompleteCombination();
        }
        /// <summary>
        /// Handles the keyUp event
        /// </summary>
        private void keyDefinitionWindow_keyUp(object sender, KeyEventArgs e)
        {
            ViewModel.HandleKeyUp(e);
            // Print Screen usually reaches a window only as a key-up, so it is rejected here
            // rather than on the key-down path.
            if (e.Key == Key.Snapshot)
            {
                HandleNotAllowedCombination();
            }
        }
        /// <summary>
        /// Handles the keyDown event
        /// </summary>
        private void keyDefinitionWindow_keyDown(object sender, KeyEventArgs e)
        {
            ViewModel.HandleKeyDown(e);

            // The order matters. A valid combination is accepted and closes the dialog. A complete
            // but invalid one is rejected with a beep. Anything else still waits for more keys.
            if (ViewModel.IsValidCombination)
            {
                HandleComleteCombination();
            }
            else if (ViewModel.CombinationStatus == KeyboardCombinationStatus.Complete)
            {
                HandleNotAllowedCombination();
            }
            else
            {
                HandleIncompleteCombination();
            }
            // Marking the event handled stops it bubbling past the grid, so pressed keys are taken
            // only as shortcut input.
            e.Handled = true;
        }
        /// <summary>
        /// Shows an error message and beeps.
        /// </summary>
        private void HandleNotAllowedCombination()
        {
            this.KeyNotAllowedMessage.Visibility = Visibility.Visible;
            this.PressTheShortcutKeyMessage.Visibility = Visibility.Hidden;
            // Beeps at 500 Hz for 100 ms. Console.Beep blocks the UI thread for that time.
            Console.Beep(500, 100);
        }
        /// <summary>
        /// Informs the user that's he's still expected to press a key or key combination.
        /// </summary>
        private void HandleIncompleteCombination()
        {
            this.KeyNotAllowedMessage.Visibility = Visibility.Hidden;
            this.PressTheShortcutKeyMessage.Visibility = Visibility.Visible;
        }
        private void HandleComleteCombination()
        {
            // ExecuteCommand maps AcceptCommand to CloseDialogYes.
            CommonCommands.AcceptCommand.Execute(null, this);
        }
        private System.Collections.IList GetSelectedItems()
        {
            // SelectedItem holds a boxed Keys value, so this unboxing cast matches it.
            return new List<System.Windows.Forms.Keys>() { (System.Windows.Forms.Keys)SelectedItem };
        }

        private SelectSystemEventKeyViewModel ViewModel
        {
            get
            {
                // This is null if DataContext is anything other than the view model passed to the
                // constructor.
                return this.DataContext as SelectSystemEventKeyViewModel;
            }
        }
        #region IDialogContentProvider impl
        /// <summary>
        /// Reacts to the Accept and Cancel commands.
        /// </summary>
        public CommandResult ExecuteCommand(DialogWindow d, System.Windows.Input.ICommand cmd)
        {
            if (cmd == CommonCommands.AcceptCommand)
                return CommandResult.CloseDialogYes;

            if ((cmd == CommonCommands.CancelCommand) || (cmd == CommonCommands.CloseCommand))
                return CommandResult.CloseDialogNo;

            return CommandResult.NotHandled;
        }

        /// <summary>
        /// Informs DialogWindow wether a command's Accept button is enabled.
        /// </summary>
        public bool CanExecuteCommand(ICommand cmd)
        {
            // Every command is reported as executable at all times.
            return true;
        }

        /// <summary>
        ///  Returns this dialog's head control
        /// </summary>
        public System.Windows.Controls.Control ContentPresenter
        {
            get
            {
                return this;
            }
        }
        /// <summary>
        /// Contains Magic Buttons data to be placed in the DialogWindow's button panel.
        /// </summary>
        public List<DialogButtonData> ButtonsData
        {
            get;
            set;
        }
        /// <summary>
        /// Indicates this dialogs's preferred dimensions
        /// </summary>
        public Size PreferredSize
        {
            get
            {
                // The size is fixed at 230 by 120. Assigned values are ignored.
                return new Size(230, 120);
            }
            set
            {
            }
        }
        /// <summary>
        /// Indicates this dialogs's preferred min dimensions.
        /// </summary>
        public Size PreferredMinimumSize { get; set; }
        /// <summary>
        /// By implementing this property, the presenter gets a delegate from DialogWindow that
        /// enables calling one of this dialog's buttons. This is useful for situations such as MessageBox's
        /// Yes/No/Cancel/OK dialogs, where some of this dialogs buttons represent alternative desisions.
        /// </summary>
        public CallDefaultButtonCommandDelegate CallDefaultButtonCommand { get; set; }

        /// <summary>
        /// Gets this dialogs's title that will be displayed in the DialogWindow
        /// </summary>
        public virtual string Title { get; set; }

        public object Data
        {
            // Always null. The captured keys are read through SelectedItem instead.
            get { return null; }
        }

        public void PrepareToShowDialog()
        {
        }
        # endregion
        # region IPublishExtendedCommands implementation
        /// <summary>
        /// Gets an enumerable of ICommand implementations that represent extended commands. The extended commands
        /// are used to assign a specific accelerator key to a group of buttons, one for each common accelerator. For
        /// example, the F5 key is an accelerator key for a "Fix" button. The enumerable is expected to include commands
        /// that publish accelerator keys of their own.
        /// </summary>
        public ICommand[] ExtendedCommands
        {
            get
            {
                return new ICommand[] { CommonCommands.AcceptCommand };
            }
        }
        # endregion
    }
}
