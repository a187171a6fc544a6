/*
 * Creates the standard IO forms presenter. Each call passes the same task as both the task and the
 * zoomed task, with initial report number 0.
 */
using TorriMex.Studio.Forms;

namespace TorriMex.Studio.Program.IOForms
{
    public class IOFormsPresenterFactory : IPresenterFactory
    {
        private readonly Task task;
        private IPresenterFactory ioFormDesignerPresenterFactory;

        public IOFormsPresenterFactory(Task task, IPresenterFactory ioFormDesignerPresenterFactory)
        {
            this.task = task;
            this.ioFormDesignerPresenterFactory = ioFormDesignerPresenterFactory;
        }

        #region IPresenterFactory Members

        public IPresenter CreatePresenter()
        {
            return new IOFormsPresenter(task, task, ioFormDesignerPresenterFactory,  0);
        }

        #endregion
    }
}
