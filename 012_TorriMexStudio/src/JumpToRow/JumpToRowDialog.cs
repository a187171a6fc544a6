/*
 * Asks the user for a row number in a modal dialog and moves the current item of an ItemsPresenter
 * to that row. The constructor builds the screen through JumpToRowScreenFactory and wraps it in a
 * JumpToRowDialogProvider and a DialogWindow. OpenJumpToRowDialog shows the dialog and then reads
 * the number back from the screen's jumpToRowData, which the screen edits while it is open.
 */
using log4net;
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Project;
using System.Reflection;
using System.Windows;

namespace TorriMex.Studio.JumpToRow
{
    internal class JumpToRowDialog : ISelectionDialog
    {
        private DialogWindow dialogWindow;
        private JumpToRowScreen JumpToRowEditor;
        private IMultipleElementManagerViewModel MultipleElementManagerViewModel;

        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public JumpToRowDialog(IMultipleElementManagerViewModel multipleElementManagerViewModel)
        {
            MultipleElementManagerViewModel = multipleElementManagerViewModel;
            log.Debug("Creating jump to row dialog window of type ");
            JumpToRowEditor = JumpToRowScreenFactory.GetJumpToRowScreen(MultipleElementManagerViewModel);
            IDialogContentProvider dialogContentProvider = new JumpToRowDialogProvider(JumpToRowEditor, JumpToRowEditor.Title);
            // The window receives the handle of the current main window and is created with
            // WindowStyle.None, so it has no standard window chrome.
            dialogWindow = new DialogWindow(dialogContentProvider, MainWindowHelper.CurrentWindowHwnd, false, WindowStyle.None);
        }

        public new bool? ShowDialog()
        {
            return dialogWindow.ShowDialog();
        }

        public object SelectedItem
        {
            get 
            {
                // Only a positive row counts as a choice. The initial value 0, set by
                // JumpToRowData, and any negative number give null, so callers treat them as no
                // selection.
                if (JumpToRowEditor.jumpToRowData.JumpToRowObject > 0)
                {
                    log.Debug("jump to row dialog returns move to row object" + JumpToRowEditor.jumpToRowData.JumpToRowObject);
                    return JumpToRowEditor.jumpToRowData.JumpToRowObject; 
                }
                return null; 
            }
        }

        /// <summary>
        /// Shows jump to row dialog and jump to the row if dialog return true
        /// </summary>
        /// <param name="itemsPresenter">Presenter which shows the rows</param>
        /// <param name="multipleElementManagerViewModel">View Model</param>
        /// <returns></returns>
        public static bool OpenJumpToRowDialog(ItemsPresenter ItemsPresenter, IMultipleElementManagerViewModel multipleElementManagerViewModel)
        {
            // jumped means the user confirmed a positive row, not that the row was found: if
            // FindItemByDisplayIndex returns null for it, nothing moves but true is still
            // returned.
            bool jumped = false;
            JumpToRowDialog jumpToRowScreen = new JumpToRowDialog(multipleElementManagerViewModel);
            bool? jumpToRowResult = jumpToRowScreen.ShowDialog();
            // The nullable result is true only when the dialog closed with a positive outcome.
            // Closing it any other way gives false or null and skips the jump.
            if (jumpToRowResult != null && (bool)jumpToRowResult == true && jumpToRowScreen.SelectedItem != null)
            {
                jumped = true;
                object item = ItemsPresenter.FindItemByDisplayIndex(jumpToRowScreen.JumpToRowEditor.jumpToRowData.JumpToRowObject);
                if (item != null)
                {
                    ItemsPresenter.MoveCurrentToItem(item);
                }
            }
            return jumped;
        }
    }
}
