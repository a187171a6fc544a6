/*
 * Builds the hybrid version of the IO forms screen, in which the forms table and its toolbar are
 * not shown. The factory stores a task, a zoomed task, a designer presenter factory and an initial
 * report number, and each CreatePresenter call turns them into a new HybridIOFormsPresenter. That
 * presenter overrides GetTabbedPresenter to supply HybridIOFormsTabbedPresenter. When checking for
 * changes, refreshing or updating form states, the tabbed presenter goes through every task on the
 * zoomed task's Path, looked up in ProjectManager, not just its own task.
 */
using System.Linq;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;

namespace TorriMex.Studio.Program.IOForms
{
    internal class HybridIOFormsPresenter : IOFormsPresenter
    {
        public HybridIOFormsPresenter(Task task, Task zoomedTask, IPresenterFactory IOFormDesignerPresenterFactory, ushort initialReportNumber) : base(task, zoomedTask, IOFormDesignerPresenterFactory, initialReportNumber)
        {
        }

        /// <summary>
        /// Returns the hybrid tabbed presenter in place of the base one, passing all four arguments
        /// through unchanged.
        /// </summary>
        protected override IOFormsTabbedPresenter GetTabbedPresenter(Task task, Task zoomedTask,
                               IPresenterFactory IOFormDesignerPresenterFactory, ushort initialReportNumber)
        {
            return new HybridIOFormsTabbedPresenter(task, zoomedTask, IOFormDesignerPresenterFactory, initialReportNumber);
        }
    }

    /// <summary>
    /// Every presenter created by one factory instance gets the same stored task, zoomed task,
    /// designer factory and report number.
    /// </summary>
    public class HybridIOFormsPresenterFactory : IPresenterFactory         
    {
        private readonly Task task;
        private readonly Task zoomedTask;
        private IPresenterFactory ioFormDesignerPresenterFactory;
        private ushort initialReportNumber;

        public HybridIOFormsPresenterFactory(Task task, Task zoomedTask, IPresenterFactory ioFormDesignerPresenterFactory, ushort initialReportNumber)
        {
            this.initialReportNumber = initialReportNumber;
            this.task = task;
            this.zoomedTask = zoomedTask;
            this.ioFormDesignerPresenterFactory = ioFormDesignerPresenterFactory;
        }

        public IPresenter CreatePresenter()
        {
            return new HybridIOFormsPresenter(task, zoomedTask, ioFormDesignerPresenterFactory, initialReportNumber);
        }
    }

    /// <summary>
    /// In Hybrid version of IOForm form table should be hidden 
    /// and main form display should be adjusted
    /// </summary>
    internal class HybridIOFormsTabbedPresenter : IOFormsTabbedPresenter
    {
        public HybridIOFormsTabbedPresenter(Task task, Task zoomedTask, IPresenterFactory formDesignerPresenterFactory, ushort initialReportNumber) 
            : base(task, zoomedTask, formDesignerPresenterFactory, initialReportNumber)
        {
            // Hidden, unlike Collapsed in WPF, keeps the table's layout space reserved while it is
            // not shown.
            IOFormTable.Visibility = System.Windows.Visibility.Hidden;
        }

        public override void CreateToolBar()
        {
            // The base call builds toolBar first, so the field is set before its visibility
            // changes. Collapsed also frees its layout space.
            base.CreateToolBar();
            // Set IOFormToolBarView visibility to collapsed
            toolBar.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Makes the task's initial designer form current in the hidden table, then opens the
        /// designer for formTask.
        /// </summary>
        public override void MoveToDesignerInit(Task formTask)
        {
            MoveCurrentToFormIsn(formTask);
            
            MoveToDesigner(formTask);
        }

        protected override void SelectFormOnFormsTable(IOForm formData)
        {
            // Do nothing since Form Table is hidden for Hybrid
        }

        /// <summary>
        /// Stops at the first task on the path whose forms changed. For a path of three tasks where
        /// the second changed, the third is never queried. An empty path gives false.
        /// </summary>
        protected override bool ShouldReCreatePresenter(PresenterBase presenter)
        {
            bool shouldReCreatePresenter = false;
            
            foreach (var taskIdentifier in this.zoomedTask.Path.ToList())
            {
                shouldReCreatePresenter = ProjectManager.Instance.GetTaskIfExists(taskIdentifier.TaskId).AreFormsChanged();
                if (shouldReCreatePresenter)
                {
                    break;
                }
            }
            
            return shouldReCreatePresenter;
        }

        /// <summary>
        /// Each task on the path reloads its IO forms before the base refresh runs with formData.
        /// </summary>
        protected override void RefreshPresenter(FormData formData)
        {
            foreach (var taskIdentifier in this.zoomedTask.Path.ToList())
            {
                ProjectManager.Instance.GetTaskIfExists(taskIdentifier.TaskId).RefreshIOForms();
            }
            base.RefreshPresenter(formData);
        }

        /// <summary>
        /// Does not call the base method. Instead it updates form states in each path task's
        /// IOForms collection.
        /// </summary>
        protected override void UpdateFormStates()
        {
            foreach (var taskIdentifier in this.zoomedTask.Path.ToList())
            {
                ProjectManager.Instance.GetTaskIfExists(taskIdentifier.TaskId).IOForms.UpdateFormStates();
            }
        }

        /// <summary>
        /// Looks up the form whose ISN is formTask.InitFormIsnInFormDesigner and makes it the
        /// current item of the table's view model.
        /// </summary>
        private void MoveCurrentToFormIsn(Task formTask)
        {
            var elm = formTask.IOForms.GetByIsn(formTask.InitFormIsnInFormDesigner);
            IOFormTable.MultipleElementManagerViewModel.MoveCurrentTo(elm);
        }
    }
}
