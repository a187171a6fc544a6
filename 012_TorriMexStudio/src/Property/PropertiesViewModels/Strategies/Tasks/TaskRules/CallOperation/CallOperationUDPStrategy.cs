/*
 * Shows a call operation's UDP property only when the call invokes a UDP, whatever the grid's
 * default. taskLine must be a LogicInvokeOperation, since it is cast without a check.
 */
using TorriMex.Studio.Environment;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskRules.CallOperation
{
    class CallOperationUDPStrategy:IPropertyVisible
    {
        private TaskLine taskLine;
        public CallOperationUDPStrategy(TaskLine taskLine)
        {
            this.taskLine = taskLine;
        }
        public bool IsVisible(bool defaultVisibility)
        {
           if ((((LogicInvokeOperation)taskLine).CallModeObject.IsInvokeUDP()))
            {
                return true;
            }
        
            return false;
        }
    }
}
