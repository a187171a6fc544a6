/*
 * HybridTaskFactory makes the studio create HybridTask objects for each task.
 */
using TorriMex.Studio.Program;
using TorriMex.Studio.Repositories.Programs;

namespace ObneLio.HybridStudio.Program
{
    public class HybridTaskFactory : TaskFactory
    {
        public HybridTaskFactory(TorriMex.Studio.Program.Program program) : base(program) { }

        #region Methods - Public

        /// <summary>
        /// The task gets the factory's Program property, not the program argument.
        /// </summary>
        public override Task CreateTask(TaskId taskId, TaskId parentTaskId, TorriMex.Studio.Program.Program program, TaskHeader taskHeader)
        {
            return new HybridTask(taskId, parentTaskId, Program, taskHeader);
        }

        #endregion
    }
}
