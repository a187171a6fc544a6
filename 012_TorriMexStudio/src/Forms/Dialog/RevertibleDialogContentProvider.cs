/*
 * Wraps another content provider so that edits in a dialog can be kept or reverted on close.
 * PrepareToShowDialog hooks the key and command handlers and snapshots state through
 * SaveCurrentState. ExecuteCommand then decides, on close or accept, whether to commit, roll back,
 * prompt or keep the dialog open. Dispose unhooks the handlers and calls EnsureStateConsistency.
 * The shared closeDialogType is set from each CancelCommand parameter: Cancel buttons send
 * ForceClose, while Escape sends BackClose. Subclasses supply the state hooks and may refine
 * CanProceed, ShowCommitError and CancelEdit.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Picture;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors.TextUIEditors;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Forms.Dialog
{
	public abstract class RevertibleDialogContentProvider : DialogContentProviderWrapper, IDisposable
	{
		/// <summary>
		/// When set, closing commits the pending edit and saves state without asking the user.
		/// </summary>
		protected bool forceSaveChanges = false;

		/// <summary>
		/// Stays BackClose until a CancelCommand arrives; OnCommandExecuted casts that command's
		/// parameter, so every CancelCommand routed here must carry a CloseDialogType.
		/// </summary>
		protected CloseDialogType closeDialogType = CloseDialogType.BackClose;

		/// <summary>
		/// Command target for commit checks; it is recomputed at each ExecuteCommand and stays null
		/// whenever keyboard focus is set.
		/// </summary>
		IInputElement target;
		/// <summary>
		/// Override this method in order to return if any item has been modified
		/// </summary>
		/// <returns></returns>
		protected abstract bool ContentWasModified { get; }

		/// <summary>
		/// Abstract hooks: commit or roll back the state captured by SaveCurrentState, which
		/// PrepareToShowDialog calls; Dispose calls EnsureStateConsistency.
		/// </summary>
		protected abstract void CommitStateChanges();

		protected abstract void EnsureStateConsistency();

		protected abstract void RollbackStateChanges();

		protected abstract void SaveCurrentState();

		public RevertibleDialogContentProvider(IDialogContentProvider wrappedProvider)
			: base(wrappedProvider)
		{
			// Marking Cancel buttons ForceClose sends them down ExecuteCommand's no-prompt path,
			// which cancels the edit and rolls back any changes.
			foreach (var buttonData in wrappedProvider.ButtonsData)
			{
				if (buttonData.command == CommonCommands.CancelCommand)
					buttonData.CommandParameter = CloseDialogType.ForceClose;
			}
			KeyDownWasPressed = false;

		}

		/// <summary>
		/// A subclass returning true makes the key handler ignore every key except those from combo
		/// box items, which are already skipped.
		/// </summary>
		protected virtual bool BlockKeyDownHandling
		{
			get { return false; }
		}

		private bool IsDisposed { get; set; }

		/// <summary>
		/// The guard makes repeated calls harmless; it undoes the subscriptions made in
		/// PrepareToShowDialog before the wrapped provider is disposed.
		/// </summary>
		public override void Dispose()
		{
			if (!IsDisposed)
			{ 
				ContentPresenter.PreviewKeyDown -= ContentPresenter_PreviewKeyDown;
				CommandManager.RemovePreviewExecutedHandler(ContentPresenter, OnCommandExecuted);
				EnsureStateConsistency();
				base.Dispose();

				IsDisposed = true;
			}
		}

		public override CommandResult ExecuteCommand(DialogWindow d, ICommand cmd)
		{
			// The base result decides the branch. Close leads to commit, prompt or rollback;
			// Result leads to commit or stay open.
			CommandResult dialogResult = base.ExecuteCommand(d,cmd);
			bool executed;
			bool isSuccessful;
			
			target = null;
			if (Keyboard.FocusedElement == null)
			{
				target = FocusManager.GetFocusedElement(d);
			}

			if (dialogResult == CommandResult.Close)
			{
				bool proceed = true;
				// Example: Escape after a change (BackClose, edit committed fine) prompts the
				// user. Yes commits, No rolls back, Cancel keeps the dialog open. A Cancel button
				// click (ForceClose) cancels the edit and then rolls back if modified, else
				// commits, with no prompt. HighLevelClose forces the edit commit and saves state
				// without asking.
				bool forcedCancel = closeDialogType == CloseDialogType.BackClose ||
									closeDialogType == CloseDialogType.HighLevelClose;
				if (forceSaveChanges ||
					forcedCancel)
				{
					bool forcedCommit = (closeDialogType == CloseDialogType.HighLevelClose);
					CommitCurrentEdit(forcedCommit, false, out executed, out isSuccessful);
					// A commit that was not executed, or that was forced, still lets the close go
					// ahead even when it failed.
					proceed = !executed || isSuccessful || forcedCommit;
				}
				else
				{
					CancelEdit(ref proceed);
				}

				if (forceSaveChanges || 
					(ContentWasModified || !proceed) &&
					(closeDialogType == CloseDialogType.BackClose || 
					 closeDialogType == CloseDialogType.HighLevelClose))
				{
					if (proceed)
					{
						if (!forceSaveChanges &&
							closeDialogType == CloseDialogType.BackClose)
						{
							proceed = ConfirmClosingDialog();
						}
						else
						{
							CommitStateChanges();
						}
					}

					if (!proceed)
					{
						// Returning Continue keeps the dialog open, and ResumeEditing puts the
						// user back into the editor.
						dialogResult = CommandResult.Continue;
						ResumeEditing();
					}
				}
				else 
				{
					if (ContentWasModified)
					{
						RollbackStateChanges();
					}
					else
					{
						CommitStateChanges();
					}
				}
			}
			else if (dialogResult == CommandResult.Result)
			{
				// Forced commit; the accept flag is true only for Accept or PickItem. A failed
				// commit, or a modified state that CanProceed rejects, keeps the dialog open.
				CommitCurrentEdit(true, cmd.Equals(CommonCommands.AcceptCommand) || cmd.Equals(CommonCommands.PickItemCommand), out executed, out isSuccessful);
				if (executed && !isSuccessful)
				{
					dialogResult = CommandResult.Continue;
					ResumeEditing();
				}
				else
				{
					if (ContentWasModified && !CanProceed())
					{
						ShowCommitError();
						ResumeEditing();
						dialogResult = CommandResult.Continue;
					}
					else
					{
						CommitStateChanges();
					}
				}
			}

			return dialogResult;
		}

		/// <summary>
		/// The base ignores canClose and only cancels the current edit.
		/// </summary>
		protected virtual void CancelEdit(ref bool canClose)
		{
			CancelCurrentEdit();
		}

		protected virtual bool CanProceed() { return true; }

		public override void PrepareToShowDialog()
		{
			base.PrepareToShowDialog();
			ContentPresenter.PreviewKeyDown += ContentPresenter_PreviewKeyDown;
			CommandManager.AddPreviewExecutedHandler(ContentPresenter, OnCommandExecuted);
			SaveCurrentState();
		}

		protected virtual void CancelCurrentEdit()
		{
			CommonCommands.CancelEditCommand.Execute(null, null);
		}

		/// <summary>
		/// Reports whether a commit was attempted and whether it succeeded. When CommitEditCommand
		/// can run on target, success also needs AcceptCommand to be executable; on failure,
		/// editing resumes. Otherwise, editable placement, picture and text editors count as
		/// executed, with success meaning AcceptCommand can run. Any other presenter reports
		/// neither. ContentPresenter must be a PresenterBase.
		/// </summary>
		protected void CommitCurrentEdit(bool forced, bool triggeredByAcceptCommand, out bool executed, out bool isSuccessful)
		{
			executed = false;
			isSuccessful = false;
			var commandParameter = new CommitEditCommandParameters { Forced = forced, TriggeredByAcceptCommand = triggeredByAcceptCommand };
			if (CommonCommands.CommitEditCommand.CanExecute(commandParameter, target))
			{
				CommonCommands.CommitEditCommand.Execute(commandParameter, target);
                executed = true;
                isSuccessful = commandParameter.IsSuccessful;
                if (isSuccessful && CommonCommands.AcceptCommand.CanExecute(null, target))
                {
                    isSuccessful = true;
                }
				else
				{
				    isSuccessful = false;
				    ResumeEditing();
				}
			}
			else
			{
				if (!((PresenterBase)ContentPresenter).IsInReadOnlyMode)
				{
					if (ContentPresenter is PlacementEditor ||
						ContentPresenter is PictureEditor ||
						ContentPresenter is TextUIEditor)
					{
						if (CommonCommands.AcceptCommand.CanExecute(null, target))
						{
							isSuccessful = true;
						}
						executed = true;
					}
				}
			}
		}

		/// <summary>
		/// Returns true when the dialog may close. Yes commits, unless CanProceed fails, in which
		/// case the error is shown and the dialog stays open. No rolls back, and Cancel stays open.
		/// Yes is the box's default, and any other box result lets the dialog close.
		/// </summary>
		bool ConfirmClosingDialog()
		{
			bool continueEditing = true;
			switch (MgMessageBox.ConfirmationBoxYesNoCancel(Resources.ConfirmSaveChanges_s, MessageBoxResult.Yes))
			{
				case MessageBoxResult.Yes:
					{
						if (CanProceed())
							CommitStateChanges();
						else
						{
							ShowCommitError();
							continueEditing = false;
						}
					}
					break;
				case MessageBoxResult.No:
					{
						RollbackStateChanges();
					}
					break;
				case MessageBoxResult.Cancel:
					{
						continueEditing = false;
					}
					break;
			}
			return continueEditing;
		}

		protected virtual void ShowCommitError()
		{
		}

		/// <summary>
		/// Insert is counted with the cursor keys so that it does not mark the content as typed
		/// into.
		/// </summary>
		bool IsNavigationKey(Key key)
		{
			bool isNavigationKey = false;
			switch (key)
			{
				case Key.PageUp:
				case Key.PageDown:
				case Key.End:
				case Key.Home:
				case Key.Left:
				case Key.Up:
				case Key.Right:
				case Key.Down:
				case Key.Insert:
					isNavigationKey = true;
					break;
			}
			return isNavigationKey;
		}

		/// <summary>
		/// Enter commits the current edit and accepts when that succeeds. Escape commits the edit
		/// and cancels with BackClose when that succeeds. If there was nothing to commit but the
		/// content changed, Escape still cancels with BackClose so ExecuteCommand can prompt. Other
		/// non-navigation keys in an editable presenter set KeyDownWasPressed.
		/// </summary>
		public virtual void ContentPresenter_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.OriginalSource is ComboBoxItem)
			{
				// For any combobox that handles the escape key
				return;
			}
			if (BlockKeyDownHandling)
				return;
			bool executed;
			bool isSuccessful;

			switch (e.Key)
			{
				case Key.Enter:
					CommitCurrentEdit(false, false, out executed, out isSuccessful);
					if (executed)
					{
						e.Handled = true;
						if (isSuccessful)
						{
							CommonCommands.AcceptCommand.Execute(null, null);
						}
					}
					break;
				case Key.Escape:
					CommitCurrentEdit(false, false, out executed, out isSuccessful);
					if (executed)
					{
						e.Handled = true;
						if (isSuccessful)
						{
							CommonCommands.CancelCommand.Execute(CloseDialogType.BackClose, null);
						}
					}
					else if (ContentWasModified)
					{
						CommonCommands.CancelCommand.Execute(CloseDialogType.BackClose, null);
						e.Handled = true;
					}
					break;
				default:
					if (!((PresenterBase)ContentPresenter).IsInReadOnlyMode &&
								!IsNavigationKey(e.Key))
					{
						KeyDownWasPressed = true;
					}
					break;
			}
		}

		void OnCommandExecuted(object sender, ExecutedRoutedEventArgs commandArgs)
		{
			if (commandArgs.Command == CommonCommands.CancelCommand)
			{
				// This is the only place closeDialogType changes after construction, so
				// ExecuteCommand sees the type carried by the latest CancelCommand.
				closeDialogType = (CloseDialogType)commandArgs.Parameter;
			}
		}

		void ResumeEditing()
		{
			// Runs synchronously on the presenter's dispatcher at Loaded priority, and only when
			// ResumeEditCommand can execute.
			ContentPresenter.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Loaded, 
				new Action(()=>
					{
						if (CommonCommands.ResumeEditCommand.CanExecute(null, null))
						{
							CommonCommands.ResumeEditCommand.Execute(null, null);
						}
					}));		
		}
		
		public bool KeyDownWasPressed { get; set; }
	}
}
