/*
 * Offers every CallUDPType value and shows the UDP type property only for calls that invoke a UDP.
 */
using TorriMex.Studio.Environment;
using System.Linq;
using System;
using System.Collections;
using com.torrimex.util;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskRules.CallOperation
{
    class CallOperationUdpTypeStrategy : IPropertyVisible, IPropertyEnumSubset
    {
        private TaskLine taskLine;
        public CallOperationUdpTypeStrategy(TaskLine taskLine)
        {
            this.taskLine = taskLine;

        }
        public IList GetEnumSubset()
        {
            // The full enum is offered, in the order Enum.GetValues returns, with no filtering by
            // call state.
            return Enum.GetValues(typeof(CallUDPType)).Cast<CallUDPType>().ToList();
        }
        public bool IsVisible(bool defaultVisibility)
        {
            // The cast assumes taskLine is a LogicInvokeOperation.
            if ((((LogicInvokeOperation)taskLine).CallModeObject.IsInvokeUDP()))
            {
                return true;
            }
            
            return false;
        }
    }
}
