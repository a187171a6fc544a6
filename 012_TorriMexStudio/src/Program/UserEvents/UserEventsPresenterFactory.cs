/*
 * Creates the user-events presenter for a task as a non-selection grid, so without a toolbar,
 * bound to a composite view model over the task's UserEvents with a filter that keeps every item.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;

namespace TorriMex.Studio.Program.UserEvents
{
    public class UserEventsPresenterFactory : IPresenterFactory
    {
        Task task;
        public UserEventsPresenterFactory(Task task)
        {
            this.task = task;
        }

        #region IPresenterFactory Members

        public IPresenter CreatePresenter()
        {
            return new UserEventsPresenter(task, false) { DataContext = TaskCompositeViewModelFactory.Create(task, x => x.UserEvents, x => true, new TaskMultipleElementManagerViewModelComposite()) };
        }

        #endregion
    }
}
