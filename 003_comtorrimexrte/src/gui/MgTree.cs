using com.torrimex.unipaas;
using com.torrimex.unipaas.gui; 
using com.torrimex.util;
using com.torrimex.unipaas.management.gui;
using com.torrimex.unipaas.management.tasks;
using com.torrimex.rte.tasks;

namespace com.torrimex.rte.gui
{
    internal class MgTree : MgTreeBase
    {
        /// <summary> MgTree represents and manages a single Tree in a Magic task
        /// </summary>
        internal MgTree(TaskBase task): base(task) {}

        internal NodeBase addNodeAndSendToGui(int parentNodeId, int afterNodeId, bool addedByUser)
        {
            // A new node is marked not expanded, so its children are built the next time it is
            // expanded.
            NodeBase retVal = base.addAndSendToGui(parentNodeId, afterNodeId, addedByUser);
            
            // save the fact that this node has not been expanded so the next time  
            // the node is expanded the children would be created/destroyed
            retVal.setExpanded(false, true);
            
            // add command to tree to clear all its children
            if (addedByUser)
            {
                // remove all the children 
                retVal.setChildrenRetrieved(false);
            }
            
            return retVal;
        }
        internal int AddNodeAndSendToGui(int parentNodeId, int afterNodeId, bool addedByUser)
        {
            NodeBase node = addNodeAndSendToGui(parentNodeId, afterNodeId, addedByUser);
            return node.NodeId;
        }


        protected override NodeBase ConstructNode(NodeBase parent, NodeBase afterSibling)
        {
            return new Node(this, parent, afterSibling);
        }

		internal class Node : NodeBase
		{
			internal Node(MgTreeBase enclosingInstance, NodeBase parent, NodeBase afterSibling):base(enclosingInstance, parent, afterSibling) {}

            public override void deleteFromMappings()
            {
                base.deleteFromMappings();
            }
        }

        internal void UpdateSelectedNode(int nodeId)
		{
			// The node id is used as the form's display line, so the selected node and the
			// selected row are one value.
			Task.getForm().DisplayLine = nodeId;

            // select the row if NodeId is greater than 0 
            // in windows at runtime, tree runs one refresh command
            // in that tree expand all nodes from root to the selected node
            // if NodeId is equal to 0 there are no nodes in tree
            if (nodeId > 0) {
                // A node id of 0 means the tree has no nodes, so no row is selected.
                Task.getForm().SelectRow(true);
            }
		}

        internal int GetSelectedNode()
        {
            return Task.getForm().DisplayLine;
        }

        /// <summary> processes the request to show the temp editor</summary>
        internal void ShowTreeTempEditor()
        {
            MgControlBase ctrl = Task.getForm().getTreeCtrl();

            // The temporary editor is shown only for a modifiable tree control.
            if (ctrl.isModifiable())
            {
                // mark that the tmp editor has been triggered
                ctrl.TmpEditorIsShow = true;

                // this is to make sure the enter and escape in the temp entry control 
                // tmp editor for the grid is closed when enter or escape are pressed
                Task.setKeyboardMappingState(8192, true);

                // send the tmp editor to the GUI
                Commands.addAsync(CommandType.SHOW_TMP_EDITOR, ctrl, Task.getForm().DisplayLine, 0);
                // The commands are sent before the control is selected, so the editor exists when
                // focus marks where to draw it.
                Commands.beginInvoke();

                // Tactile uses the focus to know on which control to draw the edit box.
                Manager.SetSelect(ctrl);
            }
        }
        #region Properties

        /// <summary>
        /// Sets the Task of the tree
        /// Used in FormRtObject
        /// </summary>
        /// <param name="task"></param>
        internal void SetTask(TaskBase task)
        {
            Task = task;
        }
        #endregion // Properties

    }
}
