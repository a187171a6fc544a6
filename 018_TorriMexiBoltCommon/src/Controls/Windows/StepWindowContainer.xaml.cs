/*
 * Hosts an editing user control in a modal dialog owned by the main window and decides, on close,
 * whether its data is saved. The control closes the window through its onClose and onCancel
 * events, which set CloseResult to OK or Cancel; Escape or Alt+F4 set Unknown, which makes the
 * exit strategy ask the user. OnClosing then validates and saves through the control when changes
 * are kept, and it can cancel the close on invalid data or a failed save. A static hook wraps each
 * ShowDialog call.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using TorriMex.Common.Forms;
using Torrimex.iBolt.Common;
using Torrimex.iBolt.Common.Logger;
using Torrimex.iBolt.Common.Resources;
using Torrimex.iBolt.Common.Utilities;

namespace Torrimex.iBolt.Common.Controls.Windows
{
    public partial class StepWindowContainer : Window, IDisposable
    {
        /// <summary>
        /// Shared by every instance; the default hook attaches nothing, and RegisterShowDialogHook
        /// swaps it.
        /// </summary>
        private static HookBase showDialogHook = new DoNothingHook();

        /// <summary>
        /// Cleared by PreventAcceptingChanges; when false, a close with an Unknown result discards
        /// changes without asking.
        /// </summary>
        private bool canAcceptChanges = true;

        /// <summary>
        /// Holds the content's IsDirty result, taken just before saving on an accepted close; the
        /// setter does not touch the content.
        /// </summary>
        private bool isDirty;
        private IiBGeneric windowContent;
        private readonly IDialogExitStrategy exitStrategy;

        public StepWindowContainer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The control must derive from UserControl, since it is cast and added to the root panel.
        /// When no strategy is given, DefaultExitStrategy is used.
        /// </summary>
        public StepWindowContainer(IiBGeneric userControl, IDialogExitStrategy exitStrategy = null) : this()
        {
            Window owner = Application.Current.MainWindow;
            Owner = owner;

            this.windowContent = userControl;
            this.windowContent.onCancel += new CancelData(uc_WindowContext_onCancel);
            this.windowContent.onClose += new CloseWindow(uc_WindowContext_onClose);
            root.Children.Add(this.windowContent as UserControl);
            Title = userControl.GetTitle();
            this.DataContext = this;
            this.exitStrategy = exitStrategy ?? new DefaultExitStrategy();
        }

        /// <summary>
        /// Occurs when the window is closed without a save.
        /// </summary>
        public event EventHandler OnCloseWithoutSave;

        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }

        public IiBGeneric UC_WindowContext
        {
            get { return windowContent; }
            set { windowContent = value; }
        }

        /// <summary>
        /// Prevents the changes from being accepted when the window is closed.
        /// </summary>
        public void PreventAcceptingChanges()
        {
            this.canAcceptChanges = false;
        }

        public void SetWindowResizable(double minHeight, double minWidth) 
        {
            this.ResizeMode = ResizeMode.CanResizeWithGrip;
            this.MinHeight = minHeight;
            this.MinWidth = minWidth;
            this.SizeToContent = SizeToContent.Manual;
        }

        /// <summary>
        /// Returns the previous hook, so a caller can restore it later by registering it again.
        /// </summary>
        public static HookBase RegisterShowDialogHook(HookBase newShowDialogHook)
        {
            HookBase oldHook = showDialogHook;

            showDialogHook = newShowDialogHook;

            return oldHook;
        }

        public DialogCloseResult CloseResult { get; private set; }

        /// <summary>
        /// Hides Window.ShowDialog, so the hook applies only when the call goes through a
        /// StepWindowContainer reference; the hook's disposable is released after the dialog
        /// returns.
        /// </summary>
        public new bool? ShowDialog()
        {
            using (showDialogHook.SetupHook(this))
            {
                return base.ShowDialog();
            }
        }

        /// <summary>
        /// Returns false when the user cancels; otherwise it sets saveChanges from the answer,
        /// where Yes saves and No discards. The focused TextBox's binding is pushed first, so edits
        /// not yet committed count in the dirty check.
        /// </summary>
        private bool CanCloseWindow(out bool saveChanges)
        {
            //Make sure the binding is updated for the current element
            var txt = FocusManager.GetFocusedElement(this) as TextBox;
            if (txt != null)
            {
                BindingExpression be = txt.GetBindingExpression(TextBox.TextProperty);
                if (be != null)
                    be.UpdateSource();
            }

            if (!canAcceptChanges)
            {
                saveChanges = false;
                return true;
            }

            switch (exitStrategy.ShowSaveChangesConfirmation(UC_WindowContext.IsDirty()))
            {
                case iBMessageBoxResult.Cancel:
                    saveChanges = false;
                    return false;
                case iBMessageBoxResult.No:
                    saveChanges = false;
                    return true;
                case iBMessageBoxResult.Yes:
                    saveChanges = true;
                    return true;
                default:
                    throw new InvalidOperationException(
                        "ShowSaveChangesConfirmation should return Yes, No, or Cancel");
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (e.Cancel)
                return;

            bool cancelClose = false;
            // OK means save without asking and Cancel means discard; only Unknown, set by Escape,
            // Alt+F4 or Close(Unknown), consults CanCloseWindow.
            bool saveChanges = CloseResult == DialogCloseResult.OK;

            if (CloseResult == DialogCloseResult.Unknown)
                cancelClose = !CanCloseWindow(out saveChanges);

            if (!cancelClose)
            {
                if (saveChanges)
                {
                    var lastFocusedElement = FocusManager.GetFocusedElement(this) as FrameworkElement;

                    isDirty = windowContent.IsDirty(); //*** This call is destructive ("is dirty" is reset after this call) DO NOT move it 
                    // Validation and saving both happen inside this call; cancelClose comes back
                    // true when either is refused.
                    ValidateBeforeClosing(lastFocusedElement, out cancelClose);

                    if (!cancelClose)
                        CloseResult = DialogCloseResult.OK; //*** DO NOT MOVE THIS
                }
                else
                {
                    // Raised only when the close goes ahead without saving, before CloseResult
                    // becomes Cancel.
                    if (OnCloseWithoutSave != null)
                        OnCloseWithoutSave(this, EventArgs.Empty);

                    CloseResult = DialogCloseResult.Cancel;
                }
            }
            e.Cancel = cancelClose;
        }

        private void uc_WindowContext_onCancel()
        {
            CloseResult = DialogCloseResult.Cancel;
            this.Close();
        }

        private void uc_WindowContext_onClose()
        {
            CloseResult = DialogCloseResult.OK;
            this.Close();

        }

        /// <summary>
        /// Lets callers choose the result: OK saves without asking, Cancel discards, and Unknown
        /// asks the exit strategy.
        /// </summary>
        public new void Close(DialogCloseResult closeResult)
        {
            CloseResult = closeResult;
            base.Close();
        }

        /// <summary>
        /// Invalid data is saved anyway if the exit strategy accepts it, and a SaveData exception
        /// is logged and blocks the close. When the close is blocked, any error message is shown
        /// and focus moves to the reported control, or else to the element focused before
        /// validation.
        /// </summary>
        private void ValidateBeforeClosing(FrameworkElement lastFocusedElement, out bool cancelClose)
        {
            cancelClose = false;

            string errorMessage;
            FrameworkElement elementToFocusOn;
            if (!ValidateContent(out elementToFocusOn, out errorMessage))
            {
                if (!exitStrategy.ShouldAcceptInvalidData(errorMessage))
                    cancelClose = true;
            }

            if (!cancelClose)
            {
                try
                {
                    windowContent.SaveData();
                }
                catch (Exception ex)
                {
                    iBLog.AddToLogger(LogLevels.Warning, "Failed to save data when closing dialog", ex); 
                    cancelClose = true;
                }
            }

            if (cancelClose)
            {
                if (!string.IsNullOrWhiteSpace(errorMessage))
                    iBMessageBox.ErrorMessage(errorMessage);

                UIFocusHelper.TryFocusElement(this, elementToFocusOn ?? lastFocusedElement, true);
            }
        }

        private bool ValidateContent(out FrameworkElement elementToFocusOn, out string errorMessage)
        {
            elementToFocusOn = null; 
            var btn = (windowContent as UserControl).FindChildOrContent<Button>(); // Makes sure the focus goes not to the context UserControl but to a child Button
            if (btn != null)
                btn.Focus();

            bool success = true;
            string controlName;
            if (!windowContent.IsSaveValid(out controlName, out errorMessage))
            {
                success = false;
                // controlName is looked up in the content's XAML name scope; a name that is not
                // found leaves elementToFocusOn null.
                if (!string.IsNullOrWhiteSpace(controlName) && windowContent is FrameworkElement)
                {
                    elementToFocusOn = (windowContent as FrameworkElement).FindName(controlName) as FrameworkElement;
                }
            }

            return success;
        }

        /// <summary>
        /// Asks the content to show its first error once the window has rendered; a missing
        /// implementation is logged and any other exception is ignored.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            try
            {
                windowContent.NavigateToError();
            }
            catch (Exception ce)
            {
                if (ce is NotImplementedException)
                {
                    iBLog.AddToLogger(ce, "NavigateToError is not implemented in: " + windowContent.GetTitle());
                }
            }
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            bool altState = Keyboard.Modifiers.HasFlag(ModifierKeys.Alt);
            // Unknown makes OnClosing ask the exit strategy whether to save, discard or stay open.
            if (e.Key == Key.Escape || (e.SystemKey == Key.F4 && altState))
            {
                CloseResult = DialogCloseResult.Unknown;
                this.Close();
                e.Handled = true;
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Default hook: attaching it returns a disposable whose action does nothing.
    /// </summary>
    class DoNothingHook : HookBase
    {
        protected override IDisposable AttachToTarget(object hookTarget)
        {
            return new TorriMex.Common.Utils.DisposalActionCaller(() => { });
        }
    }
}
