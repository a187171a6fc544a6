/*
 * Hosts a Windows Forms text box or rich text box inside a WPF presenter used as a text-editing
 * dialog. A user object supplies the initial data, the edited data and validation.
 * TextUIEditorContentProvider wraps the editor in a dialog with Cancel and OK buttons and decides
 * the command result. It uses a commit flag to turn a repeated OK into a cancel and rolls back
 * when validation reports an error.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using log4net;

using TorriMex.Common.Controls;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog;
using UserControl = System.Windows.Controls.UserControl;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using RichTextBox = System.Windows.Forms.RichTextBox;
using TextBox = System.Windows.Forms.TextBox;
using TorriMex.Studio.Properties;
using System.Globalization;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors.TextUIEditors
{
    public partial class TextUIEditor : PresenterBase
    {
        public static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private ITextUIEditorUser textUIEditorUser;
        /// <summary>
        /// Static, so it is shared by every instance, and each constructor replaces it.
        /// HandleLoadedEvent and OnKeyDown read this shared value rather than a per-instance one.
        /// </summary>
        private static System.Windows.Forms.Control hostChild;
        /// <summary>
        /// Static and overwritten by each constructor with the first merged dictionary.
        /// </summary>
        private static System.Windows.ResourceDictionary resourceDictionary;

        /// <summary>
        /// Set only on the right-to-left path and left null otherwise.
        /// </summary>
        public InputLanguage originalInputLanguage;

        public ITextUIEditorUser TextUIEditorUser
        {
            get { return textUIEditorUser; }
        }

        public static System.Windows.ResourceDictionary ResourceDictionary
        {
            get { return resourceDictionary; }
            set { resourceDictionary = value; }
        }

        public static System.Windows.Forms.Control HostChild
        {
            get { return hostChild; }
        }

        public TextUIEditor(ITextUIEditorUser textUIEditorUser, System.Windows.Forms.Control hostChild)
        {
            // The static host is replaced before anything else, so the code below works on this
            // editor's host.
            TextUIEditor.hostChild = hostChild;
            UIUtils.AddDictionary(this, "pack://application:,,,/TorriMex.Studio;component/Property/PropertiesViewModels/UIEditors/TextUIEditors/TextUIEditorDataTemplate.xaml");
            // Relies on AddDictionary having placed the template dictionary at index 0 of the
            // merged dictionaries.
            resourceDictionary = Resources.MergedDictionaries[0];

            this.textUIEditorUser = textUIEditorUser;
            // Runs after the dictionary is merged, so the template resources are available when
            // the XAML content is built.
            InitializeComponent();

            // For right-to-left users the host is flipped to right-to-left, and the current
            // keyboard language is saved. The language is then switched to the he-IL layout, but
            // only if it is not already active.
            if (textUIEditorUser.IsRightToLeft())
            {
                hostChild.RightToLeft = RightToLeft.Yes;
                originalInputLanguage = System.Windows.Forms.InputLanguage.CurrentInputLanguage;
                System.Windows.Forms.InputLanguage hebLanguage = System.Windows.Forms.InputLanguage.FromCulture(new CultureInfo("he-IL")); //Hebrew
                if (originalInputLanguage != hebLanguage)
                {
                    System.Windows.Forms.InputLanguage.CurrentInputLanguage = hebLanguage;
                }
            }
        }

        protected override void HandleLoadedEvent()
        {
            // Only a rich text box is loaded here, with the initial data converted to a string and
            // used as RTF. A plain text box is not filled by this method.
            if (HostChild is RichTextBox)
            {
                ((RichTextBox)HostChild).Rtf = textUIEditorUser.GetInitialData().ToString();
                //select all text after load, so the value gets rewritten in the rtf as utf8 with \u notation
                ((RichTextBox)HostChild).SelectAll();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The Control modifier is read through Windows Forms ModifierKeys, not WPF keyboard
            // state.
            if ((System.Windows.Forms.Control.ModifierKeys & Keys.Control) != 0)
            {
                // With Control held, other keys are neither handled here nor passed to the base.
                // Ctrl+A on a single-line text box is ignored in the same way.
                if (e.Key == Key.H || e.Key == Key.J || e.Key == Key.Delete)
                {
                    //don't do anything if ignoring those shortcuts; mark the event as handled so that other controls
                    //don't process it either
                    e.Handled = true;
                }
                else if (e.Key == Key.A && HostChild is TextBox && ((TextBox)HostChild).Multiline)
                {
                    //apparently, by handling the ctrl+a keydown event, the Forms textbox doesn't natively know how
                    //to select all text, so we do this manually.
                    ((TextBox)HostChild).Select(0, ((TextBox)HostChild).Text.Length);
                }
            }
            else
            {
                // Only keys pressed without Control reach the base handler.
                base.OnKeyDown(e);
            }
        }

        /// <summary>
        /// Data, validation and initial data are all delegated unchanged to the user object.
        /// </summary>
        public object GetData()
        {
            return textUIEditorUser.GetData();
        }

        public CommandResult CheckIfTextIsValid(CommandResult commandResult)
        {
            return textUIEditorUser.CheckIfTextIsValid(commandResult);
        }

        public object GetInitialData()
        {
            return textUIEditorUser.GetInitialData();
        }
    }
    /// <summary>
    /// Adapts a TextUIEditor to the revertible dialog framework. It keeps a snapshot of the initial
    /// data to detect modification and tracks whether changes were committed.
    /// </summary>
    internal class TextUIEditorContentProvider : RevertibleDialogContentProvider
    {
        private TextUIEditor editor;
        /// <summary>
        /// Snapshot taken at construction, compared against live Data in ContentWasModified.
        /// </summary>
        private Object oldData;

        /// <summary>
        /// Set by CommitStateChanges and cleared by RollbackStateChanges. ExecuteCommand reads it
        /// to reject a second completion.
        /// </summary>
        private bool changesCommitted;

        public TextUIEditorContentProvider(TextUIEditor editor, IDialogContentProvider wrappedProvider)
            : base(wrappedProvider)
        {
            this.editor = editor;
            this.oldData = editor.GetInitialData();
            //Define the 2 buttons to work w/DialogContent
            this.ButtonsData = new List<DialogButtonData>();
            // Cancel is added first, so ButtonsData[0] is Cancel, and its parameter is set to
            // CloseDialogType.Cancel. OK gets the accept command and a value one lower than
            // Cancel's.
            ButtonsData.Add(new DialogButtonData(int.MaxValue - 1, DockSide.Right, Resources.Cancel_s, CommonCommands.CancelCommand, true, false, false));
            ButtonsData[0].CommandParameter = CloseDialogType.Cancel;
            ButtonsData.Add(new DialogButtonData(int.MaxValue - 2, DockSide.Right, Resources.Ok_s, CommonCommands.AcceptCommand, false, false, false));
        }

        public override System.Windows.Controls.Control ContentPresenter
        {
            get { return editor; }
        }

        /// <summary>
        /// Read live from the editor on each access, not cached.
        /// </summary>
        public override Object Data
        {
            get { return editor.GetData(); }
        }

        /// <summary>
        /// Escape sends CancelAll rather than the Cancel button's parameter, and marks the key
        /// handled. All other keys pass through untouched.
        /// </summary>
        public override void ContentPresenter_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Escape:
                    CommonCommands.CancelCommand.Execute(CloseDialogType.CancelAll, ContentPresenter);
                    e.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// Every command is always allowed.
        /// </summary>
        public override bool CanExecuteCommand(ICommand cmd)
        {
            return true;
        }

        /// <summary>
        /// Trace: the base runs the command first. A Completed result after a commit becomes
        /// Cancel. The result is then passed to the user's validation, which may change it. An
        /// Error result clears the commit flag. For example, OK after a commit gives Completed,
        /// which becomes Cancel, and validation sees Cancel.
        /// </summary>
        public override CommandResult ExecuteCommand(DialogWindow d, ICommand cmd)
        {
            //'Wrapped' OnExecuteCommand is supposed to return CommandResult.Completed, otherwise it's an error.
            CommandResult result = base.ExecuteCommand(d, cmd);

            // When computer is slow, and the user presses OK too fast, it could be that the update to the data
            // had not completed. So we override it.
            if (changesCommitted && result == CommandResult.Completed)
                result = CommandResult.Cancel;

            result = CheckIfTextIsValid(result);

            if (result == CommandResult.Error)
                RollbackStateChanges();

            return result;
        }


        private CommandResult CheckIfTextIsValid(CommandResult result)
        {
            return editor.CheckIfTextIsValid(result);
        }

        protected override bool ContentWasModified
        {
            get
            {
                // Uses Equals on the current data against the snapshot, so a value changed and
                // then restored counts as unmodified.
                return !Data.Equals(oldData);
            }
        }

        protected override void CommitStateChanges()
        {
            changesCommitted = true;
        }

        /// <summary>
        /// No state is saved or checked, so rolling back only resets the commit flag.
        /// </summary>
        protected override void EnsureStateConsistency()
        {
        }

        protected override void RollbackStateChanges()
        {
            changesCommitted = false;
        }

        protected override void SaveCurrentState()
        {
        }
    }
}
