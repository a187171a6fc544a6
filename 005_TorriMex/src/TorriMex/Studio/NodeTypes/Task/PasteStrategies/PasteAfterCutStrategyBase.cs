/*
 * Shared steps for every paste that follows a cut. Before the paste, the root's displayed children
 * are cleared and the root is picked again, forcing a move. After the paste, the cut task is
 * removed from the program and the root's children are rebuilt from the data, invalidated and a
 * new node is selected.
 */
using TorriMex.Common.VisualStudio.Tree;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Repositories.Programs;


// The PasteStrategy handel the paste behavior (global behavior in the paste function but some of it is done differently for the paste types)
namespace TorriMex.Studio.NodeTypes.Task.PasteStrategies
{
    public class PasteAfterCutStrategyBase : PasteStrategyBase
    {
        public PasteAfterCutStrategyBase(TaskTreeHierarchy taskTreeHierarchy) : base(taskTreeHierarchy){}

        public override void BeforePaste(VsTreeNode node)
        {
            // Clears every displayed node under the root; HandelVSHierarchy rebuilds them from the
            // program after the paste.
            taskTreeHierarchy.RemoveChildren(taskTreeHierarchy.RootItem);

            DataElementNode<TaskHeader> rootItem = (DataElementNode<TaskHeader>)taskTreeHierarchy.RootItem.Item;
            //Calc external Entity Primary after cut
            taskTreeHierarchy.OnNodePicked(rootItem, true, true);
        }

        public override void AfterPaste(VsTreeNode node)
        {
            DataElementNode<TaskHeader> cutItem = (DataElementNode<TaskHeader>)taskTreeHierarchy.CutNode.Item;
            // The cut task's old entry is removed only after PasteTask has placed the copy, so the
            // task exists in the program throughout.
            taskTreeHierarchy.program.RemoveTask(cutItem);
            HandelVSHierarchy(taskTreeHierarchy.RootItem);
        }

        private void HandelVSHierarchy(VsTreeNode rootNode)
        {
            DataElementNode<TaskHeader> rootItem = (DataElementNode<TaskHeader>)rootNode.Item;
            TaskHeader rootData = rootItem.Data;
            // Children are rebuilt from program data; the second argument says whether the root is
            // a program.
            taskTreeHierarchy.addChildren(rootNode, rootData.IsProgram);
            uint rootItemId = taskTreeHierarchy.GetVsTreeNode(rootItem).Id;
            // Invalidation makes the hierarchy window re-read the items under the root, then the
            // newly pasted node is selected.
            taskTreeHierarchy.OnInvalidateItems(rootItemId);
            SelectTheNewNodeAfterPaste();
        }   
    }
}
