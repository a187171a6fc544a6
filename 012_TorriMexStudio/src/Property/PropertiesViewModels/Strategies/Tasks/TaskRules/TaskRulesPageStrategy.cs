/*
 * Shows a task rule line's page property only when the line's flow marks it as a form-output
 * operation, ignoring the default visibility passed in.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.TaskItem;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskRules
{
    class TaskRulesPageStrategy:IPropertyVisible
    {
        protected TaskLine taskLine;

        public TaskRulesPageStrategy(TaskLine taskLine)
        {
            this.taskLine = taskLine;
        }

        #region IPropertyVisible Members
                  
        public bool IsVisible(bool defaultVisibility)
        {
            return taskLine.Flw.IsOprFormOutput;
        }
        #endregion IPropertyVisible Members
    }
}
