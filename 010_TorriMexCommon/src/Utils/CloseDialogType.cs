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
	}
}
