/*
 * Opens the task editor for a program identified by its ISN and hands its editor control on as the
 * next navigation target. Execute resolves the ISN through the programs repository, finds or
 * creates the matching program node in the current project, and opens it for editing. It then
 * checks that the task editor pane now shows that program. Each failure ends the navigation with
 * OperationCanceledException.
 */
using log4net;
using TorriMex.Studio;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Validation;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;

namespace TorriMex.Studio.Navigation
{
    public class NavigateToTaskEditor : INavigation
    {
        static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        StudioPackageBase package;
        int taskIsn = -1;

        public NavigateToTaskEditor(StudioPackageBase package, int taskIsn)
        {
            this.package = package;
            this.taskIsn = taskIsn;
        }

        public object Execute(object precedingNavigationTarget)
        {
            // The repository is cast to MultipleElementManager to look the reference up by ISN; a
            // null reference means no task header has that ISN.
            var refs = ((MultipleElementManager)ProjectManager.Instance.MainComponent.ProgramsRepository).GetElementReference(this.taskIsn);
            if (refs == null)
            {
                throw new OperationCanceledException("Could not find task header with ISN " + taskIsn);
            }

            TaskHeader hdr = refs.ReferenceAs<TaskHeader>();
            log.Debug("Navigating to task editor of " + hdr);

            if (package.GetCurrentProject() is OAGartaniaProject currentProject)
            {
                var programList = new List<Studio.NodeTypes.ProgramNode>();
                currentProject.Project.FindNodesOfType<Studio.NodeTypes.ProgramNode>(programList);
                // A node already holding this header is reused; otherwise one is looked up by its
                // source file path under the project's Source folder, and it is added to the
                // project if that lookup also fails.
                var programNode = programList.Find(node => node.Element == hdr);
                if (programNode == null)
                {
                    var absPath = Path.Combine(currentProject.Project.BaseURI.AbsoluteUrl, @"Source\", (refs.ReferencedElement as TaskHeader).SourceFileName);
                    programNode = currentProject.Project.FindChild(absPath) as Studio.NodeTypes.ProgramNode;
                    if (programNode == null)
                    {
                        ((GartaniaProjectNode)currentProject.Project).AddProgramNode(@"Source\" + (refs.ReferencedElement as TaskHeader).SourceFileName);
                        programNode = currentProject.Project.FindChild(absPath) as Studio.NodeTypes.ProgramNode;
                    }
                    // Only nodes found by path or newly added get this caption callback; a node
                    // found in the list keeps its own.
                    programNode.CaptionCallback = elementRef => Program.Task.GetTaskDisplayName(elementRef);
                }
                // Taken before Edit so that it reflects the state before this navigation; only a
                // pane that was already open gets OnNavigatingToPane.
                bool wasOpen = package.IsEditorPaneOpen(typeof(TaskEditorPane));
                programNode.Edit(false);

                EditorPaneBase editorPane;
                if (!package.GetEditorPane(typeof(TaskEditorPane), out editorPane))
                {
                    throw new OperationCanceledException("Could not reach document pane for " + hdr);
                }
                // The pane found may show another program, so its ISN is compared with the
                // header's before the pane is used.
                if (((TaskEditorPane)editorPane).GetProgramIsn() != hdr.Isn)
                {
                    throw new OperationCanceledException("Could not reach document pane for " + hdr);
                }
                if (wasOpen)
                {
                    ((TaskEditorPane)editorPane).OnNavigatingToPane();
                }
                // The editor control is made visible and returned, becoming the preceding target
                // of the next step.
                var tedv = editorPane.EditorControl;
                editorPane.EditorControl.Visibility = System.Windows.Visibility.Visible;
                log.Debug("Currently positioned on " + tedv);
                return tedv;
            }
            // Reached when the current project is not an OAGartaniaProject.
            throw new OperationCanceledException("Could not determine the current project.");
        }
    }
}
