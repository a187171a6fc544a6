/*
 * Controls a verify rule line's image property: it becomes read-only only when the display is
 * STATUS, and it is hidden in browser tasks.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Program.TaskItem;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskRules
{
    class TaskRulesVerifyImageStrategy : TaskLineStrategyBase, IPropertyReadOnly, IPropertyVisible
    {
        public TaskRulesVerifyImageStrategy(TaskLine taskLine) : base(taskLine) { }

        #region IPropertyReadOnly Members
        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool readOnly = false;
            // Verify mode plays no part here: a VERIFY display stays editable in every mode, and
            // lines that are not verify operations are editable too.
            if (taskLine is LogicVerifyOperation && ((LogicVerifyOperation)taskLine).Verify.Display == VerifyDisplay.STATUS)
            {
                readOnly = true;
            }
            return readOnly;
        }
        #endregion IPropertyReadOnly Members

        #region IPropertyVisible Members

        public bool IsVisible(bool defaultVisibility)
        {
            // A verify operation with no task returns the default visibility.
            if (((LogicVerifyOperation)taskLine).Task != null)
            {
                return !((LogicVerifyOperation) taskLine).Task.IsTaskBrowser;
            }
            return defaultVisibility;
        }

        #endregion IPropertyVisible Members
    }
}
