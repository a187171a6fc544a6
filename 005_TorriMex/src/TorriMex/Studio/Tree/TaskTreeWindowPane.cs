using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using TorriMex.Common;
using TorriMex.Common.VisualStudio.Tree;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Repositories;

namespace TorriMex.Studio.Tree
{
	/// <summary>
	/// Tree window pane of the Task Tree tool window.
	/// </summary>
	[Guid(Guids.guidTaskTreeWindowPane)]
	public class TaskTreeWindowPane : VsHierarchyWindowPane
	{
        /// <summary>
        /// Default caption comes from the resources. The constructor passes an empty caption to the
        /// base and then sets this one.
        /// </summary>
        public string DefaultCaption = Properties.Resources.TaskTree_s;

		/// <summary>
		/// Constructor.
		/// </summary>
		public TaskTreeWindowPane() : base("")
		{
            Caption = DefaultCaption;
		}

        public WindowPane OwningPane { get; set; }

		/// <summary>
		/// Activate the Task Editor document when a tree node is picked.
		/// </summary>
		/// <param name="treeNodeData">The tree node to pick.</param>
		/// <param name="shouldActivateNodeDocument">Whether the owning document should be activated.</param>
		protected override void HandleNodePicked(ITreeNodeData treeNodeData, bool shouldActivateNodeDocument)
        {
            // OwningPane must be set and be an EditorPaneBase whenever activation is requested.
            // Otherwise only the tree selection changes.
            if (shouldActivateNodeDocument)
            {
                ((EditorPaneBase)OwningPane).ActivatePane();
            }
        }

        /// <summary>
        /// Setup tool bar commands that are targeted at the tree.
        /// </summary>
        protected void SetupCommands()
		{
            // Each command below but the checker's is handled only by forwarding. HandleCommand
            // and QueryCommandStatus pass the work to the owning task editor pane.
            OleMenuCommandService mcs = ((StudioPackageBase)Package).GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
            if (null != mcs)
    		{
                addCommand(mcs, new CommandType(StudioCommand.TaskEditorChangeStatusToSpec, null));
                addCommand(mcs, new CommandType(StudioCommand.TaskEditorChangeStatusToNeedsCoding, null));
                addCommand(mcs, new CommandType(StudioCommand.TaskEditorChangeStatusToModified, null));
                addCommand(mcs, new CommandType(StudioCommand.TaskEditorChangeStatusToDone, null));
                addCommand(mcs, new CommandType(StudioCommand.TaskEditorChangeStatusToTestOk, null));
                addCommand(mcs, new CommandType(StudioCommand.TaskEditorChangeStatusToProduction, null));
                addCommand(mcs, new CommandType(StudioCommand.TaskEditorDesignerView, null));
                addCommand(mcs, new CommandType(StudioCommand.TaskEditorListingView, null));
                addCommand(mcs, new CommandType(StudioCommand.TaskEditorOpenAsXml, null));
                addCommand(mcs, new CommandType(StudioCommand.TaskEditorOpenAsXmlWithSchemaVersion, null));
                addCommand(mcs, new CommandType(StudioCommand.TaskEditorResetWindowLayout, null));
                addCommand(mcs, new CommandType(StudioCommand.TaskEditorClearCompilationWarnings, null));
                addCommand(mcs, new CommandType(StudioCommand.TaskEditorOpenXrefNewPane, null));
                addCommand(mcs, new CommandType(StudioCommand.TaskEditorOpenProperties, null));
                addCommand(mcs, new CommandType(StudioCommand.TaskEditorExecuteCheckerTask, null));
                addCommand(mcs, new CommandType(StudioCommand.TaskEditorDoDefaultAction, null));
            }
        }

        /// <summary>
        /// Tool window code to execute after the tool window is created.
        /// </summary>
        public override void OnToolWindowCreated()
        {
            base.OnToolWindowCreated();

            // Commands are registered after the base setup, once the pane's Package is available
            // for the service lookup.
            SetupCommands();
        }

		/// <summary>
		/// Add a command to the menu command service.
		/// </summary>
		/// <param name="mcs">The command service to add the command to.</param>
		/// <param name="command">The command to add.</param>
        void addCommand(IMenuCommandService mcs, CommandType command)
        {
            // The StudioCommand value becomes the numeric command ID in the shared command set.
            // HandleCommand casts it back, so the two must stay in step.
            CommandID cmdId = new CommandID(Guids.guidMagicStudioCmdSet, (int)command.ID);
            OleMenuCommand menuCommand = new OleMenuCommand(this.HandleCommand, cmdId);
            menuCommand.BeforeQueryStatus += QueryCommandStatus;
            mcs.AddCommand(menuCommand);
        }

        /// <summary>
        /// Handle menu command events.
        /// </summary>
        /// <param name="sender">The command sender.</param>
        /// <param name="e">The event.</param>
		protected void HandleCommand(object sender, EventArgs e)
		{
            // Without an owning pane a command does nothing. QueryCommandStatus also hides every
            // command in that state.
            if (null != OwningPane)
            {
                TorriMex.Studio.Forms.StudioCommand cmd = (TorriMex.Studio.Forms.StudioCommand)((MenuCommand)sender).CommandID.ID;
                // The checker command is handled here rather than in the editor because it needs
                // the tree's selection. At least one node must be selected, and the first selected
                // node must wrap a TaskHeader.
                if (cmd == TorriMex.Studio.Forms.StudioCommand.TaskEditorExecuteCheckerTask)
                {
                    DataElementNode<TaskHeader> selectedTask = Hierarchy.GetSelectedNodes()[0].Item as DataElementNode<TaskHeader>;
                    ((TaskEditorPane)OwningPane).ExecuteChecker(selectedTask.Data.TaskId);
                    return;
                }
                ((TaskEditorPane)OwningPane).HandleTaskCommand(sender, e);
            }
        }

        /// <summary>
        /// Query whether menu commands are enabled.
        /// </summary>
        /// <param name="sender">The command sender.</param>
        /// <param name="e">The event.</param>
	    protected void QueryCommandStatus(object sender, EventArgs e)
        {
            OleMenuCommand command = (OleMenuCommand)sender;
            if (null != OwningPane && command.CommandID.ID == (int)TorriMex.Studio.Forms.StudioCommand.TaskEditorExecuteCheckerTask)
            {
                // HandleCommand runs the check itself, on the task of the first selected node.
                var selectedNodes = Hierarchy.GetSelectedNodes();
                command.Visible = command.Enabled = selectedNodes.Count > 0 && selectedNodes[0].Item is DataElementNode<TaskHeader>;
            }
            else if (null != OwningPane)
            {
                ((TaskEditorPane)OwningPane).QueryTaskCommandStatus(sender, e);
            }
            else
            {
                // With no editor to forward to, the commands are both disabled and hidden rather
                // than shown greyed out.
                command.Enabled = command.Visible = false;
            }
        }
    }
}
