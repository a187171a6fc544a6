/*
 * Reference strategy for a task rule line's I/O property; it passes the line, the property key and
 * the line's own task to the base TaskElementReferenceStrategy.
 */
using System.Threading.Tasks;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.TaskItem;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskRules
{
    class TaskRulesIoStrategy : TaskElementReferenceStrategy
    {
        protected TaskLine taskLine;
        public TaskRulesIoStrategy(TaskLine taskLine, PropType propType) : base(taskLine, propType, taskLine.Task)
        {
            this.taskLine = taskLine;            
        }

    }
}
