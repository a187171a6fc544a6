/*
 * Opens the arguments dialog for a call and, when only the called task's id is known, loads the
 * called program or subtask first so the dialog has a task object to work with. LoadTaskIfNeeded
 * runs before the dialog is built. It writes into the shared argumentsDialogData the loaded task
 * object and a flag saying whether it must be released. DialogClosed calls UnLoadTaskIfNeeded,
 * which reads that flag, releases the program or subtask, writes back the main component's task
 * path saved before loading, and clears the shared fields. A clone of the argument list taken at
 * construction is returned as the original value.
 */
using System;
using System.ComponentModel;
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Arguments;
using TorriMex.Studio.Project;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Property.PropertiesPresenters;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    class ArgumentsUIEditor : UIEditorDialog
    {
        /// <summary>
        /// Shared with ArgumentsDialog; carries the called task id, the loaded task object and the
        /// calledTaskWasLoaded flag between load, dialog and unload.
        /// </summary>
        private ArgumentsDialogData argumentsDialogData;
        /// <summary>
        /// Assigned only on the load path, and written back to the main component in
        /// UnLoadTaskIfNeeded, which runs only when that path set calledTaskWasLoaded.
        /// </summary>
        private TaskPath taskPathBeforeOpenDialog;
        private ArgumentList saveArgumentList;
        public ArgumentsUIEditor(ArgumentsDialogData argumentsDialogData, IPropertyListContainer container)
            : base(container, PropType.Parameters)
        {
            this.argumentsDialogData = argumentsDialogData;
            // The clone is taken before any dialog opens, so it holds the list as it was when the
            // editor was created.
            this.saveArgumentList = (ArgumentList)argumentsDialogData.ArgumentList.argumentList.Clone();
        }

        public override ISelectionDialog CreateSelectionDialog(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Must run before the dialog is constructed so that CalledTaskObject is already filled
            // when ArgumentsDialog reads argumentsDialogData.
            LoadTaskIfNeeded();
            return new ArgumentsDialog(argumentsDialogData);
        }

        private void LoadTaskIfNeeded()
        {
            // Acts only when an id exists but no object does; with a null id or an already loaded
            // object nothing is loaded and the flag is left unchanged.
            if (argumentsDialogData.CalledTaskObject == null && argumentsDialogData.CalledTaskId != null)
            {
                this.taskPathBeforeOpenDialog = new TaskPath(ProjectManager.Instance.MainComponent.TaskPath);
                // Not loaded yet: load it.(allow passing arguments even in tasks that are not loaded)
                TaskId tasIdToLoad = argumentsDialogData.CalledTaskId;
                if (argumentsDialogData.IsProgram)
                {
                    bool wasLoadedBefore = false;
                    // wasLoadedBefore is filled through ref by the call and copied into
                    // calledTaskWasLoaded below, which decides whether closing releases the
                    // program.
                    Program.Program calledProgram = Program.Program.OpenAndLoadProgram(tasIdToLoad.ComponentGlobalIsn, tasIdToLoad.programIsn, ref wasLoadedBefore);
                    // The push/pop pair brackets the tree initialisation so it runs under the
                    // called component's index.
                    StudioDllWrapper.Instance.PushCtlIndex(tasIdToLoad.ComponentGlobalIsn);  // reload dc.TaskHeadersTree
                    // When the program cannot be opened, the tree is not initialised and
                    // CalledTaskObject stays null, so the dialog opens without a task object.
                    if (calledProgram != null)
                        calledProgram.TaskHeadersTree.InitData(false, false/*no force*/, new DataElementTree<TaskHeader>.GetExtraDataDelegate(calledProgram.GetExtraDataTaskHeaderDelegate));
                    StudioDllWrapper.Instance.PopCtlIndex();
                    // OpenAndLoadProgram sets it only when it created the program: that one is released on close.
                    argumentsDialogData.calledTaskWasLoaded = wasLoadedBefore;
                    if (calledProgram != null)
                    {
                        argumentsDialogData.CalledTaskObject = calledProgram.RootTask;
                    }
                }
                else
                {
                    // The current task is made active before its direct subtask is looked up and
                    // loaded.
                    StudioDllWrapper.Instance.SetCurrentTaskAsActive(argumentsDialogData.CurrentTask.Handle);
                    Program.Program calledProgram = ProjectManager.Instance.MainComponent.ProgramsFactory.GetProgramIfExist(tasIdToLoad.programIsn);
                    Task currentTask = container.PropertiesViewModel.Task;
                    // Values of 0 or less skip loading and leave CalledTaskObject null; for
                    // example displayIndex 3 loads child index 2 and reads parentNode.Children[2].
                    int displayIndex = currentTask.Program.SubTaskIsnToDisplayIndex(currentTask.path, tasIdToLoad.subtaskIsn);
                    // -1 - DisplayIndexToCurrTaskChildrenIdx, 1 - displayIndex of root task (1 based)
                    if (displayIndex > 0)
                    {
                        calledProgram.LoadDirectSubTaskOfTheCurrentTask(displayIndex - 1);
                        DataElementNode<TaskHeader> parentNode = currentTask.Program.TaskHeadersTree.Find(currentTask.Path);
                        DataElementNode<TaskHeader> thisNode = parentNode.Children[displayIndex - 1];
                        TaskHeader cth = thisNode.Data;
                        Task task = ProjectManager.Instance.MainComponent.GetTaskIfExists(cth.TaskId);
                        // A null result means the subtask is not open yet; the flag is set before
                        // opening it so closing the dialog unloads it.
                        if (task == null)
                        {
                            argumentsDialogData.calledTaskWasLoaded = true;
                            task = currentTask.OpenAndLoadSubTask(new TaskPath(thisNode.Path));
                        }
                        if (task != null)
                        {
                            argumentsDialogData.CalledTaskObject = task;
                        }
                    }
                }
            }
        }

        public override void DialogClosed(bool wasChanged)
        {
            // Unloading happens before the base close handling runs.
            UnLoadTaskIfNeeded();
            base.DialogClosed(wasChanged);
        }

        protected override object GetOriginalReturnValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Hands back the snapshot from construction rather than the value passed in.
            return saveArgumentList;
        }

        void UnLoadTaskIfNeeded()
        {
            // When the flag is not set, the task was already in memory before the dialog and is
            // left loaded.
            if (argumentsDialogData.calledTaskWasLoaded)
            {
                TaskId calledTaskId = argumentsDialogData.CalledTaskId;
                ComponentBase component = ProjectManager.Instance.GetComponent(argumentsDialogData.CalledTaskId.ComponentGlobalIsn);
                if (argumentsDialogData.IsProgram)
                {
                    // The outer push covers the program lookup and CheckAndRemoveProgram; the
                    // inner push/pop covers only the forced tree rebuild, and each push has its
                    // own pop.
                    StudioDllWrapper.Instance.PushCtlIndex(argumentsDialogData.CalledTaskId.ComponentGlobalIsn);
                    Program.Program p = component.ProgramsFactory.GetProgramIfExist(calledTaskId.programIsn);
                    StudioDllWrapper.Instance.PushCtlIndex(calledTaskId.ComponentGlobalIsn); // reload dc.TaskHeadersTree
                    p.TaskHeadersTree.InitData(false, true/*force*/, new DataElementTree<TaskHeader>.GetExtraDataDelegate(p.GetExtraDataTaskHeaderDelegate));
                    StudioDllWrapper.Instance.PopCtlIndex();
                    component.CheckAndRemoveProgram(argumentsDialogData.CalledTaskId.programIsn, false, false); // release it!!!
                    StudioDllWrapper.Instance.PopCtlIndex();
                }
                else
                {
                    // The program is looked up in the main component while RemoveTask below uses
                    // the component resolved from the called id.
                    Program.Program p = ProjectManager.Instance.MainComponent.ProgramsFactory.GetProgramIfExist(calledTaskId.programIsn);
                    StudioDllWrapper.Instance.SetCurrentTaskAsActive(argumentsDialogData.CalledTaskObject.Handle);
                    StudioDllWrapper.Instance.PushCtlIndex(calledTaskId.ComponentGlobalIsn);  // reload dc.TaskHeadersTree
                    p.UnLoadDirectSubTaskOfTheCurrentTask(argumentsDialogData.CalledTaskObject.TaskHeader);
                    StudioDllWrapper.Instance.PopCtlIndex();
                    component.RemoveTask(calledTaskId);
                }
                // Resetting the flag and object after restoring the path makes a second close with
                // no new load do nothing.
                ProjectManager.Instance.MainComponent.TaskPath = taskPathBeforeOpenDialog;
                argumentsDialogData.calledTaskWasLoaded = false;
                argumentsDialogData.CalledTaskObject = null;
            }
        }
    }
}
