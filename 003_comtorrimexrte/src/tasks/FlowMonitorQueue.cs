/*
 * Satisfies the flow monitor queue interface; a task mode change request is not queued and only
 * writes a fixed message to the core executor's log for that context.
 */
using com.torrimex.unipaas;
using com.torrimex.unipaas.gui;
using com.torrimex.unipaas.gui.low;
using com.torrimex.unipaas.management.data;
using com.torrimex.unipaas.management.gui;
using com.torrimex.unipaas.management.tasks;
using com.torrimex.util;

namespace com.torrimex.rte.tasks
{
	internal class FlowMonitorQueue : IFlowMonitorQueue
    {
        public void addTaskCngMode(long contextID, char newTaskMode)
        {
            RTEmanager.CoreExecutor.WriteExceptionToLog(contextID, "addTaskCngMode: //TODO: re-implement this stub");
        }
    }
}
