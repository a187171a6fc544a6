/*
 * Holds two grid view models for one task's sort editor. One covers the task's sort entries, which
 * are loaded as SortElementsManager is built; the other covers the task's variables.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Variables;

namespace TorriMex.Studio.Program.Sort
{
    class SortEditorViewModel
    {
        private Task currentTask;

        public MultipleElementManagerViewModel SortSplitViewModel { get; private set; }
        public MultipleElementManagerViewModel VariablesSplitViewModel { get; private set; }


        public SortEditorViewModel(Task task)
        {
            currentTask = task;

            SortSplitViewModel = new MultipleElementManagerViewModel(new SortElementsManager(task));

            VariablesManager Var = new VariablesManager(task, null);
            VariablesSplitViewModel = new MultipleElementManagerViewModel(Var);
        }
    }
}
