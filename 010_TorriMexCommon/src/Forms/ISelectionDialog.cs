using System;

namespace TorriMex.Common.Forms
{
	/// <summary>
	///   Defines an interface for selection dialogs
	/// </summary>
	public interface ISelectionDialog
	{
		/// <summary>
		///   Shows the actual dialog
		/// </summary>
		/// <returns> </returns>
		Nullable<bool> ShowDialog();

		/// <summary>
		///   Gets the selected item from the dialog
		/// </summary>
		object SelectedItem { get; }
	}
}
