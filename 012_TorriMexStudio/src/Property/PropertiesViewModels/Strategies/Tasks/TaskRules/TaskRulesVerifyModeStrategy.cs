/*
 * Limits the verify mode choices offered for a task rule line to the operation's
 * AllowedVerifyModes list.
 */
using System.Collections.Generic;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using System.Collections;
using TorriMex.Studio.Program.Logic.Operation;
using com.torrimex.util;
using TorriMex.Studio.Program.TaskItem;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskRules
{
    class TaskRulesVerifyModeStrategy : TaskLineStrategyBase,  IPropertyEnumSubset
    {
        public TaskRulesVerifyModeStrategy(TaskLine taskLine) : base(taskLine) { }
     
        #region IPropertyEnumSubset Members

        /// <summary>
        /// Explicit interface implementation. A line that is not a LogicVerifyOperation yields null
        /// instead of a list, and the list returned is the operation's own AllowedVerifyModes
        /// value.
        /// </summary>
        IList IPropertyEnumSubset.GetEnumSubset()
        {
            if (taskLine is LogicVerifyOperation)
            {
                return ((LogicVerifyOperation) taskLine).AllowedVerifyModes;
            }
            return null;
        }
        #endregion 

    }
}
