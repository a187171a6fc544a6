/*
 * Supplies the exit behaviour for the server settings dialog: invalid data is never accepted, and
 * closing asks the user whether to save through a Yes/No/Cancel message box.
 */
using Torrimex.iBolt.Common.Controls.Windows;
using Torrimex.iBolt.Common.Controls;

namespace Torrimex.iBolt.Common.APIManagement
{
    class ServerSettingsWindowExitStrategy: IDialogExitStrategy
    {
        public bool ShouldAcceptInvalidData(string errorMsg)
        {
            // Returns false for every error message.
            return false;
        }

        public iBMessageBoxResult ShowSaveChangesConfirmation(bool contentIsDirty)
        {
            iBMessageBoxResult saveResult = iBMessageBox.ConfirmMessageYesNoCancel("Do you want to save the changes that you made?");
            // Any result other than Yes or No, such as closing the message box, is returned as
            // Cancel.
            if (saveResult == iBMessageBoxResult.No)
            {
                return iBMessageBoxResult.No;
            }
            else if (saveResult == iBMessageBoxResult.Yes)
            {
                return iBMessageBoxResult.Yes;
            }
            else
            {
                return iBMessageBoxResult.Cancel;
            }
        }
    }
}
