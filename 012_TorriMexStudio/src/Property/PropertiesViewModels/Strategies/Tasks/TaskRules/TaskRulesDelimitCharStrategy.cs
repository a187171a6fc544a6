/*
 * Decides visibility and read-only state of a task rule line's delimiter-character property: it
 * shows only on form-input lines and locks when the line's form operation uses CSV delimiting.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Program.TaskItem;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskRules
{
    class TaskRulesDelimitCharStrategy : IPropertyVisible, IPropertyReadOnly
    {

        protected TaskLine taskLine;

        public TaskRulesDelimitCharStrategy(TaskLine taskLine)
        {
            this.taskLine = taskLine;
        }

        #region IPropertyVisible Members

        public bool IsVisible(bool defaultVisibility)
        {
            // Visibility comes from the line's flow flag, not its runtime type, so it can differ
            // from the type test used for read-only.
            return taskLine.Flw.IsOprFormInput;
        }
        #endregion IPropertyVisible Members

        #region IPropertyReadOnly Members

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Lines that are not a LogicFormInputOperation, or whose FormOperation is null, fall
            // through and stay editable; the default read-only value passed in is ignored.
            if (taskLine is LogicFormInputOperation)
            {
                LogicFormInputOperation fiOperation = (LogicFormInputOperation)taskLine;
                if (fiOperation.FormOperation != null)
                    return (fiOperation.FormOperation.FormDelimiter == FormDelimiter.CSV);
            }
            return false;
        }
        #endregion IPropertyReadOnly Members
    }
}
