/*
 * Makes a pick list dialog editable and revertible by tying the revert hooks of
 * RevertibleDialogContentProvider to a native state snapshot kept by StudioDllWrapper under the
 * element manager's handle: save takes the snapshot, rollback restores it, commit drops it. Before
 * proceeding it asks the native side to save the file, and after a commit that changed anything it
 * clears the font cache and commits a designer transaction so the hosting form picks up the
 * change.
 */
using System;
using System.ComponentModel.Design;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;
using Utils = TorriMex.Studio.Utils;

namespace TorriMex.Studio.Forms.Dialog
{
	public class EditableDialogContentProvider : RevertibleDialogContentProvider
	{
		private IServiceProvider provider;

		public const string TransactionName = "Update refreshable property";
		private String settingFilePath = "";
        public EditableDialogContentProvider(IDialogContentProvider contentProvider, bool addCreateButton, IServiceProvider provider)
			: base(contentProvider)
		{
			this.provider = provider;
			var presenter = contentProvider.ContentPresenter as PresenterBase;
			if (addCreateButton && presenter != null)
			{
				// These buttons are added only when requested and the presenter is a
				// PresenterBase; they are bound to the commands EditablePicklistPresenter handles.
				ButtonsData.Add(new DialogButtonData(2147483642, DockSide.Left, Resources.Create_s, CommonCommands.CreateItemCommand));
				ButtonsData.Add(new DialogButtonData(2147483643, DockSide.Left, Resources.Modify_s, CommonCommands.ModifyCommand));
				ButtonsData.Add(new DialogButtonData(2147483644, DockSide.Left, Resources.Delete_s, CommonCommands.DeleteCommand));
			}
			// Clearing the flag here makes ContentWasModified report only edits made after the
			// dialog opened.
			GetPresenter().MultipleElementManagerViewModel.MultipleElementManager.IsDirty = false;
		}

		protected override bool ContentWasModified
		{
			get { return GetPresenter().MultipleElementManagerViewModel.MultipleElementManager.IsDirty; }
		}

		protected override void CommitStateChanges()
		{
			// The snapshot is dropped first; the refresh then reads IsDirty to decide whether the
			// form needs updating.
			StudioDllWrapper.Instance.StateDrop(GetHandle());
			RefreshFormAfterPropertyChanged();
		}

		protected override void EnsureStateConsistency()
		{
		}

		protected override void RollbackStateChanges()
		{
			StudioDllWrapper.Instance.StateRestore(GetHandle());
		}

		protected override void SaveCurrentState()
		{
			StudioDllWrapper.Instance.StateSave(GetHandle(), false);
		}

		protected override void CancelCurrentEdit()
		{
			base.CancelCurrentEdit();
			((PickListWithDescription.PickListWithDescription)ContentPresenter).PickListPresenter.CanceEditItems();
		}

		private MultipleElementsManagerPresenterBase GetPresenter()
		{
			return ((PickListWithDescription.PickListWithDescription)ContentPresenter).PickListPresenter;
		}

		private int GetHandle()
		{
			return GetPresenter().MultipleElementManagerViewModel.MultipleElementManager.Handle;
		}

		protected override bool CanProceed()
		{
			IntPtr ptr;
			bool shouldProceed = StudioDllWrapper.Instance.TryToSaveFile(GetHandle(), out ptr);
			// The returned pointer is converted and kept so ShowCommitError can append the file
			// path to its message.
			settingFilePath = MarshalObject.UnmarshalAndFreeAnsi(ptr);
			return shouldProceed;
		}

		protected override void ShowCommitError()
		{
			MgMessageBox.ErrorBox(Resources.FailedToSave + settingFilePath);
		}

		public void RefreshFormAfterPropertyChanged()
		{
			// Nothing happens unless the manager is dirty, a service provider was given and it
			// offers an IDesignerHost.
			if (ContentWasModified)
			{
				if (provider != null)
				{
					var host = (IDesignerHost)provider.GetService(typeof(IDesignerHost));
					if (host != null)
					{
						StudioFontsCache.GetInstance().Clear();
						// Committing an empty named transaction raises the host's
						// transaction-closed notifications, after the font cache was cleared.
						host.CreateTransaction(TransactionName).Commit();
					}
				}
			}
		}

	}
}
