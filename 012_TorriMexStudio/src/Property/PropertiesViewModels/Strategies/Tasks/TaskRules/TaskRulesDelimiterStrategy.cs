/*
 * Shows a task rule line's delimiter property only when the line's flow marks it as a form-input
 * operation; the default visibility passed in is ignored.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Program.TaskItem;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskRules
{
    class TaskRulesDelimiterStrategy : IPropertyVisible
    {
        protected TaskLine taskLine;

        public TaskRulesDelimiterStrategy(TaskLine taskLine)
        {
            this.taskLine = taskLine;
        }

        #region IPropertyVisible Members

        public bool IsVisible(bool defaultVisibility)
        {
            return taskLine.Flw.IsOprFormInput;
        }
        #endregion IPropertyVisible Members
    }
}
