/*
 * Lists a called task's parameters for display. From the task's picklist variables it keeps those
 * owned by the task itself whose Vee, looked up by the item's Isn, is a parameter at the record
 * main level. A null task leaves the list empty.
 */
using TorriMex.Studio.Program;

namespace TorriMex.Studio.Program.Arguments
{
    class TaskParametersCollection : ParametersManagerBase
    {
        public TaskParametersCollection(Task calledtask)
        {
            FillParametersCollection(calledtask);
        }

        private void FillParametersCollection(Task calledTask)
        {
            if (calledTask != null)
            {
                foreach (TorriMex.Studio.Program.Variables.DisplayedVariableItem item in calledTask.PicklistVariablesManager.Items)
                {
                    // Picklist items belonging to other tasks are skipped.
                    if (item.Task == calledTask)
                    {
                        Vee vee = (Vee)calledTask.veeCollection.Items.GetItemByKey(item.Isn);
                        if (vee != null && vee.isparameter && vee.Break.IsRecordMainLevel)
                            dataElementCollection.Items.Add(item);
                    }
                }
            }
        }
    }
}
