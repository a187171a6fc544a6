/*
 * Shows a validation error in a modal OK/Cancel box with a localized title and an instruction line
 * appended. The title and instruction are read from resources once, when the static fields are
 * initialized.
 */
using System;
using System.Windows;
using TorriMex.Studio.Utils;


namespace TorriMex.Studio.Validation
{
    public class ValidationErrorMessageBox
    {
        private static string Instruction = Properties.Resources.SelectCancelToRevert_s;
        private static string Title = Properties.Resources.ErrorTitleInvalidValue_s;


        public static MessageBoxResult Show(string details)
        {
            // A trailing newline is ensured first so that the newline added next always leaves one
            // blank line before the instruction. Details must not be null, or EndsWith throws.
            if (!details.EndsWith(System.Environment.NewLine))
            {
                details += System.Environment.NewLine;
            }
            return MgMessageBox.Show(details + System.Environment.NewLine + Instruction, Title, MessageBoxButton.OKCancel, MessageBoxImage.Error,MessageBoxResult.OK);
        }
    }
}
