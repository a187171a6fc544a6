/*
 * Overwrite paste onto a non-root task. InitData moves the paste target from the overwritten task
 * to its parent, and AfterPaste removes the overwritten task from the program, refreshes the tree
 * through the base class, then lets the program finish the overwrite.
 */
using TorriMex.Common.VisualStudio.Tree;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Repositories.Programs;

namespace TorriMex.Studio.NodeTypes.Task.PasteStrategies
{
    public class OverwriteSubTaskStrategy : PasteAsOverwriteStrategyBase
    {
        public OverwriteSubTaskStrategy(TaskTreeHierarchy taskTreeHierarchy) : base(taskTreeHierarchy){}

        public override void InitData(ref VsTreeNode node)
        {
            base.InitData(ref node);
            selectNodeBeforePaste = taskTreeHierarchy.GetVsTreeNode(node.ParentItem);
            // The caller's node is replaced through ref, so Paste passes the parent, not the
            // overwritten node, to BeforePaste and AfterPaste; selectNodeBeforePaste is set to the
            // same parent.
            node = taskTreeHierarchy.GetVsTreeNode(node.ParentItem);
        }

        public override void AfterPaste(VsTreeNode node)
        {
            // Removal runs before the base refresh, so the rebuilt tree no longer shows the
            // overwritten task.
            RemoveExistingTaskFromCacheAfterPaste();
            base.AfterPaste(node); //Refresh tree needed (when extenernal entity is source)
            // Because InitData redirected node, this item is the parent of the overwritten task.
            taskTreeHierarchy.program.AfterOverwriteSubTask((DataElementNode<TaskHeader>)node.Item);
        }

        /// <summary>
        /// Hook for subclasses; the after-cut variant also removes the cut task from the program.
        /// </summary>
        protected virtual void RemoveExistingTaskFromCacheAfterPaste()
        {
            taskTreeHierarchy.program.RemoveTask((DataElementNode<TaskHeader>)UserPasteNodeItem);
        }
    }
}
