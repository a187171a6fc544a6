using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TorriMex.Common.VisualStudio.Tree;
using TorriMex.Common.Controls;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Project;
using TorriMex.Studio.Program;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Forms;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio
{
	/// <summary>
	/// This class performs operation that are related to the Task Visual Tree.
	/// </summary>
	public class TaskVisualTreeManager : IVisualTreeManager
	{
		private Program.Program program;
		private ImageList imageList;
		private IProvideActiveData provideActiveData;
		private IGuiTree guiTree;
		private List<DataElementNode<TaskHeader>> currentPath;

		public TaskTabbedPresenter TaskPresenter { get; set; }

		/// <summary>
		/// Constructor.
		/// </summary>
		public TaskVisualTreeManager(Program.Program prg, IProvideActiveData providerActivate)
		{
			program = prg;
			currentPath = new List<DataElementNode<TaskHeader>>();
			// The path starts as a one-element list holding the tree root, so the manager begins
			// positioned on the root task.
			currentPath.Add(prg.TaskHeadersTree.Root);   // we by default start in the Root node
			provideActiveData = providerActivate;
		}

		/// <summary>
		/// A tree node has been selected. 
		/// </summary>
		/// <param name="treeNodeData">data of the selected node</param>
		private void GuiTree_NodeSelected(ITreeNodeData treeNodeData)
		{
			Console.WriteLine("Node Selected");
		}

		/// <summary>
		/// Find the index of the icon in the ImageList
		/// </summary>
		public int GetIconIndex(ITreeNodeData treeNodeData)
		{
			// Every node handed to this manager is cast to a task-header node; any other node type
			// throws InvalidCastException.
			DataElementNode<TaskHeader> node = (DataElementNode<TaskHeader>)treeNodeData;

			// Unknown task types keep 1, which becomes index 0 after the final subtraction.
			int ImgIndex = 1;
			switch (node.Data.TaskType)
			{
				case com.torrimex.util.TaskFlow.TASKFLOW_TASK:
					ImgIndex = 75;
					break;
				case com.torrimex.util.TaskFlow.TASKFLOW_REFERENCE:
					ImgIndex = 76;
					break;
				case com.torrimex.util.TaskFlow.TASKFLOW_WEB_SERVICE:
					ImgIndex = 77;
					break;
				case com.torrimex.util.TaskFlow.TASKFLOW_COMPONENT:
					ImgIndex = 285;
					break;
			}

			// The task currently reached in the project's task path overrides the type icon, so
			// the active task is marked regardless of its kind.
			var tp = ProjectManager.Instance.TaskPath;
			// The Count check guards Last on an empty path; the comparison is by reference to the
			// header.
			if (tp.Count > 0  && node.Data == tp.Last)
			{
				ImgIndex = 140;
			}
			// indexes are offset by one to handled undifined index (-1)
			return ImgIndex - 1;
		}

		/// <summary>
		/// Get a string describing the node.
		/// </summary>
		public string GetCaption(ITreeNodeData treeNodeData)
		{
			return ((DataElementNode<TaskHeader>)treeNodeData).Data.Name;
		}

		/// <summary>
		/// Set a new caption for the node.
		/// Saves a edited name.
		/// </summary>
		/// <param name="treeNodeData">data of the selected node</param>
		/// <param name="caption">New name</param>
		public void SetCaption(ITreeNodeData treeNodeData, string caption)
		{
			DataElementNode<TaskHeader> node = (DataElementNode<TaskHeader>)treeNodeData;

			//if the name was changed
			if (!node.Data.Name.Equals(caption))
			{
				// The program is flagged before the name is written, so a modified flag is raised
				// for every real rename.
				program.SetHasBeenModified();
				node.Data.Name = caption;
			}
		}

		/// <summary>
		/// Initialize the image list with the icons that should be displayed on the
		/// tree nodes.
		/// </summary>
		public ImageList ImageList
		{
			get
			{
				if (imageList == null)
				{
					// The strips are appended in order, so icon positions in the second and third
					// strips follow on from the first; reordering them shifts every index returned
					// by GetIconIndex.
					imageList = UIUtils.GetImageList(Properties.Resources.ToolImages, 16,
                        17, Color.FromArgb(151, 122, 178));
					imageList.Images.AddStrip(Properties.Resources.ToolImagesCont);
					imageList.Images.AddStrip(Properties.Resources.ToolImagesCont2);
				}
				return imageList;
			}
		}

        public event EventHandler<SelectionChangeEventArgs> PresenterSelectionChanged;

        protected virtual void OnPresenterSelectionChanged(SelectionChangeEventArgs eventArgs)
        {
            EventHandler<SelectionChangeEventArgs> handler = PresenterSelectionChanged;
            if (handler != null) handler(this, eventArgs);
        }

        #region IVisualTreeManager

        public bool ExpandedByDefault 
        {
            get { return true; }
        }

        /// <summary>
        /// Returns the ID of a context menu to popup when node is right-clicked, and null if no
        /// context menu is needed.
        /// </summary>
        public ContextMenuId GetNodeContextMenuId(ITreeNodeData treeNodeData)
        {
            return null;
        }
        public ContextMenuId ContextMenuId
        {
            get
            {
                return new ContextMenuId
                {
                    ClsidActive = Guids.guidMagicStudioCmdSet,
                    MenuId = 4448
                };
            }
        }

        /// <summary>
        /// Return the properties of the current node, which are then displayed in the 'Properties' window.
        /// </summary>
        public Object GetProperties(ITreeNodeData treeNodeData)
        {
            DataElementNode<TaskHeader> node = (DataElementNode<TaskHeader>)treeNodeData;
            TaskHeader theTask = node.Data;
            // Tasks along the node's path are opened first so that the task's element is loaded
            // before its properties are read.
            program.OpenTasksInPath(new TaskPath(node.Path));

            return ((ISelectableObject)theTask.Task.Element).Properties;
        }

        IGuiTree IVisualTreeManager.GuiTree
        {
            get { return guiTree; }
            set
            {
                // A null assignment is ignored, leaving the previous tree and its handlers in
                // place.
                if (value != null)
                {
                    if (guiTree != null)
                    {
                        // Handlers are detached from the old tree before replacing it so events
                        // from it no longer reach this manager.
                        UnregisterEventHandlers();
                    }

                    guiTree = value;
                    RegisterEventHandlers();
                }
            }
        }

        private void RegisterEventHandlers()
        {
            guiTree.NodeDeleted += guiTree_NodeDeleted;
            guiTree.NodePicked += guiTree_NodePicked;
            guiTree.NodeCommitLabelEdit += guiTree_NodeCommitLabelEdit;
            guiTree.NodeSelected += guiTree_NodeSelected;
        }

        private void UnregisterEventHandlers()
        {
            guiTree.NodeDeleted -= guiTree_NodeDeleted;
            guiTree.NodePicked -= guiTree_NodePicked;
            guiTree.NodeCommitLabelEdit -= guiTree_NodeCommitLabelEdit;
            guiTree.NodeSelected -= guiTree_NodeSelected;
        }

        private void guiTree_NodePicked(object sender, TreeNodePickedEventArgs args)
        {
            // A picked node that is not a task-header node is treated as the root: a null task
            // path is passed on and the current path becomes null.
            bool isCurrentPathRoot = (!(args.NodeData is DataElementNode<TaskHeader>));
            List<DataElementNode<TaskHeader>> newCurrentPath =
                 isCurrentPathRoot ? null : ((DataElementNode<TaskHeader>)args.NodeData).Path;
            TaskPath theTaskPath = isCurrentPathRoot ? null : new TaskPath(newCurrentPath);
            program.MoveToTask(theTaskPath, args.ForceMove);
            currentPath = isCurrentPathRoot ? null : newCurrentPath;
            // All nodes are refreshed because the active-task icon in GetIconIndex moves with the
            // pick.
            guiTree.RefreshAllNodes();
        }

        /// <summary>
        /// Notifies to the Main Window that the selected task has changed
        /// </summary>
        /// <param name="sender">the tree</param>
        /// <param name="args">not used</param>
        private void guiTree_NodeSelected(object sender, TreeNodeActionEventArgs args)
        {
            // A node of another type throws here before the null check; only a null node data
            // skips the notification.
            var treeNode = ((DataElementNode<TaskHeader>)args.NodeData);
            if (treeNode != null)
            {
                var taskInfo = new SelectionChangeEventArgs(treeNode.Data);
                OnPresenterSelectionChanged(taskInfo);
            }
        }
      

        /// <summary>
        /// Do work after node has been deleted.
        /// </summary>
        private void guiTree_NodeDeleted(object sender, TreeNodeActionEventArgs args)
        {
        }

        /// <summary>
        /// Do work after label was edited.
        /// </summary>
        private void guiTree_NodeCommitLabelEdit(object sender, TreeNodeActionEventArgs args)
        {
        }

        /// <summary>
        /// Get whether tree nodes allow label edit.
        /// </summary>
        public bool ReadOnly
        {
            get { return false; }
        }
        #endregion IVisualTreeManager

        /// <summary>
        /// Snapshot of a header's name and external flag, with localized category and display names
        /// for the Properties window.
        /// </summary>
        public class TaskProps
        {
            public TaskProps(TaskHeader header)
            {
                this.TaskName = header.Name;
                this.IsExternal = header.IsExternal;
            }
            [LocCategory("Appearance_s"), DisplayName("Task Name")]
            public string TaskName { get; set; }

            [LocCategory("Behavior_s"), DisplayName("Is External")]
            public bool IsExternal { get; private set; }
        }
    }


}
