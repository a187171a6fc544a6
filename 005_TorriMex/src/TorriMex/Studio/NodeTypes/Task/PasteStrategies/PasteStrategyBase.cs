using com.torrimex.util;
using TorriMex.Common.VisualStudio.Tree;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.NodeTypes.Task;
using static TorriMex.Studio.Project.ProjectManager;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Forms;
using Microsoft.VisualStudio.Shell.Interop;
using System.Collections.Generic;

namespace TorriMex.Studio.NodeTypes.Task.PasteStrategies {
	/// <summary>
	/// Default paste: removes the target node before the paste and adds it back with its children
	/// afterwards, then selects the pasted task.
	/// </summary>
	public class PasteStrategyBase : IPasteStrategy {

		public TaskHeader NewTaskHeader { get; set; }
		protected TaskTreeHierarchy taskTreeHierarchy;
		protected ITreeNodeData UserPasteNodeItem;				
		ITreeNodeData OrigenalPasteNodeItem;
		TaskHeader OrigenalPasteNodeItemData;
		
		VsTreeNode refreshNode;
		/// <summary>
		/// The setter casts the item to DataElementNode&lt;TaskHeader&gt;; any other item type
		/// throws InvalidCastException.
		/// </summary>
		public VsTreeNode RefreshNode {
			get { return refreshNode; }
			set { 
				refreshNode = value;
				RefreshNodeItem = refreshNode.Item;
				RefreshNodeTaskHeader = ((DataElementNode<TaskHeader>)RefreshNodeItem).Data; }
		}
		protected ITreeNodeData RefreshNodeItem { get; set; }
		protected TaskHeader RefreshNodeTaskHeader { get; set; }

		public PasteStrategyBase(TaskTreeHierarchy vsHierarchy) {
			taskTreeHierarchy = vsHierarchy;			
		}

		public virtual void InitData(ref VsTreeNode node) {			
			//keep user selected item
			UserPasteNodeItem = node.Item;
		}
		/// <summary>
		/// Must run before AfterPaste for the same paste, because HandelVSHierarchy re-adds the
		/// item captured here.
		/// </summary>
		public virtual void BeforePaste(VsTreeNode node) {			
			OrigenalPasteNodeItem = node.Item;
			OrigenalPasteNodeItemData = ((DataElementNode<TaskHeader>)OrigenalPasteNodeItem).Data;
			//remove the programNode
			taskTreeHierarchy.Remove(OrigenalPasteNodeItem, true);
		}
		public virtual void AfterPaste(VsTreeNode node) {			
			HandelVSHierarchy(node);
			SelectTheNewNodeAfterPaste();
		}			
		/// <summary>
		/// Invalidates the node's parent, or the node itself when it has no parent (Global).
		/// </summary>
		void HandelVSHierarchy(VsTreeNode node) {
			//insert the deleted node - just the VsTree node
			taskTreeHierarchy.AddWithChildren(OrigenalPasteNodeItem, OrigenalPasteNodeItemData.IsProgram);
			//empty HierarchyNode.ParentItem stand for Global 
			uint itemId = node.ParentItem != null ? 
				taskTreeHierarchy.GetVsTreeNode(node.ParentItem).Id :
				taskTreeHierarchy.GetVsTreeNode(node.Item).Id;
			taskTreeHierarchy.OnInvalidateItems(itemId);
		}

		/// <summary>
		/// NewTaskHeader must be set, and the task must already be in the tree, before this runs;
		/// the search starts at item 0.
		/// </summary>
		protected void SelectTheNewNodeAfterPaste() {
			//Find the pasted node to select
			VsTreeNode pastedNode = taskTreeHierarchy.FindItemInTree(0 /*Root ID*/, NewTaskHeader);
			ITreeNodeData pastedNodeItem = pastedNode.Item;
			//Will set the VS IUiHierarchy to the picked node, allowing user to use VS KeyboardShortcuts (Cut/Copy/Paste)
			taskTreeHierarchy.SelectItem(pastedNode);
			//Will make the ProjectManager to select the node in VS Hierarchy
			taskTreeHierarchy.OnNodePicked(pastedNodeItem, true, true);			
		}
	}
}
