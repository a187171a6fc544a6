using TorriMex.Studio.Forms;

namespace TorriMex.Studio.Program.Ranges
{
    /// <summary>
    /// An implementation of IPresenterFactory that creates an instance of RangePresenter.
    /// </summary>
    public class RangePresenterFactory : IPresenterFactory
    {
        private readonly Task task;

        public RangePresenterFactory(Task task)
        {
            this.task = task;
        }

        /// <summary>
        /// Each call builds a new presenter for the task given at construction.
        /// </summary>
        public IPresenter CreatePresenter()
        {
            return new RangePresenter(task);
        }
    }
}
