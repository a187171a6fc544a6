using System.Collections.Generic;

namespace TorriMex.Common.VisualStudio.Tree
{
	/// <summary>
	///   An instance of this interface is passed to provide environment specific context to a GuiTreeNode.
	/// </summary>
	public interface IGuiTree
	{
		/// <summary>
		/// Gets all selected nodes. The nodes are ordered in the order of presentation.
		/// </summary>
		/// <returns></returns>
		List<ITreeNodeData> GetSelectedNodes();

		/// <summary>
		/// Called when a Node deleted.
		/// </summary>
		event System.EventHandler<TreeNodeActionEventArgs> NodeDeleted;

		/// <summary>
		/// Called when a Node was selected.
		/// </summary>
		event System.EventHandler<TreeNodeActionEventArgs> NodeSelected;
				
		/// <summary>
		/// Called when a Node was picked
		/// </summary>
		event System.EventHandler<TreeNodePickedEventArgs> NodePicked;
		
		/// <summary>
		/// Called when a Node's label was editet.
		/// </summary>
		event System.EventHandler<TreeNodeActionEventArgs> NodeCommitLabelEdit;

		/// <summary>
		/// Refreshes the node within the gui treeview
		/// </summary>
		/// <param name="treeNodeData"></param>
		void RefreshNode(ITreeNodeData treeNodeData);

		/// <summary>
		/// Adds a new Node to the GUI tree view
		/// </summary>
		/// <param name="treeNodeData"></param>
		/// <param name="isRoot"></param>
		void AddNode(ITreeNodeData treeNodeData, bool isRoot = false);

		/// <summary>
		/// Refreshes the complete tree view
		/// </summary>
		void RefreshAllNodes();
	}
}
