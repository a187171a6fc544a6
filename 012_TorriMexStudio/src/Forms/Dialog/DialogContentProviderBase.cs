/*
 * Gives a dialog content provider a Cancel and an OK button, and maps dialog commands to
 * CommandResult values. Accept and pick return Result, cancel and close return Close, and anything
 * else returns Continue. Subclasses report unsaved state through DataIsDirty, which
 * HandleCloseCommand turns into a save prompt. Data throws until overridden. CanExecuteCommand
 * disables accept and pick in read-only mode.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Forms.Dialog
{
	/// <summary>
	/// Defines a base for all the models that contain a presenter and one ore two acceptance parts.
	/// The [accept and] cancel buttons behavior is considered.
	/// </summary>
    public class DialogContentProviderBase : PresenterBase, IDialogContentProvider
    {
		/// <summary>
		/// False here, so HandleCloseCommand closes without prompting unless a subclass reports
		/// changes.
		/// </summary>
		public virtual bool DataIsDirty
		{
			get { return false; }
		}

        public DialogContentProviderBase()
		{
		}

        public DialogContentProviderBase(Control contentPresenter, string title)
			: this(contentPresenter,title,true)
		{
		}

        public DialogContentProviderBase(Control contentPresenter, string title, bool assignDefaultAcceptButton)
        {
            ContentPresenter = contentPresenter;
            Title = title;
            // Cancel gets order int.MaxValue-1 and OK int.MaxValue-2, both docked right. Cancel is
            // always flagged isCancel, while assignDefaultAcceptButton decides whether OK is
            // flagged as the default button.
            ButtonsData =
                new List<DialogButtonData>
                    {
                        new DialogButtonData(int.MaxValue-1, DockSide.Right, Properties.Resources.Cancel_s, CommonCommands.CancelCommand, isCancel: true),
                        new DialogButtonData(int.MaxValue-2, DockSide.Right, Properties.Resources.Ok_s, CommonCommands.AcceptCommand, isDefault: assignDefaultAcceptButton),
                    };
        }

        /// <summary>
        /// Close and Cancel both map to Close; PickItemCommand is treated like Accept, so picking a
        /// row ends the dialog with a result.
        /// </summary>
        public virtual CommandResult ExecuteCommand(DialogWindow d, ICommand cmd)
        {
            if (cmd == CommonCommands.AcceptCommand ||
				cmd == CommonCommands.PickItemCommand)
                return CommandResult.Result;
            if (cmd == CommonCommands.CancelCommand)
                return CommandResult.Close;
            if (cmd == CommonCommands.CloseCommand)
                return CommandResult.Close;
            return CommandResult.Continue;
        }

        /// <summary>
        /// Returns Close directly when nothing is dirty. Otherwise the prompt maps Yes to Result
        /// (save as if accepted), No to Close (discard), and Cancel to Continue (keep the dialog
        /// open). Any other box result leaves Close.
        /// </summary>
        protected CommandResult HandleCloseCommand()
        {
            CommandResult result = CommandResult.Close;
            if (DataIsDirty)
            {
                MessageBoxResult resultBox = MgMessageBox.ConfirmationBoxYesNoCancel(Properties.Resources.ConfirmSaveChanges_s);
                switch (resultBox)
                {
                    case MessageBoxResult.Yes:
                        result = CommandResult.Result;
                        break;
                    case MessageBoxResult.No:
                        result = CommandResult.Close;
                        break;
                    case MessageBoxResult.Cancel:
                        result = CommandResult.Continue;
                        break;
                    default:
                        break;
                }
            }

            return result;
        }

		public bool CanExecuteCommand(ICommand cmd)
		{
			// Only accept and pick are blocked in read-only mode; cancel and close stay available
			// so the dialog can still be dismissed.
			if (IsInReadOnlyMode)
				if (cmd == CommonCommands.PickItemCommand ||
					cmd == CommonCommands.AcceptCommand)
					return false;

			return true;
		}

        /// <summary>
        /// Assigned only by the constructors; the parameterless constructor leaves
        /// ContentPresenter, Title and ButtonsData null.
        /// </summary>
        public virtual Control ContentPresenter { get; private set; }
        public List<DialogButtonData> ButtonsData { get; set; }
        public Size PreferredSize { get; set; }
        public Size PreferredMinimumSize { get; set; }
        public CallDefaultButtonCommandDelegate CallDefaultButtonCommand { get; set; }

		public virtual string Title { get; private set; }
		
		/// <summary>
		/// Providers whose dialogs return a value must override Data, or reading it throws
		/// NotSupportedException.
		/// </summary>
		public virtual object Data
        {
            get { throw new System.NotSupportedException(); }
        }

        /// <summary>
        /// Does nothing in this class.
        /// </summary>
        public void PrepareToShowDialog()
        {
        }
    }
}
