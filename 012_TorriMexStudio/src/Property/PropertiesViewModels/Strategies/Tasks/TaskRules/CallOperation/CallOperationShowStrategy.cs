/*
 * Offers every CallOsShow value and shows the property only for a call that invokes an OS command.
 */
using System;
using System.Collections;
using System.Linq;
using com.torrimex.util;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskRules.CallOperation
{
    class CallOperationShowStrategy : IPropertyVisible, IPropertyEnumSubset
    {
        private TaskLine taskLine;
        public CallOperationShowStrategy(TaskLine taskLine)
        {
            this.taskLine = taskLine;
        }
        public IList GetEnumSubset()
        {
            // Enum.GetValues returns the values sorted by their underlying value, so the choice
            // list follows that order.
            return Enum.GetValues(typeof(CallOsShow)).Cast<CallOsShow>().ToList();
        }
        public bool IsVisible(bool defaultVisibility)
        {
            // taskLine must be a LogicInvokeOperation, since it is cast without a check.
            if ((((LogicInvokeOperation)taskLine).CallModeObject.IsInvokeOsCommand()))
            {
                return true;
            }

            return false;
        }
    }
}
