/*
 * Overwrite paste onto a subtask after a cut: on top of the normal overwrite cleanup, it also
 * removes the cut task from the program, so the moved task is not left at its old place.
 */
using TorriMex.Common.VisualStudio.Tree;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Repositories.Programs;

namespace TorriMex.Studio.NodeTypes.Task.PasteStrategies
{
    public class OverwriteSubTaskAfterCutStrategy : OverwriteSubTaskStrategy
    {
        public OverwriteSubTaskAfterCutStrategy(TaskTreeHierarchy taskTreeHierarchy) : base(taskTreeHierarchy){}

        protected override void RemoveExistingTaskFromCacheAfterPaste()
        {
            base.RemoveExistingTaskFromCacheAfterPaste();
            taskTreeHierarchy.program.RemoveTask((DataElementNode<TaskHeader>)taskTreeHierarchy.CutNode.Item);
        }
    }
}
