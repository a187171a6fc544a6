using System;
using System.Windows;
using Torrimex.iBolt.Common.Controls.Windows;
using Torrimex.iBolt.Common.Resources;

namespace Torrimex.iBolt.Common.Controls
{
  /// <summary>
  /// Encapsulate all the <see cref="MessageBox">Message Box</see> facilities in <see cref="iBMessageBox"></see>.
  /// </summary>
  /// <remarks>
  /// The encapsulation is in order to
  /// <list type="">
  /// <item>provide a common and persistant view for the look and feel and</item>
  /// <item>provide a centralized access to display confirmation dialogs</item>
  /// </list></remarks>
  public class iBMessageBox
  {
    /// <summary>
    /// Displays a error message with OK button.
    /// </summary>
    public static iBMessageBoxResult ErrorMessage(string message)
    {
      // The raw WPF result is cast to iBMessageBoxResult, which relies on the two enums sharing
      // the same numeric values.
      return (iBMessageBoxResult)MessageBox.Show(message, Resource.ErrorMessageTitle, MessageBoxButton.OK, MessageBoxImage.Error);
    }

    /// <summary>
    /// Displays a error message with OK button.
    /// </summary>
    public static iBMessageBoxResult ErrorMessage(string message, Window parentWindow)
    {
      return (iBMessageBoxResult)MessageBox.Show(parentWindow, message, Resource.ErrorMessageTitle, MessageBoxButton.OK, MessageBoxImage.Error);
    }
    /// <summary>
    /// Displays a error message with OK and Cancel buttons.
    /// </summary>
    public static iBMessageBoxResult ErrorMessageOKCancel(string message)
    {
      return (iBMessageBoxResult)MessageBox.Show(message, Resource.ErrorMessageTitle, MessageBoxButton.OKCancel, MessageBoxImage.Error);
    }
    /// <summary >
    /// Displays a confirm message with Yes No and Cancel  buttons.
    /// </summary>
    public static iBMessageBoxResult ConfirmMessageYesNoCancel(string message)
    {
      // Cancel is the default, so pressing Enter on an unsaved-changes question neither saves nor
      // discards.
      return (iBMessageBoxResult)MessageBox.Show(message, Resource.ConfirmationMessageTitle, MessageBoxButton.YesNoCancel, MessageBoxImage.Warning, MessageBoxResult.Cancel);
    }

    /// <summary>
    /// Displays a confirm message with Yes and No buttons.
    /// </summary>
    public static iBMessageBoxResult ConfirmMessageYesNo(string message)
    {
      // Yes is the default answer, while the overload that takes defResult lets callers make No
      // the default for destructive questions.
      return (iBMessageBoxResult)MessageBox.Show(message, Resource.ConfirmationMessageTitle, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);
    }

    /// <summary>
    /// Displays a confirm message with Yes and No buttons and sets the owner to the given window.
    /// </summary>
    public static iBMessageBoxResult ConfirmMessageYesNo(string message, Window parentWindow)
    {
      return (iBMessageBoxResult)MessageBox.Show(parentWindow, message, Resource.ConfirmationMessageTitle, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);
    }

    /// <summary>
    /// Displays a confirm message with Yes and No buttons and the given default result.
    /// </summary>
    public static iBMessageBoxResult ConfirmMessageYesNo(string message, MessageBoxResult defResult)
    {
      return (iBMessageBoxResult)MessageBox.Show(message, Resource.ConfirmationMessageTitle, MessageBoxButton.YesNo, MessageBoxImage.Question, defResult);
    }


    /// <summary>
    /// Displays a confirm message with OK and Cancel buttons.
    /// </summary>
    public static iBMessageBoxResult ConfirmMessageOKCancel(string message)
    {
      // This overload has no explicit default result, so WPF picks the default button.
      return (iBMessageBoxResult)MessageBox.Show(message, Resource.ConfirmationMessageTitle, MessageBoxButton.OKCancel, MessageBoxImage.Warning);
    }

    /// <summary>
    /// Displays a confirm message with OK and Cancel buttons.
    /// </summary>
    public static iBMessageBoxResult ConfirmMessageOKCancel(string message, Window parentWindow)
    {
      return (iBMessageBoxResult)MessageBox.Show(parentWindow, message, Resource.ConfirmationMessageTitle, MessageBoxButton.OKCancel, MessageBoxImage.Warning);
    }

	  
	  /// <summary>
    /// Displays a message with OK buttons only.
    /// </summary>
    public static iBMessageBoxResult MessageOK(string message)
    {
      return (iBMessageBoxResult)MessageBox.Show(message, Resource.InformationMessageTitle, MessageBoxButton.OK, MessageBoxImage.Information);
    }

    /// <summary>
    /// Displays a message box with OK button that is modal to the given window with information in the title.
    /// </summary>
    public static iBMessageBoxResult MessageOK(string message, Window parentWindow)
    {
      return (iBMessageBoxResult)MessageBox.Show(parentWindow, message, Resource.InformationMessageTitle, MessageBoxButton.OK, MessageBoxImage.Information);
    }

	//ipc -StartConstLocEn-
	/// <summary>
	/// Displays a warning message box with an OK button
	/// </summary>
	/// <param name="message">Message to be displayed</param>
	/// <returns></returns>
	public static iBMessageBoxResult WarningMessageOK(String message)
	{
		return (iBMessageBoxResult)MessageBox.Show(message, Resource.WarningMessageTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
	}

	/// <summary>
	/// Displays a warning message box with yes and no buttons
	/// </summary>
	/// <param name="message">Message to be displayed</param>
	/// <returns></returns>
	public static iBMessageBoxResult WarningMessageYesNo(String message)
	{
		return (iBMessageBoxResult)MessageBox.Show(message, Resource.WarningMessageTitle, MessageBoxButton.YesNo, MessageBoxImage.Warning);
	}

	/// <summary>
	/// Displays a warning message box with OK button and Checkbox
	/// </summary>
	/// <param name="messageText">Message to be displayed</param>
	/// <param name="checkBoxText">Checkbox text</param>
	/// <returns>bool indicates if the checkbos is checked</returns>
	public static bool WarningMessageOkWithCheckBox(String messageText, String checkBoxText)
	{
		// The view model carries both the text and the checkbox state, which is read back after
		// the dialog closes.
		MessageBoxCheckBoxVm messageBoxCheckBoxVm = new MessageBoxCheckBoxVm(messageText, checkBoxText);

		MessageBoxCheckBox messageBoxCheckBox = new MessageBoxCheckBox(Resource.WarningMessageTitle, messageBoxCheckBoxVm);
		// OK on the view model is routed to the window's handler so that the dialog can close
		// itself.
		messageBoxCheckBoxVm.OnOk += messageBoxCheckBox.uc_WindowContext_Ok;

		StepWindowContainer stepWindowContainer = new StepWindowContainer(messageBoxCheckBox);
		// The owner is always the application's main window, so Application.Current and its
		// MainWindow must exist when this is called.
		stepWindowContainer.Owner = Application.Current.MainWindow;
		stepWindowContainer.ShowDialog();

		// Only the checkbox state is returned, and how the dialog was closed is not reported.
		return messageBoxCheckBoxVm.WarningCheckIsChecked;
	}
	//ipc -EndConstLocEn-
}
}
