/*
 * Adapts a program's task tree to a Visual Studio hierarchy window: context-menu and edit commands
 * on nodes become calls on the Program model, after which the displayed nodes and selection are
 * updated to match. Each handled command first asks the host, through CommitChangesDelegate, to
 * commit pending edits and is skipped if that returns false. Paste builds an IPasteStrategy from
 * the paste type, whether the target is the root and whether the program is in cut state, then
 * calls InitData, BeforePaste, Program.PasteTask and AfterPaste in that order. Cut state is held
 * both in the program and in CutNode, and ResetIsInCutState clears both.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using log4net;
using TorriMex.Common.VisualStudio.Tree;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.NodeTypes.Task.PasteStrategies;
using TorriMex.Studio.Project;
using TorriMex.Studio.Program;
using TorriMex.Studio.Utils;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using TorriMex.Studio.Repositories.Programs;


namespace TorriMex.Studio.NodeTypes.Task
{ 
	public class TaskTreeHierarchy : VsHierarchy
	{
        #region Fields

        /// <summary>
        /// Model this tree mirrors; the paste strategies reach it directly through this public
        /// field.
        /// </summary>
        public Program.Program program;
        /// <summary>
        /// Task selected in the program: it starts as the main component's task for the root and is
        /// replaced on each SelectionChanged. OnItemDeleted checks it against the item being
        /// deleted.
        /// </summary>
        private Program.Task activeTask;

        /// <summary>
        /// Writing this field directly skips the SetCutItem and ResetCutItem calls made by the
        /// CutNode setter.
        /// </summary>
        public VsTreeNode cutNode;
        
        public VsTreeNode CutNode
        {
            get
            {
                return cutNode;
            }

            set
            {
                // Acts only on a real change: the old node's cut marking is cleared before the new
                // node is marked. Assigning null only clears the marking, which is how
                // ResetIsInCutState ends a cut.
                if (cutNode != value)
                {
                    if (cutNode != null)
                    {
                        // reset the previous cut item
                        ResetCutItem(cutNode);
                    }

                    cutNode = value;

                    if (cutNode != null)
                    {
                        // set the new cut item
                        SetCutItem(cutNode);
                    }
                }
            }
        }

		// ref, inform the main form that we need to commit the modified task header
		// before paste (while the cut state is on)
        public CommitChangesDelegate CommitChangesDelegate { get; set; }

        #endregion Fields

        #region CTOR

        /// <summary>
        /// The hierarchy's root is the program's task-header tree root. The constructor subscribes
        /// to the program's PropertyChanged and SelectionChanged events so the icons and activeTask
        /// stay current.
        /// </summary>
        public TaskTreeHierarchy(IVsUIHierarchyWindow hierWin, Program.Program program, IVisualTreeManager visualTreeManager) : 
            base(hierWin, program.TaskHeadersTree.Root, visualTreeManager)
		{
			this.program = program;
			program.PropertyChanged += Program_PropertyChanged;
			this.activeTask = ProjectManager.Instance.MainComponent.GetTaskIfExists(this.program.TaskHeadersTree.Root.Data.TaskId);
            RegisterEventHandlers();
        }
        #endregion CTOR

        #region Implementation

        // Hierarchies exec command, this function gets called when a right-click on a VS node is called
        public override int ExecCommand(uint itemid, ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            // Each handled command runs only when CommitChanges returns true. Overwrite also needs
            // a Yes from the confirmation box, which is shown only after the commit succeeds
            // because && short-circuits.
            StudioCommand studioCommand = (StudioCommand)nCmdID;
            switch ((StudioCommand)nCmdID)
            {
			case StudioCommand.ContextMenu_Subtask:
				if (CommitChanges())
				{
                    CreateSubtask(itemid);
                }
				break;
			case StudioCommand.ContextMenu_Parent:
				if (CommitChanges())
				{
                    CreateParent(itemid);
                }
				break;
			case StudioCommand.Edit_Cut:
				if (CommitChanges())
				{
                    Cut(itemid);
                }
                break;
            case StudioCommand.Edit_Copy:
                if (CommitChanges())
                {
                    Copy(itemid);
                }
                break;
            case StudioCommand.Edit_Paste:
                if (CommitChanges())
                {
					// The plain Edit Paste command always pastes as a child.
					Paste(itemid, TreePasteType.PasteAsChild);
                }
                break;
			case StudioCommand.ContextMenu_Paste_As_Sibling:
				if (CommitChanges())
				{
					Paste(itemid, TreePasteType.PasteAsSibling);
				}
				break;
			case StudioCommand.ContextMenu_Paste_OverWrite:
				if (CommitChanges() && MgMessageBox.ConfirmationBox(Properties.Resources.ConfirmOverwrite_s) == MessageBoxResult.Yes)
				{
					Paste(itemid, TreePasteType.Overwrite);
				}
                break;
            }
            // This runs even when CommitChanges refused, so a refused paste or copy still ends cut
            // state. The command is then passed on to the base hierarchy in every case.
            CheckCutState(studioCommand);
            return base.ExecCommand(itemid, ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);

        }

        private void CheckCutState(StudioCommand nCmdID)
        {
            // Edit_Cut is not in this list, so the cut state set by Cut survives until the next
            // copy, paste, subtask or parent command. Commands not listed leave it as it is.
            if (nCmdID == StudioCommand.Edit_Copy || nCmdID == StudioCommand.Edit_Paste || nCmdID == StudioCommand.ContextMenu_Subtask
                            || nCmdID == StudioCommand.ContextMenu_Parent || nCmdID == StudioCommand.ContextMenu_Paste_As_Sibling ||
                            nCmdID == StudioCommand.ContextMenu_Paste_OverWrite)
            {
                ResetIsInCutState();
            }
        }

        /// <summary>
        /// Order matters: cut state is reset, the parent is selected, the active document is moved
        /// off the subtree if needed, then the program deletes the subtask before the hierarchy is
        /// notified and the node removed.
        /// </summary>
        public override int OnItemDeleted(uint itemid)
        {
            // change state so it will be clear that we trace the process
            ResetIsInCutState();

            VsTreeNode node = GetVsTreeNode(itemid);
            DataElementNode<Repositories.Programs.TaskHeader> item = (DataElementNode<Repositories.Programs.TaskHeader>)node.Item;
            log.InfoFormat("Deleting sub task from TaskTreeHierarchy, item is: {0}", node.Item.ToString());
            // Looked up only to check that the main component holds this task before moving the
            // active task.
            Program.Task itemToDelete = ProjectManager.Instance.MainComponent.GetTaskIfExists(item.Data.TaskId);

            // set selection when deleting from external entity
            SelectItem(GetVsTreeNode(item.Parent));

            // User hits delete in designer - delete a subtask
            if (itemToDelete != null && activeTask.DescendsFrom(item.Data))
            {
                // When the active task descends from the deleted item, its parent is picked
                // without activating a document, so the active task is no longer inside the
                // removed subtree.
                OnNodePicked(item.Parent, false, false);
            }

            // The model is changed first; base.OnItemDeleted's result is what this method returns,
            // and the node is then removed with its children.
            program.DeleteSubTask(item);
            int retVal = base.OnItemDeleted(itemid);
            base.Remove(item, true);

            return retVal;
        }

        public override void OnNodePicked(ITreeNodeData treeNodeData, bool shouldActivateNodeDocument, bool forceMove)
        {
            // Picking is skipped when the host refuses to commit; CreateParent, CreateSubtask,
            // SelectTask, OnItemDeleted and the after-cut strategies all go through this check.
            if(CommitChanges())
                base.OnNodePicked(treeNodeData, shouldActivateNodeDocument, forceMove);
        }


        #region SET and GET Property

        public override int SetProperty(uint itemid, int propid, object var)
        {
            // The base applies the value before the node lookup below. For an unknown item the
            // base call has still run, but DISP_E_MEMBERNOTFOUND is returned instead of its
            // result.
            int validChanges = base.SetProperty(itemid, propid, var);

            // Every property id except ParentHierarchy is written to the debug log.
            if (propid != (int)__VSHPROPID.VSHPROPID_ParentHierarchy)
            {
                Log.DebugFormat("SetProperty for itemId ({0}) called with propid = {1}", itemid.ToString(), ((__VSHPROPID)propid).ToString());
            }

            if (GetVsTreeNode(itemid) == null)
            {
                return VSConstants.DISP_E_MEMBERNOTFOUND;
            }

            switch ((__VSHPROPID)propid)
            {
				case __VSHPROPID.VSHPROPID_EditLabel:
                    // Renaming a node ends any pending cut.
                    ResetIsInCutState();
                    break;
            }

            return validChanges;
        }

        public override int GetProperty(uint itemid, int propid, out object pvar)
        {
            if (propid != (int)__VSHPROPID.VSHPROPID_ParentHierarchy)
            {
                Log.DebugFormat("GetProperty for itemId ({0}) called with propid = {1}", itemid.ToString(), ((__VSHPROPID)propid).ToString());
            }

            // pvar must be assigned on every path because it is an out parameter; it stays null
            // unless the base call sets it.
            pvar = null;

            if (GetVsTreeNode(itemid) == null)
            {
                return VSConstants.DISP_E_MEMBERNOTFOUND;
            }

            switch ((__VSHPROPID)propid)
            {
            	case __VSHPROPID.VSHPROPID_EditLabel:
                    DataElementNode<Repositories.Programs.TaskHeader> taskDataNode = (DataElementNode<Repositories.Programs.TaskHeader>)GetVsTreeNode(itemid).Item;

                    // For the main program pvar is still null here, so this always returns
                    // DISP_E_MEMBERNOTFOUND and the main program gets no EditLabel value. Every
                    // other node falls through to the base.
                    if (taskDataNode.Data.IsProgram && taskDataNode.Data.IsMainProgram)
                    {
                        return (pvar != null) ? VSConstants.S_OK : VSConstants.DISP_E_MEMBERNOTFOUND;
                    }
                    break;
            }

            return base.GetProperty(itemid, propid, out pvar);
        }

        #endregion // SET and GET Property methods

        public override int QueryStatusCommand(uint itemid, ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            // The task node is used only by the overwrite and parent cases below.
            DataElementNode<Repositories.Programs.TaskHeader> node = (DataElementNode<Repositories.Programs.TaskHeader>)GetVsTreeNode(itemid).Item;

            // Only the first command in prgCmds is examined.
            switch ((StudioCommand)prgCmds[0].cmdID)
            {
            	case StudioCommand.Edit_Cut:
                    // Cut and Copy are either enabled or hidden, and the base is not consulted for
                    // them.
                    if (IsCutAllowed(itemid))
                    {
                        SetCommandEnabled(ref prgCmds[0]);
                    }
                    else
                    {
                        SetCommandInvisible(ref prgCmds[0]);
                    }
                    return VSConstants.S_OK;

                case StudioCommand.Edit_Paste:
                    // When paste is not allowed the command is left unchanged, but S_OK is still
                    // returned, so the base never sees it.
                    if (IsPasteAllowed(itemid, TreePasteType.PasteAsChild))
                    {
                        SetCommandEnabled(ref prgCmds[0]);
                    }
                    return VSConstants.S_OK;

                case StudioCommand.Edit_Copy:
                    if (IsCopyAllowed(itemid))
                    {
                        SetCommandEnabled(ref prgCmds[0]);
                    }
                    else
                    {
                        SetCommandInvisible(ref prgCmds[0]);
                    }
                    return VSConstants.S_OK;
                case StudioCommand.ContextMenu_Paste_OverWrite:
                    // Overwrite is hidden on the main program, enabled when the program allows it,
                    // and otherwise left to the base hierarchy.
                    if (node.Data.IsProgram && node.Data.IsMainProgram)
                    {
                        SetCommandInvisible(ref prgCmds[0]);
                        return VSConstants.S_OK;
                    }
                    if (IsPasteAllowed(itemid, TreePasteType.Overwrite))
                    {
                        SetCommandEnabled(ref prgCmds[0]);
                        return VSConstants.S_OK;
                    }
                    break;
            	case StudioCommand.ContextMenu_Parent:
                    // New Parent is hidden on the main program; for every other node the base
                    // hierarchy decides.
                    if (node.Data.IsProgram && node.Data.IsMainProgram)
                    {
                        SetCommandInvisible(ref prgCmds[0]);
                        return VSConstants.S_OK;
                    }
                    break;
            	case StudioCommand.ContextMenu_Paste_As_Sibling:
                    if (IsPasteAllowed(itemid, TreePasteType.PasteAsSibling))
                    {
                        SetCommandEnabled(ref prgCmds[0]);
                    }
                    return VSConstants.S_OK;
            }

            return base.QueryStatusCommand(itemid, ref pguidCmdGroup, cCmds, prgCmds, pCmdText);
        }
        #endregion Implementation

        #region Event Handlers
        private void RegisterEventHandlers()
        {
        	// Keeps activeTask in step with the program's selection.
        	program.SelectionChanged += ActiveTaskChanged;
        }

        private void UnRegisterEventHandlers()
        {
        	program.SelectionChanged -= ActiveTaskChanged;
        }

        // Handle Data Model event changes
        private void ActiveTaskChanged(System.Collections.IList newSelection, bool forceRefresh)
        {
            // Only the first selected item is kept; it is cast to Program.Task.
            activeTask = (Program.Task)newSelection[0];
        }

        protected override void BeforeNodeCommitLabelEdit(ITreeNodeData treeNodeData)
        {
            DataElementNode<Repositories.Programs.TaskHeader> nodeToBeEdited = (DataElementNode<Repositories.Programs.TaskHeader>)treeNodeData;
            // The program opens the tasks along the edited node's path before the base commits the
            // new label.
            program.OpenTasksInPath(new TaskPath(nodeToBeEdited.Path));
            base.BeforeNodeCommitLabelEdit(treeNodeData);
        }

        /// <summary>
        /// Handle Program property changes, especially TaskType change
        /// </summary>
        private void Program_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // change visual node on program property change
            switch (e.PropertyName)
            {
                // Based on the program type change our tree icons
                case "TaskType":
                case "Name":
                    // A change to the program's TaskType or Name redraws every node; other
                    // property changes are ignored.
                    RefreshAllNodes();
                    break;
            }
        }

        #endregion Event Handlers

        #region HandledLogic

        public override int ShowSpecificDeleteRemoveMessage(uint dwDelItemOps, uint cDelItems, uint[] rgDelItems, out int pfShowStandardMessage, out uint pdwDelItemOp)
        {
            // Zero suppresses the standard delete message, so only the message built here is
            // shown.
            pfShowStandardMessage = 0;
            pdwDelItemOp = 0;
            
            string confirmDeleteFormat = Properties.Resources.ConfirmDeleteSubtask_s;
            // Only the first item in rgDelItems is named in the message, even when several are
            // being deleted.
            VsTreeNode node = GetVsTreeNode(rgDelItems[0]);
            string objectName = visualTreeManager.GetCaption(node.Item);
            MessageBoxResult answer = MgMessageBox.ConfirmationBox(string.Format(confirmDeleteFormat, objectName));
            // pdwDelItemOp becomes 1 on Yes and stays 0 otherwise; S_OK is returned either way.
            if(answer == MessageBoxResult.Yes)
                pdwDelItemOp = 1;
            return VSConstants.S_OK;
        }
        /// <summary>
        /// Create a temporary parent item (until user inputs the Task Name)
        /// </summary>
        private void CreateParent(uint itemid)
        {
            VsTreeNode contextMenuNode = GetVsTreeNode(itemid);
            bool isRoot = contextMenuNode.Id == VSConstants.VSITEMID_ROOT;
            DataElementNode<Repositories.Programs.TaskHeader> childNodeItem = (DataElementNode<Repositories.Programs.TaskHeader>)contextMenuNode.Item;
            log.InfoFormat("Creating a parent task from TaskTreeHierarchy, child is: {0}", contextMenuNode.Item.ToString());
            // The program creates the new parent in the model. It may come back as the new tree
            // root, which CreateParentInHierarchy checks.
            DataElementNode<Repositories.Programs.TaskHeader> newParentItem = program.CreateParent(childNodeItem);
            VsTreeNode newParentNode;

			// UI create the new parent
			CreateParentInHierarchy(childNodeItem, newParentItem, out newParentNode);

            // The model task's parent is updated after the new node exists in the hierarchy. The
            // new parent is then picked, and the program re-syncs task ids with the DLL.
            SelectItem(newParentNode);
			ProjectManager.Instance.MainComponent.GetTaskIfExists(childNodeItem.Data.TaskId).SetParent(newParentItem.Data.TaskId);

			// create a new document (for the new parent) and calc primery external entities
            OnNodePicked(newParentItem, true, false);

			// update taskIds indexes to take into account the recent addition
			program.SyncProgramAndSubTasksDataWithDll(true);
        }

		// create the newParent and update the hierarchy
		private void CreateParentInHierarchy(DataElementNode<Repositories.Programs.TaskHeader> childNodeItem, DataElementNode<Repositories.Programs.TaskHeader> newParentItem, out VsTreeNode newParentNode)
		{
			// if adding a parent (and the root also becomes the parent) - remove the node in its place and 
			// actually delete the child from the root and add it as parent's child
			if (newParentItem == program.TaskHeadersTree.Root)
			{
				// When the new parent is the tree root, the child's root node is replaced and the
				// new root is invalidated so its children are re-read.
				ReplaceRootNode(childNodeItem, newParentItem);
				// Notify ExternalEntitiesFilter that its children have been updated 
				newParentNode = GetVsTreeNode(newParentItem);
				OnInvalidateItems(newParentNode.Id);
			}
			else
			{
				// Otherwise the new node is added, and its own parent, whose child list changed,
				// is invalidated.
				AddNode(newParentItem, false);
				newParentNode = GetVsTreeNode(newParentItem);
				OnInvalidateItems(GetVsTreeNode(newParentNode.ParentItem).Id);
			}
		}

        private void CreateSubtask(uint itemid)
        {
            // The model creates the subtask, the node is added without selection, and then it is
            // selected and picked so its document opens.
            VsTreeNode contextMenuNode = GetVsTreeNode(itemid);
            log.InfoFormat("Creating a new sub task from TaskTreeHierarchy, parent is: {0}", contextMenuNode.Item.ToString());
            DataElementNode<Repositories.Programs.TaskHeader> newSubtaskItem = program.CreateSubTask((DataElementNode<Repositories.Programs.TaskHeader>)contextMenuNode.Item);
            AddNode(newSubtaskItem, false);

            ITreeNodeData itemToSelect = newSubtaskItem;
            VsTreeNode nodeToSelect = GetVsTreeNode(itemToSelect);
            SelectItem(nodeToSelect);

			// create a new document (for the new parent) and calc primary external entities
            OnNodePicked(newSubtaskItem, true, false);
        }

        private void Cut(uint itemid)
        {
            VsTreeNode contextMenuNode = GetVsTreeNode(itemid);
            log.InfoFormat("Copying a task from TaskTreeHierarchy, task is: {0}", contextMenuNode.Item.ToString());
            // The program records the cut, and setting CutNode marks the node. Paste then finds
            // cut state and picks an after-cut strategy.
            program.CutTask((DataElementNode<Repositories.Programs.TaskHeader>)contextMenuNode.Item);
            CutNode = contextMenuNode;
        }

        private void Copy(uint itemid)
        {
            VsTreeNode contextMenuNode = GetVsTreeNode(itemid);
            log.InfoFormat("Copying a task from TaskTreeHierarchy, task is: {0}", contextMenuNode.Item.ToString());
            // Copy leaves CutNode alone; ExecCommand's CheckCutState then clears any earlier cut.
            program.CopyTask((DataElementNode<Repositories.Programs.TaskHeader>)contextMenuNode.Item);
        }

		/// <summary>
		/// Paste in the unified tree.
		/// </summary>
		private IPasteStrategy CreatePasteStrategy(TreePasteType treePasteType, bool isRoot)
        {
            // Overwrite on the root always uses OverwriteRootStrategy, whatever the cut state.
            // Child, sibling and subtask overwrite use the after-cut variant only while the
            // program is in cut state; for example, PasteAsSibling after Cut gives
            // PasteAsSiblingAfterCutStrategy. A type not listed leaves the result null.
            IPasteStrategy pasteStrategy = null;

            switch (treePasteType)
            {
                case TreePasteType.PasteAsChild:
                    if (IsInCutState())
                    {
                        pasteStrategy = new PasteAsChildAfterCutStrategy(this);
                    }
                    else
                    {
                        pasteStrategy = new PasteAsChildStrategy(this);
                    }
                    break;
                case TreePasteType.PasteAsSibling:
                    if (IsInCutState())
                    {
                        pasteStrategy = new PasteAsSiblingAfterCutStrategy(this);
                    }
                    else
                    {
                        pasteStrategy = new PasteAsSiblingStrategy(this);
                    }
                    break;
                case TreePasteType.Overwrite:
					if (isRoot)
					{
						pasteStrategy = new OverwriteRootStrategy(this);
					}
					else if (IsInCutState())
                    {
                        pasteStrategy = new OverwriteSubTaskAfterCutStrategy(this);
                    }
                    else
                    {
                        pasteStrategy = new OverwriteSubTaskStrategy(this);
                    }
                    break;
            }

            return pasteStrategy;
        }

        private void Paste(uint itemid, TreePasteType treePasteType)
        {
            VsTreeNode node = GetVsTreeNode(itemid);
            // The target counts as root only when its id is VSITEMID_ROOT.
            IPasteStrategy pasteStrategy = CreatePasteStrategy(treePasteType, node.Id == VSConstants.VSITEMID_ROOT);
            program.TaskHeadersTree.IsInCutState();
            // The target item is captured before InitData, which may replace node with its parent,
            // so PasteTask still receives the node the user chose.
            ITreeNodeData userPasteNodeItem = node.Item;

			//Init data for it and pass it to the antoher func
            pasteStrategy.InitData(ref node);

            log.InfoFormat("Pasting a task from TaskTreeHierarchy, toPasteNodeItem is: {0}, TreePasteType: {1}", node.Item.ToString(), treePasteType.ToString());

            // BeforePaste runs before the program pastes, and the new header is stored on the
            // strategy before AfterPaste reads it.
            pasteStrategy.BeforePaste(node);
            ((PasteStrategyBase)pasteStrategy).NewTaskHeader = program.PasteTask((DataElementNode<Repositories.Programs.TaskHeader>)userPasteNodeItem, treePasteType);
            pasteStrategy.AfterPaste(node);
        }

        private bool IsCopyAllowed(uint itemid)
        {
            VsTreeNode node = GetVsTreeNode(itemid);
            log.InfoFormat("Checking if copy is allowed from TaskTreeHierarchy, task is: {0}", node.Item.ToString());
            return program.IsCopyAllowed((DataElementNode<Repositories.Programs.TaskHeader>)node.Item);
        }

        private bool IsCutAllowed(uint itemid)
        {
            VsTreeNode node = GetVsTreeNode(itemid);
            log.InfoFormat("Checking if cut is allowed from TaskTreeHierarchy, task is: {0}", node.Item.ToString());
            return program.IsCutAllowed((DataElementNode<Repositories.Programs.TaskHeader>)node.Item);
        }

        private bool IsInCutState()
        {
            log.InfoFormat("Checking if in cute state from TaskTreeHierarchy");
            // When the program is no longer in cut state, both states are reset, so a stale cut
            // marking in the tree is cleared when it is queried.
            bool isInCutState = program.IsInCutState();
            if (!isInCutState)
            {
                ResetIsInCutState();
            }
            return isInCutState;
        }

        public void ResetIsInCutState()
        {
            log.InfoFormat("reset cut state from TaskTreeHierarchy");
            // The program's cut state is cleared, and assigning null through the CutNode setter
            // removes the old node's marking.
            program.ResetIsInCutState();
            CutNode = null;
        }

        private bool IsPasteAllowed(uint itemid, TreePasteType pasteType)
        {
            VsTreeNode node = GetVsTreeNode(itemid);
            log.InfoFormat("Checking if paste is allowed from TaskTreeHierarchy, task is: {0}", node.Item.ToString());
            return program.IsPasteAllowed((DataElementNode<Repositories.Programs.TaskHeader>)node.Item, pasteType);
        }

        private bool CommitChanges()
        {
            // With no delegate registered, commands always proceed.
            return CommitChangesDelegate == null || CommitChangesDelegate();
        }

        #endregion HandledLogic

        #region Search in Tree
        public VsTreeNode FindItemInTree(uint subTreeRootId, Repositories.Programs.TaskHeader taskHeader)
		{
			// subTreeRootId is ignored: the whole tree is searched with a callback that matches on
			// TaskId.
			VsHierarchy.IsEqualItem calback = new VsHierarchy.IsEqualItem(IsEqualTaskId);
			return FindItemInTree(calback, taskHeader);
		}

        private bool IsEqualTaskId(object item, object taskHeader)
		{
			Repositories.Programs.TaskHeader localTask = ((DataElementNode<Repositories.Programs.TaskHeader>)item).Data;
			Repositories.Programs.TaskHeader currTaskHeader = (Repositories.Programs.TaskHeader)taskHeader;
			// Nodes match by TaskId equality alone, not by object reference.
			if (localTask.TaskId.Equals(currTaskHeader.TaskId))
			{
				return true;
			}
			return false;
		}

		private void SelectTask(VsTreeNode selectItem)
		{
			DataElementNode<Repositories.Programs.TaskHeader> selectItemData = (DataElementNode<Repositories.Programs.TaskHeader>)selectItem.Item;
			// this setup the program selection setter that will update the Properties panel and the related document (through its Init method)
			OnNodePicked(selectItemData, true, true);
			base.SelectItem(selectItem);
		}

		public void FindTaskAndSelect(Repositories.Programs.TaskHeader findTask)
		{
			// the (subTreeRootId=0) is not used
			VsTreeNode foundItem = FindItemInTree(0, findTask);
			DataElementNode<Repositories.Programs.TaskHeader> foundItemData = (DataElementNode<Repositories.Programs.TaskHeader>)foundItem.Item;
			// The found node is picked with a forced move and then selected.
			SelectTask(foundItem);
		}
        #endregion Search in Tree

        /// <summary>
        /// Static logger named after the declaring type, shared by every instance.
        /// </summary>
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
