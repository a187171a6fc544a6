/*
 * Forces a raise-event rule line's destination context name property to read-only in rich-client
 * and browser tasks; in other tasks the default read-only state passed in is returned unchanged.
 * The line must be a LogicRaiseEventOperation, or the casts throw.
 */
using System.Threading.Tasks;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Program.TaskItem;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskRules
{
    class TaskRulesRaiseEventDestContextNameStrategy : TaskLineStrategyBase, IPropertyReadOnly
    {
        public TaskRulesRaiseEventDestContextNameStrategy(TaskLine taskLine) : base(taskLine) { }

        #region IPropertyReadOnly Members
        public bool IsReadOnly(bool defaultReadOnly)
        { 
            if (((LogicRaiseEventOperation)taskLine).Task.IsTaskRichClient || ((LogicRaiseEventOperation)taskLine).Task.IsTaskBrowser)
            {
                return true;
            }
            return defaultReadOnly;
        }
        #endregion IPropertyReadOnly Members
    }
}
