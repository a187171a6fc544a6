using System.Windows;
using Torrimex.iBolt.Common.Resources;

namespace Torrimex.iBolt.Common.Controls.Windows
{
  /// <summary>
  /// Provides methods allowing to ask user for additional confirmation before closing dialog
  /// Default behavior can be overriden for certain window by passing custom IDialogExitStrategy to constructor of WindowContainer
  /// </summary>
  public class DefaultExitStrategy : IDialogExitStrategy
  {
    /// <summary>
    /// Asks user whether unsaved changes should be saved. Shows cancel button in the question.  
    /// </summary>
    /// <param name="contentIsDirty">ViewModel-dirty indicator</param>
    /// <returns>'Cancel' if Cancel button was pressed, 'Yes' for saving, 'No' for discarding</returns>
    public virtual iBMessageBoxResult ShowSaveChangesConfirmation(bool contentIsDirty)
    {
            // Clean content returns No without prompting, which callers treat as closing with
            // nothing to save.
            return contentIsDirty
            ? iBMessageBox.ConfirmMessageYesNoCancel(Resource.ConfirmSaveChanges)
			: iBMessageBoxResult.No;
    }
    /// <summary>
    /// Asks if invalid data should be accepted
    /// </summary>
    /// <param name="errorMsg">error message specifying which data is invalid</param>
    /// <returns>false</returns>
    public virtual bool ShouldAcceptInvalidData(string errorMsg)
    {
      // Invalid data is always rejected.
      return false;
    }
  }
}
