/*
 * HybridTask is a studio task whose behaviour depends on whether the environment is the full task
 * editor and on values read from HybridStudioConnector. Outside the full editor it builds its own
 * IO-forms and display-forms views, and form change checks and IO form refreshes use the
 * connector's form report number. GetExecuteApgType decides whether APG runs on a form, on the
 * task or not at all; CanExecuteAPG and ExecuteApg both use it before ExecuteApg calls the studio
 * DLL wrapper. EnsureDataIsValidNow queues its validation on the studio dispatcher instead of
 * running it at once.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Threading;
using System.Collections;
using System.Collections.Generic;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Forms;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.DisplayForms;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.IOForms;
using TorriMex.Studio.Program.Logic;
using TorriMex.Studio.Program.Logic.Header;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Repositories.Tables;
using TorriMex.Studio.Property;
using com.torrimex.util;
using log4net;
using TorriMex.Studio.Program.UserEvents;
using TorriMex.Studio.Properties;
using ObneLio.HybridStudio.IntegrationDialogs;
using ObneLio.HybridStudio.Bridge;
using ObneLio.HybridStudio.Program.UserEvents;


namespace ObneLio.HybridStudio.Program
{
    public class HybridTask : Task
    {
        /// <summary>
        /// The title comes from the connector, not from this task's own data.
        /// </summary>
        public override string FormTitle
        {
            get
            {
                return HybridStudioConnector.GetFormTitle();
            }
        }

        public HybridTask(TaskId taskId, TaskId parentTaskId, TorriMex.Studio.Program.Program program, TaskHeader taskHeader)
            : base(taskId, parentTaskId, program, taskHeader)
        { }

        /// <summary>
        /// The range is hidden from the editor pane only in the full task editor.
        /// </summary>
        public override bool HideRangeInEditorPane
        {
            get
            {
                return StudioEnvironment.EnvironmentItem.IsFullTaskEditor;
            }
        }

        /// <summary>
        /// In the full editor the base views are used; otherwise the list stays empty unless the
        /// connector says this task should open in the form designer.
        /// </summary>
        public override List<TaskView> GetViews(CreateFormDesignerDelegate CreateFormDesignerPresenter,
                                                CreateIOFormDesignerDelegate CreateIOFormDesignerPresenter)
        {
            if (!StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
            {
                List<TaskView> views = new List<TaskView>();
                if (HybridStudioConnector.TaskIntendsToOpenInFormDesigner(TaskHeader.Isn, TaskHeader.TaskIsn))
                {
                    IPresenterFactory presenterFactory;
                    IPresenterFactory designerFactory;

                    // designerFactory is reused: it first serves the IO forms view and is then
                    // replaced by the display forms designer factory.
                    designerFactory = new IOFormsDesignerPresenterFactory(CreateIOFormDesignerPresenter);
                    // The zoomed task is found by looking up the ISN the connector reports across
                    // all tasks of the program, then asking the project manager for the loaded
                    // task with that id.
                    TaskHeader zoomedTaskHeader = GetTaskHeaderByTaskIsnInAllProgram(HybridStudioConnector.ZoomedTaskIsnInVS);
                    Task zoomedTask = ProjectManager.Instance.GetTaskIfExists(zoomedTaskHeader.TaskId);
                    presenterFactory = new HybridIOFormsPresenterFactory(this, zoomedTask, designerFactory, HybridStudioConnector.FormReportNumber);
                    // The IO forms view is added first and the display forms view second, so their
                    // order in the list is fixed.
                    views.Add(new TaskView(Resources.IOForms_s, presenterFactory));

                    designerFactory = new FormDesignerScreenFactory(CreateFormDesignerPresenter);
                    presenterFactory = new HybridDisplayFormsPresenterFactory(this, designerFactory);
                    views.Add(new TaskView(Resources.DisplayForms_s, presenterFactory));
                }

                // This is set whether or not any view was added.
                InitFormIsnInFormDesigner = HybridStudioConnector.InitFormIsnInFormDesigner;
                return views;
            }

            return base.GetViews(CreateFormDesignerPresenter, CreateIOFormDesignerPresenter);
        }

        public override TorriMex.Studio.Program.UserEvents.UserEvents CreateUserEvents(ILog Log)
        {
            return new HybridUserEvents(this, Log);
        }

        /// <summary>
        /// A positive report number, say 3, limits the check to IO forms of report 3; zero or a
        /// negative number falls back to the base check.
        /// </summary>
        public override bool AreFormsChanged()
        {
            if (HybridStudioConnector.FormReportNumber > 0)
            {
                return IOForms.AreFormsChanged(HybridStudioConnector.FormReportNumber);
            }

            return base.AreFormsChanged();
        }

        /// <summary>
        /// Base validation runs first, then display forms, then IO forms; each collection gets one
        /// delegate that rebuilds all entries and one that rebuilds a single entry by ISN after a
        /// type change.
        /// </summary>
        public override void EnsureTaskFormsDataAreValids()
        {
            base.EnsureTaskFormsDataAreValids();
            DisplayForms.DataElementCollection.EnsureFormsDataIsValid(
                new DataElementCollectionBase.InitCollectionDelegate(InitDisplayFormInfo),
                new DataElementCollectionBase.ChangeTypeInvalidateDelegate(InitOneDisplayFormInfoByIsn));
            IOForms.DataElementCollection.EnsureFormsDataIsValid(
                new DataElementCollectionBase.InitCollectionDelegate(InitIOFormInfo),
                new DataElementCollectionBase.ChangeTypeInvalidateDelegate(InitOneIOFormInfoByIsn));
        }

        /// <summary>
        /// The base refresh runs first, then IO forms are refreshed again for the connector's
        /// report number.
        /// </summary>
        public override void RefreshIOForms()
        {
            base.RefreshIOForms();
            IOForms.RefreshIOForms(HybridStudioConnector.FormReportNumber);
        }

        /// <summary>
        /// The base refresh is not called; the only action is opening the task properties dialog,
        /// and only for an empty task in the full editor.
        /// </summary>
        public override void RefreshTaskPane()
        {
            if (StudioEnvironment.EnvironmentItem.IsFullTaskEditor && TskrDataManager.Element.IsEmptyTask)
            {
                IntegrationDialogWindow.OpenTaskIntegrationDialog(this, IntegrationDialogWindowId.TaskProperties);
            }
        }

        /// <summary>
        /// Form wins when the first selected item is FormData of a GUI, text or browser kind, or a
        /// rich client form whose task is not the main program. A FormData selection that fits none
        /// of these yields None, not Task, because the else branch is then skipped.
        /// </summary>
        public override ExecuteApgType GetExecuteApgType(object currentObject)
        {
            PresenterBase presenter = currentObject as PresenterBase;
            ExecuteApgType executeApgType = ExecuteApgType.None;

            if (presenter != null && presenter.SelectedItems.Count > 0 && presenter.SelectedItems[0] is FormData)
            {
                FormData formData = presenter.SelectedItems[0] as FormData;
                if (formData != null &&
                    (formData.IsGui0 || formData.IsGui1 || formData.IsText || formData.IsBrowser ||
                     (formData.IsRichClient && !formData.Task.IsMainProgram)))
                {
                    executeApgType = ExecuteApgType.Form;
                }
            }
            else if (!IsMainProgram &&
                     ((MultipleElementManager)ProjectManager.Instance.MainComponent.GetRepositoryByMagicObject(MagicObjects.File, true)).DataElementCollection.Items.Count > 0)
            {
                executeApgType = ExecuteApgType.Task;
            }

            return executeApgType;
        }

        /// <summary>
        /// Beyond the type check, a form owned by a different task (compared by TaskId) is refused
        /// before the base rules are asked.
        /// </summary>
        public override bool CanExecuteAPG(TaskTabbedPresenter presenter)
        {
            ExecuteApgType executeApgType = GetExecuteApgType(presenter);
            if (executeApgType == ExecuteApgType.None)
            {
                return false;
            }

            if (executeApgType == ExecuteApgType.Form &&
                presenter.SelectedItems[0] is FormData &&
                !((FormData)presenter.SelectedItems[0]).Task.TaskId.Equals(TaskId))
            {
                return false;
            }

            return base.CanExecuteAPG(presenter);
        }

        /// <summary>
        /// The task argument is checked here, not this instance.
        /// </summary>
        public override bool CanExecuteSqlCommand(Task task, object currentObject)
        {
            bool canExecute = true;
            PresenterBase presenter = currentObject as PresenterBase;

            // A selected designer form always blocks the command.
            if (presenter != null && presenter.SelectedItems.Count > 0 && presenter.SelectedItems[0] is DesignerForm)
            {
                canExecute = false;
            }
            else
            {
                bool hasMainSource = !task.TskrData.MainDb.IsKeyEmpty;
                // Otherwise only a task that is not the main program and has an empty main data
                // source key may run it.
                canExecute = !task.IsMainProgram && !hasMainSource;
            }

            return canExecute;
        }

        /// <summary>
        /// None falls through the switch and does nothing.
        /// </summary>
        public override void ExecuteApg(Task task, object currentObject)
        {
            PresenterBase presenter = currentObject as PresenterBase;
            ExecuteApgType executeApgType = GetExecuteApgType(currentObject);

            switch (executeApgType)
            {
                case ExecuteApgType.Task:
                    // The task case sends this task's handle with an ISN of 0.
                    TorriMex.Studio.Bridge.StudioDllWrapper.Instance.ExecuteAPG(Handle, 0);
                    break;

                case ExecuteApgType.Form:
                    // The selection list is read before the pending edit is committed, and the DLL
                    // call comes after the commit.
                    IList selectedItems = presenter.SelectedItems;
                    presenter.CommitCurrentEdit();
                    FormData formData = selectedItems[0] as FormData;
                    // The handle stays 0 for FormData that is neither a display form nor an IO
                    // form; the forms collections come from the task argument.
                    int formsHandle = 0;
                    if (selectedItems[0] is DisplayForm)
                    {
                        formsHandle = task.DisplayForms.Handle;
                    }
                    else if (selectedItems[0] is IOForm)
                    {
                        formsHandle = task.IOForms.Handle;
                    }
                    TorriMex.Studio.Bridge.StudioDllWrapper.Instance.ExecuteAPG(formsHandle, formData.Isn);
                    break;
            }
        }

        public override void ExecuteSqlCommand()
        {
            IntegrationDialogWindow.OpenTaskIntegrationDialog(this, IntegrationDialogWindowId.SqlCommand);
        }

        /// <summary>
        /// The call passes the ISN before the window id, the reverse of this method's parameter
        /// order, along with the current main window handle.
        /// </summary>
        public override void OpenIntegrationDialogWindow(int handelCollection, int windowId, int isn)
        {
            TorriMex.Studio.Bridge.StudioDllWrapper.Instance.ShowOldDialogForProperty((int)MainWindowHelper.CurrentWindowHwnd,
                                                                                            handelCollection,
                                                                                            isn, windowId);
        }

        /// <summary>
        /// The id is returned as an int so CreateDialog can negate it.
        /// </summary>
        public override int GetIntegtaionDialogWindowIdByZoomType(ZoomType zoomType, object currentObject)
        {
            // Zoom types not listed map to None; a .NET event name maps only when the
            // current object is a logic event header.
            IntegrationDialogWindowId dialogWindowId = IntegrationDialogWindowId.None;
            switch (zoomType)
            {
                case ZoomType.DotNetEventName:
                    if (currentObject is TorriMex.Studio.Program.Logic.Header.LogicEventHeader)
                    {
                        dialogWindowId = IntegrationDialogWindowId.LogicEventDotNet;
                    }
                    break;

                case ZoomType.OpenDotNetSnippet:
                    dialogWindowId = IntegrationDialogWindowId.LogicCallDotNetSnippet;
                    break;

                case ZoomType.InvokeWebService:
                    dialogWindowId = IntegrationDialogWindowId.LogicInvokeWebService;
                    break;

                case ZoomType.InvokeCom:
                    dialogWindowId = IntegrationDialogWindowId.LogicInvokeCom;
                    break;
            }

            return (int)dialogWindowId;
        }


        /// <summary>
        /// Acts only on a task line in the full editor, and resolves the dialog through the line's
        /// own task, which may differ from this one.
        /// </summary>
        public override void CreateDialog(ZoomType zoomType, object currentObject)
        {
            if (StudioEnvironment.EnvironmentItem.IsFullTaskEditor && currentObject is TaskLine)
            {
                TaskLine projectTaskLine = currentObject as TaskLine;
                int dialogWindowId = projectTaskLine.Task.GetIntegtaionDialogWindowIdByZoomType(zoomType, currentObject);
                // The window id is sent negated, so an id of 5 goes to the DLL as -5, together
                // with the logic handle and the line's ISN.
                projectTaskLine.Task.OpenIntegrationDialogWindow(projectTaskLine.Task.LogicHandle, dialogWindowId * (-1), projectTaskLine.Isn);
            }
        }

        /// <summary>
        /// Both branches queue work at Render priority and return at once, so nothing is validated
        /// before this method returns.
        /// </summary>
        public override void EnsureDataIsValidNow()
        {
            if (!Program.IsDataValid)
            {
                ProjectManager.StudioDispatcher.BeginInvoke((System.Delegate)
                    new System.Action(() =>
                    {
                        // Program and sub-task data are resynced without refreshing the header
                        // tree, and in the same queued action form validation runs after that
                        // sync.
                        Program.SyncProgramAndSubTasksDataWithDll(refreshTaskHeaderTree: false);
                        EnsureTaskFormsDataAreValids();

                    }), DispatcherPriority.Render);
                // When data was invalid, the per-collection checks below are not queued in this
                // call.
                return;
            }

            ProjectManager.StudioDispatcher.BeginInvoke((System.Delegate)
                new System.Action(() =>
                {
                    this.veeCollection.EnsureDataIsValid();
                    this.dbtabCollection.EnsureDataIsValid();
                    this.DataviewSrcCollection.EnsureDataIsValid();
                    this.linkCollection.EnsureDataIsValid();
                    this.brkCollection.EnsureDataIsValid();
                    this.VirtualDBH.EnsureDataIsValid();
                    this.ExpressionsCollection.EnsureDataIsValid();
                    this.UserEvents.DataElementCollection.EnsureDataIsValid();
                    this.IODevices.DataElementCollection.EnsureDataIsValid();
                    this.RangeCollection.DataElementCollection.EnsureDataIsValid();
                    // Forms are validated after the range collection and before the task header
                    // data, the data view and the logic.
                    EnsureTaskFormsDataAreValids();
                    this.TskrDataManager.EnsureDataIsValid();
                    this.DataView.DataElementCollection.EnsureDataIsValid();
                    this.Logic.DataElementCollection.EnsureDataIsValid();
            }), DispatcherPriority.Render);
        }
    }
}
