using TorriMex.Studio.Forms;

namespace TorriMex.Studio.Program.IODevices
{
    /// <summary>
    /// An implementation of IPresenterFactory that creates an instance of IODevicesPresenter.
    /// </summary>
    public class IODevicesPresenterFactory : IPresenterFactory
    {
        private readonly Task task;

        public IODevicesPresenterFactory(Task task)
        {
            this.task = task;
        }

        /// <summary>
        /// Each call returns a new presenter bound to the task given at construction.
        /// </summary>
        public IPresenter CreatePresenter()
        {
            return new IODevicesPresenter(task);
        }
    }
}
