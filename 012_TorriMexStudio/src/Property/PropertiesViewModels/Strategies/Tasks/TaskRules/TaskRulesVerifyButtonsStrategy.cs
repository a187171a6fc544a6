/*
 * Controls whether a verify rule line's buttons property can be edited and whether it appears. It
 * is hidden in browser tasks, and visibility falls back to the default when the operation has no
 * task.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Program.TaskItem;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskRules
{
    class TaskRulesVerifyButtonsStrategy : TaskLineStrategyBase, IPropertyReadOnly, IPropertyVisible
    {
        public TaskRulesVerifyButtonsStrategy(TaskLine taskLine) : base(taskLine) { }

        #region IPropertyReadOnly Members
        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;
            if (taskLine is LogicVerifyOperation)
            {
                LogicVerifyOperation verifyOperation = (LogicVerifyOperation) taskLine;
                // Outcomes: VERIFY display with WAIT mode stays editable, and VERIFY with any
                // other mode is read-only. STATUS is always read-only. Other displays and
                // non-verify lines are editable. The default passed in is not used.
                switch (verifyOperation.Verify.Display)
                {
                    case VerifyDisplay.VERIFY:
                        if (verifyOperation.Verify.Mode != VerifyMode.WAIT)
                            isReadOnly = true;
                        break;
                    case VerifyDisplay.STATUS:
                        isReadOnly = true;
                        break;
                    default:
                        break;
                }
            }
            return isReadOnly;
        }
        #endregion IPropertyReadOnly Members

        #region IPropertyVisible Members

        public bool IsVisible(bool defaultVisibility)
        {
            // The cast runs unconditionally, so this method expects a LogicVerifyOperation;
            // IsReadOnly, by contrast, tests the type first.
            if (((LogicVerifyOperation)taskLine).Task != null)
            {
                return !((LogicVerifyOperation) taskLine).Task.IsTaskBrowser;
            }
            return defaultVisibility;
        }

        #endregion IPropertyVisible Members
    }
}
