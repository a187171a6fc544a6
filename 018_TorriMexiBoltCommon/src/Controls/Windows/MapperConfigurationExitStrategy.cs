using System.Windows;
using Torrimex.iBolt.Common.Resources;

namespace Torrimex.iBolt.Common.Controls.Windows
{
    /// <summary>
    /// Provides methods allowing to ask user for additional confirmation before closing dialog
    /// Default behavior can be overriden for certain window by passing custom IDialogExitStrategy to constructor of WindowContainer
    /// </summary>
    public class MapperConfigurationExitStrategy : IDialogExitStrategy
    {
        /// <summary>
        /// Asks user whether unsaved changes should be saved. Shows cancel button in the question.  
        /// </summary>
        /// <param name="contentIsDirty">ViewModel-dirty indicator</param>
        /// <returns>'Cancel' if Cancel button was pressed, 'Yes' for saving, 'No' for discarding</returns>
        public iBMessageBoxResult ShowSaveChangesConfirmation(bool contentIsDirty)
        {
            if (contentIsDirty)
            {
                // A discard question is shown instead of a save question, where Yes to discard
                // maps to No, meaning do not save, and No maps to Cancel, which keeps the dialog
                // open; No is the default button.
                return
                                       iBMessageBox.ConfirmMessageYesNo(Resource.ConfirmDiscardChanges,MessageBoxResult.No) == iBMessageBoxResult.Yes
                  ? iBMessageBoxResult.No : iBMessageBoxResult.Cancel;
            }
            else
            {
                return iBMessageBoxResult.No;
            }

        }
        /// <summary>
        /// Asks if invalid data should be accepted
        /// </summary>
        /// <param name="errorMsg">error message specifying which data is invalid</param>
        /// <returns>false</returns>
        public bool ShouldAcceptInvalidData(string errorMsg)
        {
            return false;
        }
    }
}
