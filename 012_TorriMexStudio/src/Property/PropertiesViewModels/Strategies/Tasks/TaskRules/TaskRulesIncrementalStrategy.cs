/*
 * Gives an update rule line's incremental property a boolean converter whose IsTrueAllowed flag
 * comes from the update operation's IsIncrementalUpdateAllowed.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.TaskItem;
using System.ComponentModel;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskRules
{
    class TaskRulesIncrementalStrategy : TaskLineStrategyBase, IPropertyDisplay
    {
        public TaskRulesIncrementalStrategy(TaskLine taskLine) : base(taskLine) { }
        #region IPropertyDisplay Members

        public TypeConverter GetConverter()
        {
            // A new converter is made on every call, so the flag reflects the operation's state at
            // that moment. The line must be a LogicUpdateOperation, or the cast throws.
            bool isTrueAllowed = ((LogicUpdateOperation) taskLine).IsIncrementalUpdateAllowed();
            return new BooleanDisplayConverter { IsTrueAllowed = isTrueAllowed };
        }
        #endregion
    }
}
