/*
 * Hides a verify rule line's error-log append property in browser tasks and shows it otherwise.
 * When the verify operation has no task, the default visibility passed in is returned. The line
 * must be a LogicVerifyOperation, or the cast throws.
 */
using System.Threading.Tasks;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Logic.Operation;
using com.torrimex.util;
using TorriMex.Studio.Program.TaskItem;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskRules
{
    class TaskRulesVerifyErrorLogAppendStrategy : TaskLineStrategyBase, IPropertyVisible
    {
        public TaskRulesVerifyErrorLogAppendStrategy(TaskLine taskLine) : base(taskLine) { }

        #region IPropertyVisible Members

        public bool IsVisible(bool defaultVisibility)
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
