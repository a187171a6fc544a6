/*
 * Shows the find and replace confirmation box and reports which button closed it. Show builds a
 * FindAndReplaceControl and wraps it in a CustomMessageBox with the Replace, Replace All, Skip and
 * Cancel commands, with Replace as the default. It displays the box modally over the studio main
 * window. It then maps the stored command back to a CrfMessageBoxResult, and anything unrecognised
 * maps to Cancel.
 */
using TorriMex.Common.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace TorriMex.Studio.MgCustomMessageBox
{
    public class FindAndReplaceMessageBox
    {
        /// <summary>
        /// Values start at 1: ReplaceAll is 1, Replace is 2, Skip is 3 and Cancel is 4.
        /// </summary>
        public enum CrfMessageBoxResult
        {
            ReplaceAll = 1,
            Replace,
            Skip,
            Cancel
        }

        /// <summary>
        /// The commands are static so that every box shares the same instances, which the reference
        /// comparisons in getCrfMessageBoxResultFromICommand depend on. Their resource text becomes
        /// the button captions.
        /// </summary>
        public static RoutedUICommand ReplaceCommand = new RoutedUICommand(Resources.Replace_s, "Replace", typeof(FindAndReplaceMessageBox));
        public static RoutedUICommand ReplaceAllCommand = new RoutedUICommand(Resources.ReplaceAll_s, "ReplaceAll", typeof(FindAndReplaceMessageBox));
        public static RoutedUICommand SkipCommand = new RoutedUICommand(Resources.Skip_s, "Skip", typeof(FindAndReplaceMessageBox));
        public static RoutedUICommand CancelCommand = new RoutedUICommand(Resources.Cancel_s, "Cancel", typeof(FindAndReplaceMessageBox));

        public static CrfMessageBoxResult Show(bool showReplaceText, string propertyName, string propertyValue, int offsetSelectText = 0, int lenSelectText = 0, string replaceText = null)
        {
            // This order fixes the button numbering: Replace is 1, Replace All is 2, Skip is 3 and
            // Cancel is 4.
            List<RoutedUICommand> buttons = new List<RoutedUICommand>() { ReplaceCommand, ReplaceAllCommand, SkipCommand, CancelCommand };
            FindAndReplaceControl content = new FindAndReplaceControl(showReplaceText, propertyName, propertyValue, offsetSelectText, lenSelectText, replaceText);
            // The preferred size is 450 by 100 in replace mode and 450 by 20 in find mode, where
            // the control's text elements are collapsed.
            CustomMessageBox customMessageBox = new CustomMessageBox(showReplaceText ? new Size(450, 100) : new Size(450, 20), Resources.ConfirmReplace_s, content, ReplaceCommand, buttons.ToArray());

            // Tab moves the default button, and Escape closes the box.
            DialogWindow messageBoxWindow = new DialogWindow(customMessageBox, ProjectManager.VsMainWindow, false, WindowStyle.None)
            {
                TabMoveDefaultButton = true,
                EscapeKeyWillCloseDialog = true,
                Owner = ProjectManager.SystemWindowMainWindow
            };

            messageBoxWindow.ShowDialog();

            // Read after ShowDialog returns, once the box has closed.
            CrfMessageBoxResult replaceResult = getCrfMessageBoxResultFromICommand(customMessageBox.SelectedICommand);

            return replaceResult;
        }

        private static CrfMessageBoxResult getCrfMessageBoxResultFromICommand(ICommand SelectedICommand)
        {
            // Starting from Cancel means a null or unrecognised command also yields Cancel.
            CrfMessageBoxResult resultValue = CrfMessageBoxResult.Cancel;
            if (SelectedICommand == ReplaceCommand)
            {
                resultValue = CrfMessageBoxResult.Replace;
            }
            else if (SelectedICommand == ReplaceAllCommand)
            {
                resultValue = CrfMessageBoxResult.ReplaceAll;
            }
            else if (SelectedICommand == SkipCommand)
            {
                resultValue = CrfMessageBoxResult.Skip;
            }
            else if (SelectedICommand == CancelCommand)
            {
                resultValue = CrfMessageBoxResult.Cancel;
            }
            return resultValue;
        }
    }
}
