using TorriMex.Common.VisualStudio.Tree;
using TorriMex.Studio.DataElement;
using static TorriMex.Studio.Project.ProjectManager;
using TorriMex.Studio.Repositories.Programs;

namespace TorriMex.Studio.NodeTypes.Task.PasteStrategies {
	/// <summary>
	/// Overwrite paste: rebuilds the children of the tree root rather than moving one node, then
	/// selects the pasted task.
	/// </summary>
	public class PasteAsOverwriteStrategyBase : PasteStrategyBase {
		protected VsTreeNode selectNodeBeforePaste;

		public PasteAsOverwriteStrategyBase(TaskTreeHierarchy vsHierarchy) :
			base(vsHierarchy) {
			
			
		}

		public override void InitData(ref VsTreeNode node) {
			base.InitData(ref node);
			selectNodeBeforePaste = node;
			//must be here because we will not use node varibale in BeforePaste() and AfterPaste() there for we don't know where the destitnation node is set
			SetRefreshNode(node);
		}
		public void SetRefreshNode(VsTreeNode node) {
			RefreshNode = taskTreeHierarchy.RootItem;
		}
		/// <summary>
		/// Clears the root's children and the current pick before the paste; AfterPaste adds them
		/// back, so the two must run as a pair.
		/// </summary>
		public override void BeforePaste(VsTreeNode node) {		
			taskTreeHierarchy.RemoveChildren(RefreshNode);
			taskTreeHierarchy.OnNodePicked(null, true, false);			
		}
		public override void AfterPaste(VsTreeNode node) {
			HandelVSHierarchy_RefreshNode();
			SelectTheNewNodeAfterPaste();
		}

		/// <summary>
		/// The root's ParentItem is null for Global, so in that case the root itself is
		/// invalidated.
		/// </summary>
		void HandelVSHierarchy_RefreshNode() {
			taskTreeHierarchy.addChildren(RefreshNode, RefreshNodeTaskHeader.IsProgram);
			//empty HierarchyNode.ParentItem stand for Global 
			uint itemId = RefreshNode.ParentItem != null?
				taskTreeHierarchy.GetVsTreeNode(RefreshNode.ParentItem).Id:
				taskTreeHierarchy.GetVsTreeNode(RefreshNode.Item).Id;
			taskTreeHierarchy.OnInvalidateItems(itemId);
		}
	}
}
