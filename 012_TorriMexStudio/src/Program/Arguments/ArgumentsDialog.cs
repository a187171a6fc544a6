/*
 * Builds and runs a modal dialog for editing the argument list of a task call or event.
 * ArgumentsDialogData wraps a clone of the caller's ArgumentList in an ArgumentsManager.
 * ArgumentsDialog builds a presenter from that data, wraps it in an OK/Cancel provider and a
 * TransientTaskElementManagerContentProvider, and shows the result over the studio main window.
 * SelectedItem then copies the edited lines into a fresh ArgumentList for the caller to read.
 */
using System;
using TorriMex.Studio.Forms;
using TorriMex.Common.Forms;
using TorriMex.Studio.Forms.Dialog;
using System.Windows;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.DataElement;
 
namespace TorriMex.Studio.Program.Arguments
{
    class ArgumentsDialog : ISelectionDialog
    {
        private DialogWindow     argumentsWindow;
        private PresenterBase    presenter;
        private ArgumentsDialogData dialogData;

        /// <summary>
        /// InitWindow reads only its parameter, so it can run before the field is assigned;
        /// SelectedItem is the member that needs the field.
        /// </summary>
        public ArgumentsDialog(ArgumentsDialogData dialogData)
        {
            InitWindow(dialogData);
            this.dialogData = dialogData;
        }

        private void InitWindow(ArgumentsDialogData dialogData)
        {
            presenter = new ArgumentsPresenterFactory().CreateDialogPresenter(dialogData);
            // The title is the arguments label, a space, and the called task's name, or just the
            // label and a space when there is no called task object; the preferred size follows
            // the presenter's own Width and Height.
            IDialogContentProvider provider = new OKCancelContentProvider(null) { ContentPresenter = presenter, Title = 
                string.Format("{0} {1}",Resources.CrfStrArguments_s, dialogData.CalledTaskObject != null? dialogData.CalledTaskObject.Name:string.Empty), PreferredSize = new System.Windows.Size(presenter.Width, presenter.Height) };
            // On commit the callback writes lastArgIsn back into the task's IsnArgument, so the
            // ISNs handed out by ArgumentsManager.CreateLine are recorded on the task and not
            // reused.
            provider = new TransientTaskElementManagerContentProvider(dialogData.ArgumentList.Task, dialogData.ArgumentList, provider)
            {
                CommitChangesCallback = (t,em) =>
                {
                    dialogData.ArgumentList.Task.TskrData.IsnArgument = dialogData.ArgumentList.lastArgIsn;
                }
            };
            // The studio main window handle is the owner, so the dialog opens over it; the minimum
            // size keeps the grid usable when resized.
            argumentsWindow = new DialogWindow(provider, (IntPtr)Project.ProjectManager.VsMainWindow, true, WindowStyle.None);
            argumentsWindow.MinHeight = 150;
            argumentsWindow.MinWidth = 450;
        }

        bool? ISelectionDialog.ShowDialog()
        {
            return argumentsWindow.ShowDialog();
        }

        public object SelectedItem
        {
            get
            {
                // Each read builds a new list for CurrentTask, not for the called task, and adds
                // the edited lines in the collection's item order.
                ArgumentList argList = new ArgumentList(dialogData.CurrentTask);
                foreach(Argument argument in dialogData.ArgumentList.DataElementCollection.Items)
                    argList.Add(argument);
                return argList;
            }
        }
    }
    public class ArgumentsDialogData
    {
        public ArgumentsManager ArgumentList { get; private set; }
        public bool calledTaskWasLoaded { get; set; }
        public TaskId CalledTaskId { get; private set; }
        public Task CalledTaskObject { get; set; }
        public bool ShowParameters { get; private set; }
        public TaskElementReference EventReference { get; set; }
        public Task CurrentTask { get; set; }
        public int InternalEventCode { get; set; }
        public bool IsProgram { get; set; }
        public TaskItem.TaskLine CurrentTaskLine { get; set; }

        /// <summary>
        /// Call-without-event form: ShowParameters and IsProgram are false, and when a called task
        /// object exists its own TaskId replaces the taskId argument.
        /// </summary>
        public ArgumentsDialogData(ArgumentList argumentList, Task calledTaskObject, TaskId taskId, Task currentTask)
            : this(argumentList, calledTaskObject, false, calledTaskObject != null ? calledTaskObject.TaskId : taskId, currentTask, false)
        { }

        public ArgumentsDialogData(ArgumentList argumentList, Task calledTaskObject, bool showParameters, TaskId taskId, Task currentTask, bool isProgram)
        {
            // The manager works on a clone, so the caller's list object is not the one the grid
            // edits.
            ArgumentList = new ArgumentsManager((ArgumentList) argumentList.Clone());
            CalledTaskObject = calledTaskObject;
            CalledTaskId = taskId;
            ShowParameters = showParameters;
            CurrentTask = currentTask;
            IsProgram = isProgram;
        }

        /// <summary>
        /// Event form: ShowParameters is forced to true, and InternalEventCode defaults to 0 when
        /// not given.
        /// </summary>
        public ArgumentsDialogData(ArgumentList argumentList, Task calledTaskObject, TaskElementReference EventReference, TaskId taskId, Task currentTask, int InternalEventCode = 0)
            : this(argumentList, calledTaskObject, true, taskId, currentTask, false)
        {
            this.EventReference = EventReference;
            this.InternalEventCode = InternalEventCode;
        }
    }
}
