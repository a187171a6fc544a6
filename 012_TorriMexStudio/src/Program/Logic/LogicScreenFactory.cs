/*
 * Creates a LogicScreen for the task given at construction; each CreatePresenter call returns a
 * new screen over that same task.
 */
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;
using TorriMex.Studio.Project;

namespace TorriMex.Studio.Program.Logic
{
	public  class LogicScreenFactory : IPresenterFactory
	{
		readonly Task task;

		public LogicScreenFactory(Task task)
		{
			this.task = task;
		}


		#region IPresenterFactory Members

		public IPresenter CreatePresenter()
		{
			return new LogicScreen(task);
		}

		#endregion
	}
}
