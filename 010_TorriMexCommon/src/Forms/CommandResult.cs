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

		// The names the content providers return, by what they ask of the dialog.

		/// <summary>
		///   Close the dialog as accepted (CloseOK)
		/// </summary>
		Accepted = CloseOK, AcceptWasExecuted = CloseOK, CloseOk = CloseOK, OK = CloseOK, Ok = CloseOK,
		OKAfterCommit = CloseOK, OKCommitClose = CloseOK, CloseDialogYes = CloseOK, Completed = CloseOK,
		Done = CloseOK, ExecuteAndClose = CloseOK, ShouldCloseDialog = CloseOK, HOST_SHOULD_CLOSE = CloseOK,
		Result = CloseOK, Normal = CloseOK, Pass = CloseOK, HandledClose = CloseOK,

		/// <summary>
		///   Close the dialog without accepting (CloseCancel)
		/// </summary>
		Cancel = CloseCancel, CancelWasExecuted = CloseCancel, CloseDialogNo = CloseCancel, Close = CloseCancel,
		Closed = CloseCancel, CloseWizard = CloseCancel,

		/// <summary>
		///   Keep the dialog open (DoNotClose)
		/// </summary>
		AcceptWasPrevented = DoNotClose, Continue = DoNotClose, NotExecuted = DoNotClose, NotHandled = DoNotClose,
		Ignored = DoNotClose, Executed = DoNotClose, PERFORMED = DoNotClose, WizardActionPerformed = DoNotClose,
		MarkedAsExecuted = DoNotClose, Custom = DoNotClose, Abort = DoNotClose, Error = DoNotClose,
	}
}
