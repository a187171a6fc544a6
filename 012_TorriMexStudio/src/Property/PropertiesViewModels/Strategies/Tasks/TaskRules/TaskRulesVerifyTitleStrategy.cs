/*
 * Controls a verify rule line's title property: read-only only when the display is STATUS, and
 * hidden in browser tasks.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Program.TaskItem;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskRules
{
    class TaskRulesVerifyTitleStrategy : TaskLineStrategyBase, IPropertyReadOnly, IPropertyVisible
    {
        public TaskRulesVerifyTitleStrategy(TaskLine taskLine) : base(taskLine) { }

        #region IPropertyReadOnly Members
        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool readOnly = false;
            // The type test runs before the cast, so lines that are not verify operations are
            // simply editable; the verify mode is not consulted.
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
            // Here the cast is unconditional, so a line that is not a LogicVerifyOperation makes
            // it throw. A verify operation without a task returns the default visibility.
            if (((LogicVerifyOperation)taskLine).Task != null)
            {
                return !((LogicVerifyOperation) taskLine).Task.IsTaskBrowser;
            }
            return defaultVisibility;
        }

        #endregion IPropertyVisible Members
    }
}
