namespace TorriMex.Common.Forms {
	/// <summary>
	/// Returned by IDialogContentProvider.ExecuteCommand to tell the dialog whether it should
	/// close.
	/// </summary>
	public enum CommandResult {
		/// <summary>
		///   Select and close the dialog
		/// </summary>
		CloseOK,

		/// <summary>
		///   Dismiss the dialog without changes
		/// </summary>
		CloseCancel,

		/// <summary>
		///   Prevent that the dialog is closed   
		/// </summary>
		DoNotClose,
	}
}
