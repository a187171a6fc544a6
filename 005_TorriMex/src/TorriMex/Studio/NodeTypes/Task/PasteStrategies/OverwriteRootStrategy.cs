using TorriMex.Common.VisualStudio.Tree;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Program;

namespace TorriMex.Studio.NodeTypes.Task.PasteStrategies
{
    public class OverwriteRootStrategy : PasteAsOverwriteStrategyBase
    {
		public OverwriteRootStrategy(TaskTreeHierarchy taskTreeHierarchy) : base(taskTreeHierarchy) { }

		private TaskId originalRootTaskId;

		public override void InitData(ref VsTreeNode node)
        {
            TaskHeader taskHeader = ((DataElementNode<TaskHeader>)node.Item).Data;
            // The root's id is recorded before base.InitData runs, so that AfterOverwriteRootTask
            // can still refer to the replaced root later.
            originalRootTaskId = new TaskId(taskHeader, 0);
            base.InitData(ref node);
        }


        public override void AfterPaste(VsTreeNode node)
        {
            // The old root is removed and the pasted node is made the root before base refreshes.
            // The program then recalculates using the recorded original id.
            taskTreeHierarchy.program.RemoveTask((DataElementNode<TaskHeader>)UserPasteNodeItem);
            taskTreeHierarchy.program.SetNodeAsRootTask((DataElementNode<TaskHeader>)UserPasteNodeItem);

			// call the handler after the root is physically removed
			base.AfterPaste(node);

			// it's better to call it from primary program because it knows how to recalculate the root for different types including external entities
			taskTreeHierarchy.program.AfterOverwriteRootTask(originalRootTaskId);
        }
    }
}
