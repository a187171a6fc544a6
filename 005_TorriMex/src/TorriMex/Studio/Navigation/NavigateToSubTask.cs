/*
 * Step that moves the program of a task presenter to a sub-task whose path a strategy builds from
 * that program. The preceding target must be a TaskTabbedPresenter and is returned unchanged, so
 * the next step still works on that presenter.
 */
using System.Reflection;
using log4net;
using TorriMex.Studio.Program;

namespace TorriMex.Studio.Navigation {
	public class NavigateToSubTask : INavigation {
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private ICreateTaskPathStrategy createTaskPathStrategy;

		public NavigateToSubTask(ICreateTaskPathStrategy createTaskPathStrategy) {
			this.createTaskPathStrategy = createTaskPathStrategy;
		}

		public object Execute(object precedingNavigationTarget) {
			Program.Program program = ((TaskTabbedPresenter)precedingNavigationTarget).Program;
			log.Debug("Navigating to subtask on program " + program);
			TaskPath subTaskPath = createTaskPathStrategy.CreateTaskPath(program);
			program.MoveToTask(subTaskPath, false);
			log.Debug("Currently positioned on " + subTaskPath.Last.PublicName);
			return precedingNavigationTarget;
		}
	}
}
