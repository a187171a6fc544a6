using System.Windows;

namespace TorriMex.Common.Utils
{
	/// <summary>
	/// Possible ways to close a dialog.
	/// </summary>
	public enum CloseDialogType
	{
		/// <summary>
		/// Closes a dialog with the possibility to save modifications
		/// </summary>
		CloseWithSave,

		/// <summary>
		/// Force close of the dialog without asking for modifications.
		/// </summary>
		CloseWithoutSave,

		/// <summary>
		/// Shows a confirmation dialog of it's modified. If not modified cancel.
		/// </summary>
		ShowConfirmationDialog,

		// The ways the dialogs of the studio are closed.

		/// <summary>
		/// Cancel of the dialog.
		/// </summary>
		Cancel,

		/// <summary>
		/// Cancel of this dialog and of the dialogs it was opened from.
		/// </summary>
		CancelAll,
		AllCancel = CancelAll,

		/// <summary>
		/// Closed by the Escape key.
		/// </summary>
		Escape,

		/// <summary>
		/// Close without any action.
		/// </summary>
		NoAction,

		/// <summary>
		/// Close that applies the changes.
		/// </summary>
		ApplyChanges,

		/// <summary>
		/// Close in order to create a new item.
		/// </summary>
		CreateNew,

		/// <summary>
		/// Close back to the dialog this one was opened from.
		/// </summary>
		BackClose,

		/// <summary>
		/// Close requested by the dialog's owner.
		/// </summary>
		HighLevelClose,

		/// <summary>
		/// Forced close, without asking for modifications.
		/// </summary>
		ForceClose = CloseWithoutSave,

		/// <summary>
		/// Close not initiated by the user.
		/// </summary>
		NonUserInitiated,
	}
}
