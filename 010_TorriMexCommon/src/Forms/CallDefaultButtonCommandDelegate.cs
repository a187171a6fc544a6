namespace TorriMex.Common.Forms {
	/// <summary>
	/// Specifies a delegate which will be called by an IDialogContentProvider
	/// to request the dialog to invoke the action of the default button of the dialog.
	/// </summary>
	public delegate void CallDefaultButtonCommandDelegate();
}
