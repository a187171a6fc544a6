/*
 * Shows a modal pick list of a task's variables and reports the pick as the variable's literal
 * string. The task comes in as extraData, and the incoming literal is checked against it so that
 * the list opens on an existing variable when it can. The presenter is built from the task, the
 * selected literal and two filters: an accept-all default and the caller's own.
 */
using log4net;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog.Filters;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Utils;
using System;
using System.Reflection;
using System.Windows;

namespace TorriMex.Studio.Program.Forms
{
    public class SelectVariableDialog : ISelectionDialog
    {
        DialogWindow varSelectionWindow;
        SelectionDialogContentProvider contentProvider;
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
        Task task;
        /// <summary>
        /// Accepts every item; it is passed to the presenter factory alongside the caller's filter.
        /// </summary>
        private static bool DefaultFilter(object obj) { return true; }
        private Predicate<object> defaultFilter = DefaultFilter;

        public SelectVariableDialog(object selectedItem, object extraData, Predicate<object> filter, IFilterFactory filterFactory)
        {
            task = (Task)extraData;
            string currentSelectedVariable = (string)selectedItem;

            // When the incoming literal resolves to no variable and the task has at least one, the
            // selection falls back to the literal of the first item in veeCollection. With an
            // empty collection the unresolved literal is kept.
            if (!task.GenerateMgVarFromLiteral(currentSelectedVariable).HasReferencedElement
                && (task.veeCollection.Items.Count > 0))
            {
                var isn = task.veeCollection[0].Isn;
                currentSelectedVariable = task.CreateVariableReference(isn, 0).Literal;
            }
            InitDialogWindow(currentSelectedVariable, filter, filterFactory);
        }

        private void InitDialogWindow(string selectedVariableLiteral, Predicate<object> filter, IFilterFactory filterFactory)
        {
            log.DebugFormat("Displaying variable selection dialog for task {0}", task);
            log.DebugFormat("Current selection object is: {0}", selectedVariableLiteral);
            log.LogStackTrace();

            var presenter = PicklistPresenterFactory.CreateVariablePicklistPresenter(task, defaultFilter, selectedVariableLiteral, filter, filterFactory);

            contentProvider = new SelectionDialogContentProvider(presenter);
            contentProvider.Title = Properties.Resources.SelectVariable_s;
            // The window is owned by the handle MainWindowHelper reports as current, not by
            // ProjectManager.VsMainWindow as in the other pick lists.
            var hwnd = MainWindowHelper.CurrentWindowHwnd;
            varSelectionWindow = new DialogWindow(contentProvider, hwnd, true);
        }

        public Nullable<bool> ShowDialog()
        {
            Nullable<bool> result = varSelectionWindow.ShowDialog();
            // Logs only on a true result; the result itself is returned unchanged, including null.
            if (result == true)
            {
                Variables.DisplayedVariableItem data = contentProvider.Data as Variables.DisplayedVariableItem;
                log.DebugFormat("Selected variable is {0}", data);
            }
            return result;
        }

        public object SelectedItem
        {
            get
            {
                // Returns null when nothing is chosen or the chosen data is not a
                // DisplayedVariableItem, and otherwise returns that item's Literal.
                if ((contentProvider.Data != null) && (contentProvider.Data is Variables.DisplayedVariableItem))
                {
                    return (contentProvider.Data as Variables.DisplayedVariableItem).Literal;
                }
                return null;
            }
        }
    }
}
