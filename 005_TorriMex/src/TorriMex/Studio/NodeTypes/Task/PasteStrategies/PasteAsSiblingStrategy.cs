using TorriMex.Common.VisualStudio.Tree;
using static TorriMex.Studio.Project.ProjectManager;

namespace TorriMex.Studio.NodeTypes.Task.PasteStrategies {
	
	internal class PasteAsSiblingStrategy : PasteStrategyBase {

		public PasteAsSiblingStrategy(TaskTreeHierarchy taskTreeHierarchy) :
			base(taskTreeHierarchy) {
		}
		/// <summary>
		/// base.InitData must run before node is replaced, so UserPasteNodeItem keeps the user's
		/// selection and not the parent.
		/// </summary>
		public override void InitData(ref VsTreeNode node) {
			base.InitData(ref node);
			//Pasteing on Sibling is same as pasting on the Node's parent	
			node = taskTreeHierarchy.GetVsTreeNode(node.ParentItem);			
		}

	}
}
