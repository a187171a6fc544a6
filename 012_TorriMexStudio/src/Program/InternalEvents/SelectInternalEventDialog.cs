/*
 * Shows a modal dialog for choosing an internal event and returns the chosen event's value. The
 * constructor reads the initial selection as an int and the task from extraData. It then builds a
 * pick-list presenter for that task, wraps it in a content provider and opens it in a DialogWindow
 * owned by the main window. After ShowDialog, SelectedItem reads the chosen ItemInfo back from the
 * content provider.
 */
using TorriMex.Common.Forms;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog.Filters;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories.Programs;

namespace TorriMex.Studio.Program.InternalEvents
{
    class SelectInternalEventDialog : ISelectionDialog
    {
        private Task task;
        private SelectionDialogContentProvider contentProvider;
        private DialogWindow interalEventsWindow;

        public SelectInternalEventDialog(object initSelectedItem, object extraData, IFilterFactory filterFactory)
        {
            var currentSelectedItem = 0;
            // A null initial selection becomes 0. Any non-null value must be a boxed int, or the
            // cast throws.
            if (initSelectedItem != null)
                currentSelectedItem = (int)initSelectedItem;

            com.torrimex.util.TaskFlow taskType = com.torrimex.util.TaskFlow.LOCAL;

            // Without extraData the task field stays null and the presenter is created with a null
            // task.
            if (extraData != null)
            {
                task = (Task)extraData;
                taskType = task.TaskHeader.TaskType;
            }

            InitDialogWindow(currentSelectedItem, taskType, filterFactory);
        }

        private void InitDialogWindow(int currentSelectedItem, com.torrimex.util.TaskFlow taskType, IFilterFactory filterFactory)
        {
            PickListWithDescription internalEventPresenter = PicklistPresenterFactory.CreateInternalEventsPresenter(task, currentSelectedItem, filterFactory);
            
            contentProvider = new SelectionDialogContentProvider(internalEventPresenter);
            contentProvider.Title = contentProvider.Title = Properties.Resources.InternalEvents_s;

            interalEventsWindow = new DialogWindow(contentProvider, ProjectManager.VsMainWindow);
        }

        public bool? ShowDialog()
        {
            return interalEventsWindow.ShowDialog();
        }

        public object SelectedItem
        {
            // Returns null when the provider holds no data. Otherwise it returns the ItemInfo's
            // Value, boxed as object.
            get { return contentProvider.Data == null ? null : (object)((ItemInfo)contentProvider.Data).Value; }
        }
        
    }
}
