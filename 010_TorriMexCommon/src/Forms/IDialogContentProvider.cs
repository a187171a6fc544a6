using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TorriMex.Common.Forms
{
	/// <summary>
	///   Specifies an interface for controls which are hosting reusable content which should be presented inside a dialog.
	/// </summary>
	public interface IDialogContentProvider
	{
		/// <summary>
		/// Gets called by the dialog before it is displayed. Use this method to initialize anything if necessary.
		/// </summary>
		void PrepareToShowDialog();

		/// <summary>
		///   Gets or sets a list of <see cref="DialogButtonData" /> objects which specify how the OK & Cancel button should look like.
		/// </summary>
		List<DialogButtonData> ButtonsData { get; set; }

        /// <summary>
        /// Gets or sets a delegate provided by the dialog window which can be called by the dialog content
        /// to invoke the default button related command (typically close ok) and hanlde result.
        /// </summary>
        CallDefaultButtonCommandDelegate CallDefaultButtonCommand { get; set; }

		/// <summary>
		///   Gets a reference to the container element which hosts the dialog content. Should be the outermost element contained in the provider.
		/// </summary>
		Control ContentPresenter { get; }

		/// <summary>
		///   Gets an object containing any data the content provider can return.
		/// </summary>
		object Data { get; }

		/// <summary>
		///   Gets or sets the desired preffered Size of the control.
		/// </summary>
		Size PreferredSize { get; set; }

		/// <summary>
		///   Gets or sets the desired preffered minimum Size of the control.
		/// </summary>
		Size PreferredMinimumSize { get; set; }

		/// <summary>
		///   Gets the provider's title.
		/// </summary>
		string Title { get; }

		/// <summary>
		///   Gets a value indicating whether the content provider can execute the specified command.
		///   Usually this is called by a button, and this method should return true if a call to
		///   ExecuteCommand would return CommandResult.CloseOK.
		/// </summary>
		/// <param name="cmd"> </param>
		/// <returns> </returns>
		bool CanExecuteCommand(ICommand cmd);

		/// <summary>
		///   Requests the specified command to be executed within the content of the provider.
		/// </summary>
		/// <param name="cmd"> An ICommand to execute </param>
		/// <param name="d"> A DialogWindow object which hosts the IDialogContentProvider object. </param>
		/// <returns> </returns>
		CommandResult ExecuteCommand(DialogWindow d, ICommand cmd);
	}
}
