/*
 * Extends the variable strategy for the verify return-value property, fixing its key to
 * PropType.VerifyReturnValue and adding read-only and visibility rules for verify operations.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Program.Logic.Operation;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskRules
{
    class TaskRulesVerifyReturnValueStrategy : TaskRulesMgVarStrategy, IPropertyReadOnly, IPropertyVisible
    {
        public TaskRulesVerifyReturnValueStrategy(TaskLine taskLine)
            : base(taskLine, PropType.VerifyReturnValue)
        {
        }

        #region IPropertyReadOnly Members
        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;
            if (taskLine is LogicVerifyOperation)    
            {
                LogicVerifyOperation verifyOperation = (LogicVerifyOperation) taskLine;
                // Read-only for STATUS, and for VERIFY unless the mode is WAIT. Any other display,
                // or a line that is not a LogicVerifyOperation, stays editable, and the default
                // passed in is ignored.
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

        /// <summary>
        /// Replaces the base class's IsVisible: browser tasks hide the return value, other tasks
        /// show it, and a null task falls back to the default. The cast requires a
        /// LogicVerifyOperation.
        /// </summary>
        public override bool IsVisible(bool defaultVisibility)
        {
            if (((LogicVerifyOperation)taskLine).Task != null)
            {
                return !((LogicVerifyOperation) taskLine).Task.IsTaskBrowser;
            }
            return defaultVisibility;
        }

        #endregion IPropertyVisible Members
    }
}
