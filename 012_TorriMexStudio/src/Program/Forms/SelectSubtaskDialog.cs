/*
 * Shows a modal pick list of a task's subtasks and reports the chosen one as a display index. The
 * owning task arrives as extraData. From it a SubtasksBuilder feeds the list's view model, and
 * after closing it also converts the chosen Isn to a display index. The content provider can also
 * end the dialog through a create action. In that case ShowDialog creates a new subtask once the
 * window has closed.
 */
using log4net;
using TorriMex.Common.Forms;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog.Filters;
using TorriMex.Studio.Program.Subtasks;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Validation;
using System;
using System.Reflection;

namespace TorriMex.Studio.Program.Forms
{
    public class SelectSubtaskDialog : ISelectionDialog
    {
        private DialogWindow subtasksSelectionWindow;
        public SubTaskSelectionDialogContentProvider contentProvider;
        private Task task;
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
        private SubtasksBuilder subtaskBuilder;

        /// <summary>
        /// This c'tor is invoked by the generic dialog opener mechanism
        /// </summary>
        public SelectSubtaskDialog(object selectedItem, object extraData, Predicate<object> filter, IFilterFactory filterfactory)
        {
            // Defaults to display index 0 when no selection is given; a non-null selectedItem must
            // be a boxed int or the cast throws.
            int initiallySelectedSubtask = 0;
            // selected task is of type int, that got from the dialog opening integration.
            if (selectedItem != null)
            {
                initiallySelectedSubtask = (int)selectedItem;
            }

            InitDialogWindow(initiallySelectedSubtask, extraData, filter, filterfactory);
        }

        /// <summary>
        /// Leaves every field unset; a derived class must call InitDialogWindow before ShowDialog
        /// or SelectedItem is used.
        /// </summary>
        public SelectSubtaskDialog()
        {
        }

        protected void InitDialogWindow(int selectedSubtask, object extraData, Predicate<object> canSelectItem, IFilterFactory filterfactory)
        {
            // Throws ArgumentException when extraData is not a Task, before anything else is
            // built.
            task = extraData as Task;
            if (task == null)
            {
                throw new ArgumentException("ExtraData must be of Task object type");
            }

            subtaskBuilder = new SubtasksBuilder(task);

            log.InfoFormat("Displaying subtasks selection dialog for task {0}", task);
            log.DebugFormat("Current selection object is: {0}", selectedSubtask);

            // Preselects the row whose DisplayIndex equals selectedSubtask; this predicate does
            // not check for header rows.
            SubTaskDialogPresenter presenter = new SubTaskDialogPresenter(new ReadOnlyColumnBuilder(), false, delegate (object x) { return ((HierarchyItemView)x).DisplayIndex == selectedSubtask; },
                                                                          HelpWindowId.PickListSubTask);
            // The same canSelectItem predicate goes to the hierarchy builder and, below, to the
            // pick list presenter's CanPickItemCallback, so it governs both how rows are built and
            // whether one can be picked.
            var viewModel = new MultipleElementManagerViewModel(subtaskBuilder, new ValidatableHierarchyBuilder(subtaskBuilder, null) { CanSelectItem = canSelectItem });
            // filterfactory must be non-null here, since CreateFilter is called on it directly.
            viewModel.SetFilter(filterfactory.CreateFilter());
            presenter.DataContext = new Studio.Forms.Dialog.PickListWithDescription.PickListViewModel(viewModel, new Studio.Forms.Dialog.PickListWithDescription.CommentViewModel());
            ((PickListPresenter)presenter.PickListPresenter).CanPickItemCallback = canSelectItem;

            contentProvider = new SubTaskSelectionDialogContentProvider(task, presenter);
            contentProvider.Title = Resources.TaskList_s;
            subtasksSelectionWindow = new DialogWindow(contentProvider, ProjectManager.VsMainWindow, true);
        }

        public Nullable<bool> ShowDialog()
        {
            Nullable<bool> showDialogResult = subtasksSelectionWindow.ShowDialog();
            // The create check runs only after the modal window has returned. The window's own
            // result is passed back unchanged whether or not a subtask was created.
            if (contentProvider.ExitByCreate)
            {
                ProjectManager.CreateNewSubTask(task, contentProvider.createNewTaskAfterIndexTask);
            }
            return showDialogResult;
        }

        public virtual object SelectedItem
        {
            get
            {
                if (contentProvider.Data == null)
                {
                    return null;
                }

                var curSelectedSubTask = (SubtaskItem)contentProvider.Data;
                // Converts the chosen subtask's Isn to its display index within this task's
                // subtask collection.
                return subtaskBuilder.DataElementCollection.Isn2DisplayIdx(curSelectedSubTask.Isn);
            }
        }
    }
}
