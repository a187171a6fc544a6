/*
 * Creates Task objects for one Program: OpenTask takes the parent id from the path and the header
 * by subtask Isn, and CreateAndLoadTask also loads the result. CreateTask is virtual and can be
 * overridden to build another Task.
 */
using TorriMex.Studio.Repositories.Programs;

namespace TorriMex.Studio.Program
{
    public class TaskFactory
    {
        public Program Program { get; private set; }

        public TaskFactory(Program program)
        {
            this.Program = program;
        }

        public Task CreateAndLoadTask(TaskId taskId, TaskPath path)
        {
            Task task = OpenTask(taskId, path);
            task.Load();
            return task;
        }

        public Task OpenTask(TaskId taskId, TaskPath path)
        {
            TaskId parentTaskId = null;
            // A path without a parent, such as a program's root, gives a null parent id.
            if (path.Parent != null)
            {
                parentTaskId = path.Parent.TaskId;
            }

            // The header is searched for across the program's whole header tree by subtask Isn,
            // and is null when no node matches.
            TaskHeader taskHeader = Program.GetTaskHeaderByTaskIsn(taskId.subtaskIsn);
            return CreateTask(taskId, parentTaskId, Program, taskHeader);
        }

        public virtual Task CreateTask(TaskId taskId, TaskId parentTaskId, Program program, TaskHeader taskHeader)
        {
            return new Task(taskId, parentTaskId, Program, taskHeader);
        }
    }
}
