/*
 * Represents one task of a program in the studio and keeps its managed state in step with the
 * engine DLL reached through StudioDllWrapper. The constructor opens the task's DLL object and
 * registers the task with its component. It then builds the child collections (variables, tables,
 * data sources, links, record levels, expressions, events, devices, ranges, forms), opens each
 * against the task handle and loads them, all between PushCtlIndex and PopCtlIndex. Navigation
 * works on the shared ProjectManager.Instance.TaskPath stack, and parent, path and ancestor
 * lookups go through ProjectManager's task registry and the program's task-header tree. Variable
 * literals such as B, BA or ZZZ are converted to and from display indexes counted across the chain
 * of logical parents.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using TorriMex.Common.Utils;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Logic;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Program.DataView;
using TorriMex.Studio.Program.DataView.Operation;
using TorriMex.Studio.Program.Ranges;

using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Program.Variables;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Repositories.Tables;
using TorriMex.Studio.Program.Expressions;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.IODevices;
using TorriMex.Studio.Program.IOForms;
using TorriMex.Studio.Program.UserEvents;
using TorriMex.Studio.Program.Sort;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Project;
using TorriMex.Studio.Validation;
using CheckerResults = TorriMex.Studio.Validation.CheckerResults;
using com.torrimex.util;
using log4net;
using TorriMex.Studio.Program.DisplayForms;
using TorriMex.Studio.Property;
using System.Collections.Concurrent;
using System.Reflection;
using System.Windows;

#endregion

namespace TorriMex.Studio.Program
{
    /// <summary>
    /// Extends SingleElementManager&lt;TaskDetails&gt;, so Element holds this task's details. The
    /// base is built with a TaskDetails factory and DllObjectType.Program. Handle, IsInitializing,
    /// InitData, Log and OnPropertyChanged are used throughout but not declared here, so they come
    /// from the base type.
    /// </summary>
    public class Task : SingleElementManager<TaskDetails>, IDisposable
    {
        #region Constants

        /// <summary>
        /// Program isn and subtask isn that together mark a component's main program. IsMainProgram
        /// requires both parts of TaskId to equal 1. CreateEventReference compares an element isn
        /// against the subtask value.
        /// </summary>
        public const int MAIN_PROG_ISN = 1;
        public const int MAIN_PROG_TASK_ISN = 1;
		/// <summary>
		/// Title of the first tab that GetViews builds for the task editor.
		/// </summary>
		public static readonly string DATAVIEW_TITLE = Properties.Resources.DataView_s;
        /// <summary>
        /// Sentinel levels-above value that means "the main program" rather than a count of parent
        /// steps. GetMgVarByVeeDisplayIndex and GetRelativeParentIndex produce it, and
        /// GetAncestorTask tests for it before climbing parents. Any real nesting depth is far
        /// below it, so the two meanings do not clash.
        /// </summary>
        public const int PARENT_IS_MAIN_PRG = 32768; // 2^15

        #endregion //Constants


        #region Class Variables

        /// <summary>
        /// Cached variable picklist. The flag below marks it stale after
        /// InvalidateVariablesManager, and the PicklistVariablesManager getter rebuilds it on the
        /// next read.
        /// </summary>
        private PicklistVariablesManager variablesManager;
        private bool variablesManagerIsValid = false;
        /// <summary>
        /// Created by SpecificInitData, not at declaration. Their public getters fill them on first
        /// read, while the handle getters read them without filling.
        /// </summary>
        private DataView.DataView dataView;
        private Logic.Logic logic;

        #endregion //Class Variables

        #region Properties

        public virtual string FormTitle
        {
            get { return Properties.Resources.DisplayForms_s; }
        }
        public static readonly string IO_FORMS_DESIGNER_TITLE = Properties.Resources.IOFormsDesigner_s;

        /// <summary>
        /// Does nothing here; a derived task type can override it.
        /// </summary>
        public virtual void RefreshTaskPane()
		{
		}
		
		/// <summary>
        /// Gets or sets the task mdb isn
        /// </summary>
        public int Isn { get; set; }

        /// <summary>
        /// Gets or sets the task id.
        /// </summary>
        /// <value>The task id.</value>
        public TaskId TaskId { get; set; }
        /// <summary>
        /// Gets or sets the parent task id.
        /// </summary>
        /// <value>The parent task id.</value>
        public TaskId ParentTaskId { get; set; }
        /// <summary>
        /// path maintaines all stored unique task paths
        /// </summary>
        public TaskPath path = new TaskPath();

        /// <summary>
        /// Gets the program that owns this task.
        /// </summary>
        public Program Program { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this task is a program.
        /// </summary>
        public bool IsProgram
        {
            // Reads a freshly rebuilt Path, so each read walks the parent chain through
            // ProjectManager.
            get { return Path.IsProgram; }
        }

        /// <summary>
        /// Gets the data view.
        /// </summary>
        /// <value>The data view.</value>
        public DataView.DataView DataView
        {
            get
            {
                // The data view's items are loaded only on the first read through this getter.
                // DataViewHandle below reads the handle without triggering that load.
                if (!dataView.CollectionInitialized)
                {
                    dataView.InitData();
                }
                return dataView;
            }
        }

        /// <summary>
        /// Gets the data view handle.
        /// </summary>
        /// <value>The data view handle.</value>
        public int DataViewHandle
        {
            get { return dataView.Handle; }
        }

        /// <summary>
        /// Gets the logic of this task
        /// </summary>
        /// <value>The task logic.</value>
        public Logic.Logic Logic
        {
            get
            {
                // Same lazy load as DataView: the logic's lines are read from the DLL only when
                // first needed through this getter.
                if (!logic.CollectionInitialized)
                {
                    logic.InitData();
                }
                return logic;
            }
        }
        /// <summary>
        /// Gets the logic's handle of this task
        /// </summary>
        /// <value>The task logic handle.</value>
        public int LogicHandle
        {
            get { return logic.Handle; }
        }

        /// <summary>
        /// Gets or sets the main form data.
        /// </summary>
        /// <value>The main form data.</value>
        public FormData MainFormData { get; set; }

        /// <summary>
        /// Gets or sets the user events
        /// </summary>
        /// <value>The user events.</value>
        public UserEvents.UserEvents UserEvents { get; set; }

        /// <summary>
        /// Gets or sets the ranges collection.
        /// </summary>
        /// <value>The ranges collection.</value>
        public RangeCollection RangeCollection { get; set; }

        /// <summary>
        /// Gets or sets the IODevices.
        /// </summary>
        /// <value>The IO devices.</value>
        public IODevices.IODevices IODevices { get; set; }

        /// <summary>
        /// Gets or sets the IOForms.
        /// </summary>
        /// <value>The IOForms.</value>
        public IOForms.IOForms IOForms { get; set; }

        /// <summary>
        /// Gets or sets the picklist of all variables in a task.
        /// </summary>
        /// <value>The variables.</value>
        public PicklistVariablesManager PicklistVariablesManager
        {
            get
            {
                // After InvalidateVariablesManager has cleared the flag, this read builds a new
                // manager from the current task state and marks it valid again.
                if (!variablesManagerIsValid)
                {
                    CreateVariablesManager();
                }
                return variablesManager;
            }
        }

        /// <summary>
        /// Gets or sets the flag that indicates if the variables in the toolbox view are valid
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance [variables toolbox is valid]; otherwise, <c>false</c>.
        /// </value>
        public bool VariablesToolboxIsValid { get; set; }

        /// <summary>
        /// Gets or sets the index of the init form isn in form designer.
        /// </summary>
        /// <value>The index of the init form isn in form designer.</value>
        public int InitFormIsnInFormDesigner { get; set; }

        /// <summary>
        /// Gets or sets main display hanndle 
        /// </summary>
        public DisplayForms.DisplayForms DisplayForms { get; set; }


        /// <summary>
        /// Gets or sets the Virtual var elements
        /// </summary>
        /// <value>The vee collection.</value>
        public DataElementCollection veeCollection { get; set; }

        /// <summary>
        /// Gets or sets the Virtual DB elements
        /// </summary>
        /// <value>The DBTable collection.</value>
        public DataElementCollection dbtabCollection { get; set; }

        /// <summary>
        /// Gets or sets dataview's source collection
        /// </summary>
        /// <value>The DataView Source collection.</value>
        public DataElementCollection DataviewSrcCollection { get; set; }

        /// <summary>
        /// Gets or sets the links elements.
        /// </summary>
        /// <value>The link collection.</value>
        public DataElementCollection linkCollection { get; set; }

        /// <summary>
        /// Gets or sets the record level elements.
        /// </summary>
        /// <value>The break collection.</value>
        public DataElementCollection brkCollection { get; set; }

        /// <summary>
        /// Gets or sets the virtual database handler.
        /// </summary>
        public VirtualDBH VirtualDBH { get; set; }

        /// <summary>
        /// This is for internal use only. It enables synchronization with the
        /// direct DLL handle.
        /// </summary>
        /// <value>The taskr data manager.</value>
        public SingleElementManager<TaskR> TskrDataManager { get; set; }

        /// <summary>
        /// Gets or sets the task configuration.
        /// </summary>
        /// <value>The task data.</value>
        public TaskR TskrData
        {
            // Returns the TaskR held by TskrDataManager. The constructor creates that manager with
            // createTaskR, which links each TaskR back to the property-change handling of this
            // task.
            get { return TskrDataManager.Element; }
        }

        /// <summary>
        /// Gets expression operators
        /// </summary>
        /// <value>The expressions collection.</value>
        public LazyDataElementCollection ExpressionsCollection { get; set; }
        #endregion //Properties

        public DataElementReference CreateExpressionReference()
        {
            // The reference is bound to ExpressionsCollection with an empty key; the caller sets
            // the key afterwards.
            return new DataElementReference(ExpressionsCollection);
        }
        public virtual bool CanExecuteAPG(TaskTabbedPresenter presenter)
        {
            // APG may run only while the project is not read-only. A derived task type can
            // override this rule.
            if (!ProjectManager.Instance.IsReadOnly)
                return true;
            return false;
        }

        public TaskElementReference CreateIOFormReference()
        {
            // The lambda picks the collection from whichever task the reference is given. Here
            // that is this task, so the reference resolves against this task's IOForms.
            return new TaskElementReference((x => x.IOForms.DataElementCollection), this);
        }

        public TaskElementReference CreateIOFormReference(int isn, int parent)
        {
            // Same as the overload above, with the key built from the element isn and the parent
            // level.
            return new TaskElementReference((x => x.IOForms.DataElementCollection), this)
            {
                 ReferencedElementKey = new ReferencedKey(isn,parent)
            };
        }

        public TaskElementReference CreateIOFormReference(ReferencedKey referencedKey)
        {
            return new TaskElementReference((x => x.IOForms.DataElementCollection), this)
            {
                ReferencedElementKey = referencedKey
            };
        }

        public TaskElementReference CreateIODeviceReference()
        {
            // Device references follow the same pattern as the IO form references, resolving
            // against this task's IODevices collection.
            return new TaskElementReference((x => x.IODevices.DataElementCollection), this);
        }

        public TaskElementReference CreateIODeviceReference(int isn, int parent)
        {
            return new TaskElementReference((x => x.IODevices.DataElementCollection), this)
            {
                ReferencedElementKey = new ReferencedKey(isn,parent)
            };
        }

        public TaskElementReference CreateIODeviceReference(ReferencedKey referencedKey)
        {
            return new TaskElementReference((x => x.IODevices.DataElementCollection), this)
            {
                ReferencedElementKey = referencedKey
            };
        }

        public MgVar CreateVariableReference()
        {
            // Returns a variable reference bound to this task with an empty key.
            // GenerateMgVarFromLiteral returns one of these when a literal matches nothing.
            return new MgVar(this);
        }

        public MgVar CreateVariableReference(ReferencedKey referencedKey)
        {
            return new MgVar(this)
            {
                ReferencedElementKey = referencedKey
            };
        }

        public MgVar CreateVariableReference(int isn, int parent)
        {
            return new MgVar(this)
            {
                ReferencedElementKey = new ReferencedKey(isn,parent)
            };
        }

		public TaskElementReference CreateEventReference()
		{
			// Event references are the only ones here built with the extra true argument.
			return new TaskElementReference((x => x.UserEvents.DataElementCollection), this, true);
		}
		public TaskElementReference CreateEventReference(int isn, int parent)
		{
            // Uses this task's own component global isn, so the event resolves within this task's
            // component unless the three-argument overload is called directly.
            return CreateEventReference(isn, parent, taskHeader.ComponentGlobalIsn);
		}

        public TaskElementReference CreateEventReference(int isn, int parent, int componentGlobalIsn)
        {
			Task refTask = this;
			// When a component isn is given and the isn equals MAIN_PROG_TASK_ISN, the reference
			// is bound to that component's main program root task instead of this task. For
			// example, componentGlobalIsn 3 with isn 1 resolves against component 3's main
			// program. The key keeps all three values either way.
			if (componentGlobalIsn > 0 && isn == MAIN_PROG_TASK_ISN)
			{
				refTask = ProjectManager.Instance.GetComponent(componentGlobalIsn).MainProgram.RootTask;
			}
            return new TaskElementReference((x => x.UserEvents.DataElementCollection), refTask, true)
            {
			    ReferencedElementKey = new ReferencedKey(isn, parent, componentGlobalIsn)
            };
		}

        public TaskElementReference CreateFldReference()
        {
            // Field references resolve against the field collection of the task's virtual database
            // handler.
            return new TaskElementReference((x => x.VirtualDBH.FldCollection), this);
        }

        public TaskElementReference CreateVeeReference()
        {
            return new TaskElementReference(((x) => x.veeCollection), this);
        }

        #region Task Info

        /// <summary>
        /// Holds all the task header information
        /// </summary>
        private TaskHeader taskHeader;
	
        /// <summary>
        /// Gets or sets the task header.
        /// </summary>
        /// <value>The task header.</value>
        /// <returns>The task header details (the properties of the task)</returns>
        public TaskHeader TaskHeader
        {
            get { return taskHeader; }
            // The setter runs only from the constructor here. It routes header property changes to
            // ChangeTaskItemProperty, and Dispose removes that same handler.
            private set
            {
                taskHeader = value;
                taskHeader.PropertyChangeDelegate += ChangeTaskItemProperty;
            }
        }

        /// <summary>
        /// Gets the task details object
        /// </summary>
        /// <value>The task details.</value>
        public TaskDetails TaskDetails
        {
            get { return Element; }
        }
        #endregion

        #region IsDirty
        /// <summary>
        /// Gets or sets a value indicating whether this instance is dirty.
        /// Only application is responsible for setting value to <c>false</c> after saving the task.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is dirty; otherwise, <c>false</c>.
        /// </value>
        public override bool IsDirty
        {
            get
            {
                // Dirtiness is stored on the owning program, so all tasks of one program share a
                // single flag.
                return this.Program.IsDirty;
            }
            set
            {
                // Assignments made while IsInitializing is set are ignored, for example during
                // CollectionInvalidated reloads or constructor loading.
                if (!IsInitializing)
                {
                    this.Program.IsDirty = value;
                    // Only a true value on a task still marked empty notifies the engine that the
                    // task now has content.
                    if (TskrData.IsEmptyTask && value)
                    {
                        StudioDllWrapper.Instance.SetIsTaskNotEmpty(Handle);
                    }
                }
            }
        }
        #endregion //IsDirty

        /// <summary>
        /// Invalidates the variables manager.
        /// </summary>
        internal void InvalidateVariablesManager()
        {
            // Only clears the flag; the manager is rebuilt lazily by the PicklistVariablesManager
            // getter.
            variablesManagerIsValid = false;
        }

        /// <summary>
        /// Creates the variables manager.
        /// </summary>
        public void CreateVariablesManager()
        {
            // Also called at the end of SpecificInitData, so each data load leaves a valid manager
            // behind.
            variablesManager = new PicklistVariablesManager(this);
            variablesManagerIsValid = true;
        }

        /// <summary>
        /// Gets the type of the marshal property.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <returns></returns>
        internal override Type GetMarshalPropertyType(string property)
        {
			Type marshalType = null;

            // Maps a property name to the managed type used to marshal its value to and from the
            // DLL. For example, "Interactive" marshals as bool, "TaskType" as char, "Range" as a
            // DataElementReference and "RecordPerPage" as long. A name not listed returns null.
            switch (property)
            {
                case ("IconFileName"):
                case ("UserTaskIdName"):
                case ("Name"):
                case ("DbSqlRange"):
                    marshalType = typeof(string);
                    break;
                case ("RcMdiCloseTask"):
                case ("ParallelExecution"):
                case ("InitiateMainProgram"):
                case ("CopyGlobalParameters"):
                case ("SingleInstance"):
                case ("AllowEmptyDataview"):
                case ("Interactive"):
                case ("ResidentTask"):
                    marshalType = typeof(bool);
                    break;
                case ("HeaderVar"):
                case ("TransGroup_var"):
                    marshalType = typeof(MgVar);
                    break;
                case ("CacheStrategy"):
                case ("LockStrategy"):
                case ("ErrStrategy"):
                case ("InitialMode"):
                case ("TaskType"):
                case ("EvaluateCondition"):
                case ("TabbingCycle"):
                case ("TransBegin"):
                case ("TransMode"):
                case ("LocateOrder"):
                case ("RangeOrder"):
                case ("PositionUsage"):
                    marshalType = typeof(char);
                    break;
                case ("ReturnValue"):
                case ("InitialModeExp"):
                case ("MainDisplay"):
                case ("Locate"):
                case ("Range"):
                case ("Position"):
                case ("SQLRange"):
				case ("ChunkSize"):
				case ("RecordEventInterval"):
                    marshalType = typeof(DataElementReference);
                    break;
                case ("AllowChangingOptions"):
                case ("AllowModifyMode"):
                case ("AllowCreateMode"):
                case ("AllowDeleteMode"):
                case ("AllowQueryMode"):
                case ("AllowLocateInQuery"):
                case ("AllowLocate"):
                case ("AllowRange"):
                case ("AllowIndex"):
                case ("AllowSort"):
                case ("AllowPrintData"):
                case ("AllowEvents"):
                case ("ConfirmUpdate"):
                case ("ConfirmCancel"):
                case ("EndTaskCond"):
                case ("SelectionTable"):
                case ("RecordOnCycle"):
                case ("ForceRecordSuffix"):
                case ("ForceRecordDelete"):
                case ("RefreshTaskWindow"):
                case ("OpenTaskWindow"):
                case ("CloseTaskWindow"):
                case ("KeepCreatedContext"):
                case ("PreloadView"):
                case ("IndexOptimization"):
                    marshalType = typeof(TrueFalseExpression);
                    break;
                case "RecordPerPage":
                    marshalType = typeof(long);
                    break;
                case "IsnCustomProperties":
                case "IsnArgument":
                    marshalType = typeof(int);
                    break;
            }

			return marshalType;
        }

        #region GUI Synchronization

        public void ChangeTaskItemProperty(object sender, string propertyName, object newValue)
        {
            // Property events raised while data is loading are dropped.
            if (IsInitializing)
                return;

            // The sender may be a TaskHeader, a TaskR or a TrueFalseExpression; the last two are
            // mapped to their task's header. Any other sender leaves header null.
            TaskHeader header = sender as TaskHeader;
            if (sender is TaskR)
                header = ((TaskR)sender).Task.TaskHeader;
            else if (sender is TrueFalseExpression)
                header = ((TrueFalseExpression)sender).Task.TaskHeader;
            bool changeIconInGui = true;
            // For a program, changes to Name, PublicName or IsExternal skip ChangeItemProperty;
            // every other change goes through it.
            if (IsProgram)
            {
                if (propertyName.Equals("Name") || propertyName.Equals("PublicName") || propertyName.Equals("IsExternal"))
                    changeIconInGui = false;
            }
            if (changeIconInGui)
                ChangeItemProperty(header, propertyName, newValue, null, true);
            // The change is always raised on the program's root task, so listeners on the root
            // task see edits made in any subtask.
            Program.RootTask.OnPropertyChanged(propertyName);
        }
        #endregion

        /// <summary>
        /// Flags that GetRefreshExtraData combines and RefreshData reads to decide what to reload
        /// after a property change. Each value is a distinct power of two, so several can be OR-ed
        /// together.
        /// </summary>
        [Flags]
        private enum TaskPropertiesRefreshType
        {
            Refresh_None = 0,
            Refresh_TaskR = 1,
            Refresh_TaskHeader = 2,
            Refresh_TaskEditorPane = 4, // only task name or type
            Refresh_AllData = 8, // clear all data and init again the whole task
            Refresh_Properties = 16,
            RefreshPropertiesPresenter = 32, // only update properties presenter
            Refresh_CallCollection = 64
        }

        /// <summary>
        /// Returns the refresh flags for a changed property. For example, "TransMode" yields
        /// Refresh_TaskR | Refresh_CallCollection (1 + 64 = 65), which makes RefreshData reload the
        /// TaskR and the logic's call operations. Any property not listed returns Refresh_None, so
        /// nothing is reloaded.
        /// </summary>
        internal override object GetRefreshExtraData(object dataElement, string propertyName, object newValue)
        {
            if ((propertyName == "Interactive") || (propertyName == "CacheStrategy"))
                return (TaskPropertiesRefreshType.Refresh_TaskR | TaskPropertiesRefreshType.Refresh_TaskHeader | TaskPropertiesRefreshType.RefreshPropertiesPresenter);

            if ((propertyName == "TaskType") || (propertyName == "Name"))
                return (TaskPropertiesRefreshType.Refresh_TaskEditorPane | TaskPropertiesRefreshType.Refresh_AllData | TaskPropertiesRefreshType.RefreshPropertiesPresenter);

            if ((propertyName == "InitialModeExp") || (propertyName == "InitialMode"))
                return (TaskPropertiesRefreshType.Refresh_TaskR | TaskPropertiesRefreshType.Refresh_Properties);

            if ((propertyName == "TransBegin") || (propertyName == "DbSqlRange") || (propertyName == "SQLRange"))
                return (TaskPropertiesRefreshType.Refresh_TaskR | TaskPropertiesRefreshType.Refresh_TaskHeader | TaskPropertiesRefreshType.RefreshPropertiesPresenter);

            if (propertyName == "LockStrategy")
                return TaskPropertiesRefreshType.Refresh_CallCollection;

            if (propertyName == "TransMode")
                return (TaskPropertiesRefreshType.Refresh_TaskR | TaskPropertiesRefreshType.Refresh_CallCollection);

            if ((propertyName == "ParallelExecution") || (propertyName == "ResidentTask"))
                return TaskPropertiesRefreshType.Refresh_TaskHeader;

            if ((propertyName == "Locate") || (propertyName == "Range" || propertyName == "Position"))
                return TaskPropertiesRefreshType.Refresh_TaskR;

            return TaskPropertiesRefreshType.Refresh_None;
        }

        internal override void RefreshData(object oldElement, object extraData, bool raiseRefresh, bool clearProperties = false)
        {
            // extraData must be the boxed TaskPropertiesRefreshType produced by
            // GetRefreshExtraData; any other type makes this cast throw.
            TaskPropertiesRefreshType refreshType = (TaskPropertiesRefreshType)extraData;
            bool clearTaskProperties = false;
            // A full reload resyncs the program and all its subtasks with the DLL and does not run
            // any of the finer reload steps in the else branch.
            if (refreshType.HasFlag(TaskPropertiesRefreshType.Refresh_AllData))
            {
                clearTaskProperties = true;
                this.Program.SyncProgramAndSubTasksDataWithDll(true);
            }
            else
            {
                if (refreshType.HasFlag(TaskPropertiesRefreshType.Refresh_TaskR))
                    TskrDataManager.InitData();

                if (refreshType.HasFlag(TaskPropertiesRefreshType.Refresh_TaskHeader))
                {
                    Program.RefreshExistTaskHeaderDataFromDll();
                    clearTaskProperties = true;
                }

                if (refreshType.HasFlag(TaskPropertiesRefreshType.Refresh_Properties))
                    clearTaskProperties = true;

                if (refreshType.HasFlag(TaskPropertiesRefreshType.Refresh_CallCollection))
                    Logic.RefreshCallOperations();
            }
            // The properties view model is cleared only after the reloads above, so it is rebuilt
            // from the refreshed data.
            if (clearTaskProperties)
                TaskDetails.ClearPropertiesViewModel(true);
            if (refreshType.HasFlag(TaskPropertiesRefreshType.RefreshPropertiesPresenter))
                TaskDetails.RefreshPropertiesPresenter();
            // Name or type changes also refresh the header's presenter and move to this task's
            // path again through the program.
            if (refreshType.HasFlag(TaskPropertiesRefreshType.Refresh_TaskEditorPane))
            {
                TaskHeader.RefreshPropertiesPresenter();
                Program.MoveToTask(Path, true);
            }

        }


        /// <summary>
        /// Gets a value indicating whether this task is the main program of the component.
        /// </summary>
        /// <value><c>true</c> if this instance is main program; otherwise, <c>false</c>.</value>
        public bool IsMainProgram
        {
            // Both parts of TaskId must equal 1, so a subtask of program 1 is not the main
            // program.
            get { return this.TaskId.programIsn == Task.MAIN_PROG_ISN && this.TaskId.subtaskIsn == Task.MAIN_PROG_TASK_ISN; }
        }

        /// <summary>
        /// Gets the task path. This is not the real task path, but the path that this instance was loaded from.
        /// </summary>
        /// <value>The path.</value>
        public TaskPath Path
        {
            // Rebuilds the shared path field on every read. It is cleared, the parent's path is
            // pushed (itself rebuilt the same way), then this task's header. A subtask two levels
            // down ends with the program header, its parent's header and its own. The same
            // TaskPath object is returned each time, so a caller keeping it sees it rebuilt by the
            // next read.
            get
            {
                if (path != null)
                {
                    path.Clear();
                }
                if (ParentTaskId != null)
                {
                    // The parent task must already be registered with ProjectManager, because its
                    // Path is read straight away.
                    Task parent = ProjectManager.Instance.GetTaskIfExists(ParentTaskId);
                    path.Push(parent.Path);
                }
                path.Push(taskHeader);
                return path;
            }
        }
	
        #region Ctor

        /// <summary>
        /// Order matters. The identity and header come first, because Isn reads IsProgram through
        /// Path. Open registers the task before the collections are built. The collections must
        /// exist before SpecificOpen opens them under Handle, and InitData then loads them.
        /// </summary>
        public Task(TaskId taskId, TaskId parentTaskId, TorriMex.Studio.Program.Program program, TaskHeader taskHeader) :
            base(() => new TaskDetails(), DllObjectType.Program, LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType))
        {
            this.Program = program;
            this.TaskId = taskId;
            this.ParentTaskId = parentTaskId;
            this.TaskHeader = taskHeader;
            // A program's Isn is its program isn, and a subtask's Isn is its subtask isn.
            this.Isn = IsProgram ? taskId.programIsn : taskId.subtaskIsn;
            this.Program = program;

            // isn'ts resolution by the initializaions of VirtualDBH and other don't happen because it activates logic of other tasks, because this
            // task is not ready yet.
            StudioDllWrapper.Instance.PushCtlIndex(taskHeader.ComponentGlobalIsn);
            // Opens the task's DLL object under its parent's handle and registers this task with
            // its component, so lookups by TaskId find it while construction continues.
            Open();
            // Each collection gets a factory for its element type plus SetDirty as its dirty
            // callback, so edits in any of them mark the program dirty.
            this.veeCollection = new DataElementCollection((x, y) => new Vee(this), Log, SetDirty);
            this.dbtabCollection = new DataElementCollection((x, y) => new DbTab(this), Log, SetDirty);
            this.DataviewSrcCollection = new DataElementCollection((x, y) => new DataviewSrc(), Log, SetDirty);
            this.linkCollection = new DataElementCollection((x, y) => new Link(this), Log, SetDirty);
            this.brkCollection = new DataElementCollection((x, y) => new Break(this), Log, SetDirty);
            this.VirtualDBH = new VirtualDBH(Isn, this, new SetDirtyDelegate(SetDirty));

            this.ExpressionsCollection = new LazyDataElementCollection((x, y) => new Expressions.Expression(this), Log, SetDirty);
            // When the lazy expressions collection is invalidated, CollectionInvalidated reloads
            // it with IsInitializing set.
            this.ExpressionsCollection.CollectionInvalidated += CollectionInvalidated;
            this.UserEvents = CreateUserEvents(Log);
            this.IODevices = new IODevices.IODevices(this, Log);
            this.RangeCollection = new RangeCollection(this);
            this.IOForms = new IOForms.IOForms(this, Log);
            this.DisplayForms = new DisplayForms.DisplayForms(this, Log);
            // Task properties
            this.TskrDataManager = new SingleElementManager<TaskR>(createTaskR, DllObjectType.TSKR, Log);

            // Connect two ways TaskR and Task
            this.TskrData.Task = this;
            // SpecificOpen runs after the TaskR is linked back to this task and before InitData,
            // so every collection is open before its data is loaded. The PopCtlIndex call that
            // follows restores the index pushed earlier.
            SpecificOpen();
            InitData();
            StudioDllWrapper.Instance.PopCtlIndex();

        }

        /// <summary>
        /// Empty here; a derived task type can override it.
        /// </summary>
        public virtual void EnsureDataIsValidNow()
        {

        }

        /// <summary>
        /// A derived task type can supply its own UserEvents. It is called from the constructor, so
        /// an override runs before any derived constructor body has run.
        /// </summary>
        public virtual UserEvents.UserEvents CreateUserEvents(ILog Log)
        {
            return new UserEvents.UserEvents(this, Log);
        }

        private void CollectionInvalidated(object sender, EventArgs e)
        {
            // IsInitializing stays set for the reload, so IsDirty and ChangeTaskItemProperty
            // ignore the changes it causes. The finally clears the flag even if InitData throws.
            IsInitializing = true;
            try
            {
                (sender as DataElementCollection).InitData();
            }
            finally
            {
                IsInitializing = false;
            }
        }

        public TaskR createTaskR()
        {
            // Hooks each new TaskR to ChangeTaskItemProperty, so task configuration edits take the
            // same path as header edits; Dispose unhooks it.
            TaskR taskR = new TaskR(this);
            taskR.PropertyChangeDelegate += ChangeTaskItemProperty;
            return taskR;
        }
        #endregion //Ctor

        #region Dll Synchronization
        public override void Open()
        {
            // A task with no parent opens under handle 0; otherwise it opens under the parent's
            // handle, so the parent must be registered and open first.
            int parentHandle = 0;
            if (ParentTaskId != null)
            {
                parentHandle = ProjectManager.Instance.GetTaskIfExists(ParentTaskId).Handle;
            }
            IntPtr tempCollectionIsn;
            // The returned collection isn is not used further here. A failed open is only logged,
            // and the task is still registered with its component.
            bool result = StudioDllWrapper.Instance.OpenChildCollection(parentHandle, Handle, Isn, (int)DllObjectType, out tempCollectionIsn);
            Log.LogBooleanResult(result, "Open DLL object of type {0}", DllObjectType);
            ProjectManager.Instance.GetComponent(this.TaskId.ComponentGlobalIsn).AddTask(this.TaskId, this);
        }

        /// <summary>
        /// Opens the collection and any other additions to the 'normal' data on the specific program/task. 
        /// </summary>
        private void SpecificOpen()
        {
			// Opens each child collection under this task's handle and isn, each with the DLL
			// object type it maps to.
			veeCollection.Open(this.Handle, this.Isn, DllObjectType.VEE);
			dbtabCollection.Open(this.Handle, this.Isn, DllObjectType.DBTAB);
            DataviewSrcCollection.Open(this.Handle, this.Isn, DllObjectType.DATAVIEW_SRC);
            linkCollection.Open(this.Handle, this.Isn, DllObjectType.LINK);
            brkCollection.Open(this.Handle, this.Isn, DllObjectType.BRK);
			TskrDataManager.Open(this.Handle, this.Isn, DllObjectType.TSKR);
            ExpressionsCollection.Open(this.Handle, this.Isn, DllObjectType.Expression);
            UserEvents.Open();
            IODevices.Open();
            RangeCollection.Open();
			IOForms.Open();
            DisplayForms.Open();
        }
        #endregion

        #region Display Context

        /// <summary>
        /// return the first record level that it's Main is set to Yes
        /// </summary>
        public Break RecordMain
        {
            get
            {
                // Returns the first record level flagged as the main record level, or null when
                // none is.
                Break recordMain = null;
                for (int i = 0; i < this.brkCollection.Items.Count; i++)
                {
                    if (((Break)brkCollection[i]).IsRecordMainLevel)
                    {
                        recordMain = (Break)brkCollection[i];
                        break;
                    }
                }
                return recordMain;
            }
        }
        #endregion

        #region overrides

        /// <summary>
        /// Close and dispose the object COM. Called from Dispose()
        /// </summary>
		public override void Close()
		{
			// Closes the task's own DLL object first, then each child collection, then the data
			// view and logic, and finally the user events' parameter info.
			bool result = StudioDllWrapper.Instance.Close(this.Handle);
			Log.LogBooleanResult(result, "Close DLL object of type {0}", DllObjectType);
			veeCollection.Close();
			dbtabCollection.Close();
            DataviewSrcCollection.Close();
            linkCollection.Close();
            brkCollection.Close();
			TskrDataManager.Close();
            ExpressionsCollection.Close();
            VirtualDBH.Close();
            UserEvents.Close();
            IODevices.Close();
            RangeCollection.Close();
			IOForms.Close();
            DisplayForms.Close();
            dataView.Close();
            logic.Close();

            CloseUserEventsInfo();
		}

        internal void UnregisterEventHandlers()
        {
            // Detaches the expression-invalidation handler added in the constructor and the
            // logic's per-line handlers.
            ExpressionsCollection.CollectionInvalidated -= CollectionInvalidated;

            this.logic.UnregisterAllLinesEventHandlers();
        }

        #endregion

        #region Tasks Navigation

        /// <summary>
        /// Load pushes this task's header onto the project-wide TaskPath stack and UnLoad pops
        /// whatever is on top. Calls must pair up, with this task on top when it is unloaded.
        /// </summary>
        public void UnLoad()
        {
            ProjectManager.Instance.TaskPath.Pop();
        }

        public void Load()
        {
            ProjectManager.Instance.TaskPath.Push(TaskHeader);
        }
        #endregion

        #region Init Data
        /// <summary>
        /// Reloads each child from the DLL in the same order as SpecificOpen, and creates dataView
        /// and logic on the first load. Later loads reload them only if they were already filled,
        /// leaving unread ones to load lazily through their getters. The variables manager is
        /// rebuilt last, so it reflects the freshly loaded data.
        /// </summary>
        internal override void SpecificInitData()
        {
            veeCollection.InitData();
            dbtabCollection.InitData();
            DataviewSrcCollection.InitData();
            linkCollection.InitData();
            brkCollection.InitData();
            TskrDataManager.InitData();
            VirtualDBH.InitData();
            ExpressionsCollection.InitData();
            IODevices.InitData();
            RangeCollection.InitData();
            InitIOFormInfo();
            InitDisplayFormInfo();
            InitUserEventsInfo();
            if (dataView == null)
            {
                this.dataView = new DataView.DataView(this);
            }
            else if (dataView.CollectionInitialized)
            {
                dataView.InitData();
            }
            if (logic == null)
            {
                this.logic = new Logic.Logic(this);
            }
            else if (logic.CollectionInitialized)
            {
                logic.InitData();
            }

            CreateVariablesManager();
        }

        /// <summary>
        /// Marks the IO and display form collections valid and calls InvalidateItemsClear on each.
        /// </summary>
        public void ClearInvalidDataFlags()
        {
            this.IOForms.DataElementCollection.IsDataValid = true;
            this.DisplayForms.DataElementCollection.IsDataValid = true;

            this.IOForms.DataElementCollection.InvalidateItemsClear();
            this.DisplayForms.DataElementCollection.InvalidateItemsClear();
        }

        /// <summary>
        /// Fill information which needed from DLL to all forms in this task
        /// </summary>
        protected void InitIOFormInfo()
        {
            // Backs up the current form objects before InitData replaces them, fills control info
            // for each new form, and closes the old ones only after that.
            List<FormData> oldFormsData = IOForms.BackupFormsData();

            this.IOForms.InitData();
            for (int i = 0; i < IOForms.Items.Count; i++)
            {
                FormData formData = (FormData)IOForms.Items[i];
                InitOneIOFormInfo(formData);
            }
            oldFormsData.ForEach(form => form.Close());
        }

        /// <summary>
        /// Fill information which needed from DLL to all forms in this task
        /// </summary>
        protected void InitDisplayFormInfo()
        {
            List<FormData> oldFormsData = DisplayForms.BackupFormsData();
            this.DisplayForms.InitData();
            // Requires at least one display form after InitData; item 0 becomes MainFormData.
            this.MainFormData = (FormData)DisplayForms.Items[0];
            for (int i = 0; i < DisplayForms.Items.Count; i++)
            {
                FormData formData = (FormData)DisplayForms.Items[i];
                InitOneDisplayFormInfo(formData);
            }
            oldFormsData.ForEach(form => form.Close());
        }

        private void InitUserEventsInfo()
        {
            UserEvents.InitData();
        }

        private void CloseUserEventsInfo()
        {
            // Releases the parameter info of every user event; called at the end of Close.
            foreach (UserEvent userEvent in UserEvents)
            {
                userEvent.CloseParametersInfo();
            }
        }

        #endregion

        #region Tasks navigation
        /// <summary>
        /// Common method for loading task through the moving in the tasks stack,
        /// </summary>
        /// <param name="newPath">Path to new task</param>
        public virtual void MoveToTask(TaskPath newPath)
        {
            // Finds the longest shared prefix of the current project path and newPath, unloads
            // entries above it from the top down, then opens and loads each deeper prefix of
            // newPath. For example, current [P, A, B] and new [P, A, C, D] share 2 entries: B is
            // unloaded, then [P, A, C] and [P, A, C, D] are loaded. A null newPath unloads the
            // whole stack.
            TaskPath projectPath = ProjectManager.Instance.TaskPath;
            int commonPrefix = newPath != null ? TaskPath.OverlappingPrefixLength(projectPath, newPath) : 0;
            // Close old subtasks
            for (int i = projectPath.Count; i > commonPrefix; )
            {
                i--;
                UnloadSubTask(projectPath[i]);
            }
            // Open new subtasks
            if (newPath != null)
            {
                for (int i = commonPrefix + 1; i <= newPath.Count; i++)
                {
                    OpenAndLoadSubTask(newPath.Prefix(i));
                }
            }
        }

        /// <summary>
        /// Unloads single subtask, when not need to keep it's data loaded anymore
        /// </summary>
        /// <param name="header"></param>
        private void UnloadSubTask(TaskHeader header)
        {
            TaskId taskId = header.TaskId;
            // The task must be registered. Its UnLoad pops the stack top, which the loop above
            // ensures is this header.
            Task task = ProjectManager.Instance.GetTaskIfExists(taskId);
            task.UnLoad();
        }

        /// <summary>
        /// Opens and Load subtask, saves task to subtasks list in the program
        /// </summary>
        /// <param name="path">Path to subtask from program</param>
        /// <returns>Task object, representing current subtask</returns>
        public Task OpenAndLoadSubTask(TaskPath path)
        {
            TaskId taskId = path.Last.TaskId;
            Task task = ProjectManager.Instance.GetTaskIfExists(taskId);
            // A task not yet registered is created and loaded by the program's TaskFactory; a
            // registered one only pushes its header back onto the project path.
            if (task == null)
            {
                //Not opened yet
                task = Program.TaskFactory.CreateAndLoadTask(taskId, path);
            }
            else
            {
                task.Load();
            }
            return task;
        }
        #endregion

		/// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            if (TaskHeader != null)
                return TaskHeader.ToString();
            return this.TaskId.ToString();
        }

        /// <summary>
        /// Gets the parent task. Null in main program.
        /// </summary>
        /// <value>The parent.</value>
        public Task Parent
        {
            get
            {
                // Uses the parent entry of Path, so it is null for the top entry. LogicalParent
                // below instead falls back to the component's main program.
                return Path.Parent != null ? ProjectManager.Instance.GetTaskIfExists(Path.Parent.TaskId) : null;
            }
        }

        public Task LogicalParent
        {
            get
            {
                // Null only for the main program itself. A task with no parent in its path gets
                // its component's main program root task as its logical parent. This is what lets
                // variable numbering and offsets continue into the main program.
                if (IsMainProgram)
                    return null;

                return Path.Parent != null ? ProjectManager.Instance.GetTaskIfExists(Path.Parent.TaskId) : ProjectManager.Instance.GetComponent(taskHeader.ComponentGlobalIsn).MainProgram.RootTask;
            }
        }

        /// <summary>
        /// Gets the task name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get
            {
                return TaskHeader.Name;
            }
        }


        /// <summary>
        /// Gets the task's full name (full path).
        /// </summary>
        /// <value>The name of the full.</value>
        public string FullName
        {
            get
            {
                // Joins ancestor names with dots from the top down; a parent named "Main" with a
                // child "Sub" gives "Main.Sub".
                string probablePath = "";
                Task parent = this.Parent;
                if (parent != null)
                    probablePath = parent.FullName + ".";
                return probablePath + this.Name;
                }
        }

        public string DisplayName
        {
            get
            {
                // Formats the dotted index path and the dotted name together through
                // GetFormattedTaskDisplayName.
                return GetFormattedTaskDisplayName(this.FullName, FullPathIdx);
            }
        }

        /// <summary>
        /// Tasks index is the number that appears before the task's name in the GUI (i.e. [2] Subtask...).
        /// </summary>
        /// <value>The index.</value>
        /// <remarks>Virtual because of non-existing subtask under program</remarks>
        public virtual int DisplayIndex
        {
            get
            {
                // The index comes from the program, which derives it from this task's place among
                // its siblings.
                return Program.GetSubtaskDisplayIndex(this);
            }
        }


        /// <summary>
        /// Get the full path of task's parents indexes like : 5.2.1
        /// </summary>
        public string FullPathIdx
        {
            get
            {
                // Joins ancestor display indexes with dots from the top down; root 5, child 2 and
                // grandchild 1 give "5.2.1".
                string probablePath = "";
                Task parent = this.Parent;
                if (parent != null)
                    probablePath = parent.FullPathIdx + ".";
                return probablePath + this.DisplayIndex;
            }
        }

        public override bool Equals(object o)
        {
            // Two tasks of the same runtime type are equal when their hash codes match, and
            // GetHashCode uses TaskId alone.
            if (o == null || this.GetType() != o.GetType())
            {
                return false;
            }

            return this.GetHashCode() == o.GetHashCode();
        }

        public override int GetHashCode()
        {
            return this.TaskId.GetHashCode();
        }

        /// <summary>
        /// Gets DBH from Vee
        /// </summary>
        /// <param name="vee">DB or VIRTUAL vee</param>
        /// <returns>vee's DBH or Virtual DBH</returns>
        public DBHBase GetDataSourceDBH(Vee vee)
        {
            // Virtual and parameter variables resolve to this task's VirtualDBH. Column variables
            // resolve through their link's data source when Link > 0, or else through the task's
            // main data source. Any other variable, or a reference with no resolved element,
            // returns null.
            DBHBase dbh = null;
            ComponentElementReference Db = null;

            // Virtual
            if (vee.IsVirtual || vee.IsParameter)
            {
                dbh = VirtualDBH;
            }
            // DB
            else if (vee.IsColumn)
            {
                // file is defined on another task/same task and isn't same as main file
                if (vee.Link > 0)
                {
                    Db = ((Link)linkCollection.ByIsn(vee.Link)).dbh;
                }
                // file is defined on same task und is same as main file
                else if (vee.IsColumn)
                {
                    Db = TskrData.MainDb;
                }
                // The DBH is taken only when the data source reference points at an element;
                // otherwise dbh stays null.
                if (Db.HasReferencedElement)
                {
                    dbh = ((DataSourceDefinition)Db.ReferencedElement).Dbh;
                }

            }
            return dbh;
        }

        /// <summary>
        /// Get DataBase isn by vee
        /// </summary>
        /// <param name="vee">DB or VIRTUAL vee</param>
        /// <returns> DataBase isn if the vee is db's column or 0 if not detected</returns>
        public ComplexIsn GetDbhComplexIsn(Vee vee)
        {
            // Starts from an empty File key, which is then replaced: a positive Link takes the key
            // of the link's data source, and otherwise the main data source's key is used.
            ComplexIsn dataBaseIsn = new ComplexIsn(Property.MagicObjects.File);
            if (vee.Link > 0)
            {
                dataBaseIsn = ((Link)linkCollection.ByIsn(vee.Link)).dbh.ReferencedElementKey;
            }
            else
            {
                dataBaseIsn = TskrData.MainDb.ReferencedElementKey;
            }
            return dataBaseIsn;
        }

        /// <summary>
        /// countParentVees
        /// </summary>
        /// <param name="veeCount"></param>
        /// <param name="levelsAbove"></param>
        /// <returns></returns>
        private int countParentVees(int veeCount, int levelsAbove)
        {
            // Walks up the logical parents and adds a parent's variable count only once
            // levelsAbove has dropped to zero or below; it drops by one per level. With
            // levelsAbove 1 and parents holding 3 and 4 variables, the first parent is skipped and
            // the grandparent adds 4.
            Task parentTask = this.LogicalParent;
            if (parentTask != null)
            {
                veeCount += ((levelsAbove <= 0) ? parentTask.veeCollection.Items.Count : 0);
                veeCount = parentTask.countParentVees(veeCount, --levelsAbove);
            }

            return veeCount;
        }

        /// <summary>
        /// Converts vee literal isn to display index 
        /// e.g. 'A'->1, 'B'->2 .. 'Z'->26, 'AA'->27 , 'AB'->28 .. 'ZZ'->702 .. Max = 'ZZZ'->18278(17576+702+26+1)
        /// </summary>
        /// <param name="orgName">Variable literal</param>
        /// <returns>Converted value</returns>
        public int GetVeeDisplayIndexFromLiteral(String orgName)
        {
            // Reads the first three characters, ignoring case, as base-26 digits where A is 0 and
            // Z is 25, stopping at the first non-letter, and adds one at the end. "Z" gives 26,
            // "BA" gives 1*26+0+1 = 27, and "ZZZ" gives 17576. A first character that is not a
            // letter returns 0.
            int ret = 0;
            char[] arrasy = new char[3] { ' ', ' ', ' ' };

            orgName = orgName.ToUpper();
            arrasy[0] = (orgName.Length >= 1) ? orgName[0] : ' ';
            arrasy[1] = (orgName.Length >= 2) ? orgName[1] : ' ';
            arrasy[2] = (orgName.Length >= 3) ? orgName[2] : ' ';

            if (arrasy[0] >= 'A' && arrasy[0] <= 'Z')
            {
                ret = arrasy[0] - 'A';
                if (arrasy[1] >= 'A' && arrasy[1] <= 'Z')
                {
                    ret = (ret * 26) + arrasy[1] - 'A';
                    if (arrasy[2] >= 'A' && arrasy[2] <= 'Z')
                    {
                        ret = (ret * 26) + arrasy[2] - 'A';
                    }
                }
                ret++;
            }
            return ret;
        }

        /// <summary>
        ///  Generate MgVar from literal 
        /// </summary>
        /// <param name="literalVee">literal</param>
        /// <returns>MgVar object</returns>
        public MgVar GenerateMgVarFromLiteral(string literalVee)
        {
            // A literal that converts to 0 or matches no variable returns an empty reference bound
            // to this task, not null.
            int displayIndex = GetVeeDisplayIndexFromLiteral(literalVee);
            MgVar tmp = null;
            if (displayIndex > 0)
            {
                tmp = GetMgVarByVeeDisplayIndex(ref displayIndex, 0, this);
            }
            if (ReferenceEquals(tmp, null))
            {
                // Return Empty MgVar (this)
                return CreateVariableReference();
            }
            return tmp;
        }

        /// <summary>
        /// Create MgVar instance by vee index
        /// </summary>
        /// <param name="veeIndex">vee index</param>
        /// <returns>string representing MgVar</returns>
        public string GetLiteralByVeeDisplayIndex(ref int veeIndex)
        {
            // veeIndex is passed by ref and is reduced by the variable count of each ancestor it
            // passes, so after the call it may no longer hold the caller's value. An empty string
            // is returned when nothing matches.
            MgVar ret = null;
            if (veeIndex > 0)
            {
                ret = GetMgVarByVeeDisplayIndex(ref veeIndex, 0, this);
            }
            if (ReferenceEquals(ret, null))
            {
                return "";
            }
            return ret.Literal;
        }

        /// <summary>
        /// Recurses to the topmost logical parent first, so numbering starts at the outermost task.
        /// Each task takes the index if it fits its variables, or else subtracts its count and lets
        /// the next task down try. With index 5, a main program of 3 variables and a task of 4, the
        /// main program leaves 2 and the task's second variable is returned.
        /// </summary>
        private MgVar GetMgVarByVeeDisplayIndex(ref int veeIndex, int levelsAbove, Task currentTask)
        {
            MgVar ret = null;
            if (LogicalParent != null)
            {
                ret = this.LogicalParent.GetMgVarByVeeDisplayIndex(ref veeIndex, levelsAbove + 1, currentTask);
            }
            if (ReferenceEquals(ret, null))
            {
                if (veeIndex <= veeCollection.Items.Count)
                {
                    // The reference is created on currentTask with the level of the task that
                    // matched, or PARENT_IS_MAIN_PRG when the match is in the main program and
                    // currentTask is not the main program.
                    ret = currentTask.CreateVariableReference(veeCollection.DisplayIdx2Isn(veeIndex),
                        (IsMainProgram && !currentTask.IsMainProgram) ? PARENT_IS_MAIN_PRG : levelsAbove);
                }
                else
                {
                    veeIndex = veeIndex - veeCollection.Items.Count;
                }
            }
            return ret;
        }

        /// <summary>
        /// Generates last variable as literal from current task parents
        /// </summary>
        /// <returns>string representing literal variable</returns>
        public string GenerateLastLiteralInTask()
        {
            // Returns the literal of this task's last variable or, if it has none, that of the
            // nearest logical ancestor with one. Returns an empty string when no task in the chain
            // has variables.
            string ret = "";
            if (veeCollection.Items.Count > 0)
            {
                Vee tmp = (Vee)veeCollection[veeCollection.Items.Count - 1];
                ret = CreateVariableReference(tmp.Isn, 0).Literal;
            }
            else if (LogicalParent != null)
            {
                ret = LogicalParent.GenerateLastLiteralInTask();
            }

            return ret;
        }

        /// <summary>
        /// Calculates literal by isn of vee
        /// </summary>
        /// <param name="vee">index of vee</param>
        /// <param name="levelsAbove"></param>
        /// <returns>string representing literal variable</returns>
		public string CalculateLiteralFromVee(int vee, int levelsAbove)
		{
			// vee is a 1-based position within the task levelsAbove levels up, and the variables
			// of the tasks above it are added first. For example, vee 2 with 26 variables above
			// gives 28, which is written as "BB". Non-positive values give "???", and a total of
			// 17577 or more gives "***".
			if (vee <= 0)
				return "???";
			string ret = "";
			int levelVeeCount = 0;

            levelVeeCount = countParentVees(0, levelsAbove);
			int nextDisplayIndex = vee + levelVeeCount;
			long counter;

            char[] arr = new char[3];

			if (nextDisplayIndex <= 0)
			{
				ret = "???";
			}
			else
			{
				// Unused trailing slots stay spaces, so Trim removes them from one- and two-letter
				// results.
				arr[1] = arr[2] = ' ';
				counter = 0;

				// Switches to a 0-based value so A is digit zero, the inverse of
				// GetVeeDisplayIndexFromLiteral, which adds one back.
				nextDisplayIndex--;
				if (nextDisplayIndex >= (26 * 26 * 26))
				{
					ret = "***";
				}
				else
				{
					// Three letters for 676 and above: 676 becomes "BAA", because A is zero in
					// every position.
					if (nextDisplayIndex >= (26 * 26))
					{
						arr[counter++] = ((char)('A' + (nextDisplayIndex / (26 * 26))));
						arr[counter++] = ((char)('A' + ((nextDisplayIndex / 26) % 26)));
					}
					else if (nextDisplayIndex >= 26)
					{
						arr[counter++] = ((char)('A' + (nextDisplayIndex / 26)));
					}

					arr[counter++] = ((char)('A' + (nextDisplayIndex % 26)));
					ret = new String(arr).Trim();
				}
			}

			return ret;
        }

        /// <summary>
        /// Converts subtask isn to display index 
        /// </summary>
        /// <param name="isn">subtask's isn</param>
        /// <returns>display index</returns>
        public int SubTaskIsnToDisplayIndex(int isn)
        {
            // Display indexes are 1-based positions among this task's direct children in the
            // program's header tree. An isn that matches no child returns 0.
            DataElementNode<TaskHeader> parent = Program.TaskHeadersTree.Find(Path);
            int displayIndex = 1;
            foreach (DataElementNode<TaskHeader> subtask in parent.Children)
            {
                if (isn == subtask.Data.TaskIsn)
                    return displayIndex;
                displayIndex++;
            }
            return 0;
        }

        /// <summary>
        /// Checks this task's own header first, then only its direct children; deeper descendants
        /// are not searched.
        /// </summary>
        public TaskHeader GetSubTask(int isn)
        {
            DataElementNode<TaskHeader> node = Program.TaskHeadersTree.Find(Path);
            if (node.Data.TaskIsn == isn)
                return node.Data;

            foreach (DataElementNode<TaskHeader> subtask in node.Children)
            {
                if (subtask.Data != null && isn == subtask.Data.TaskIsn)
                    return subtask.Data;
            }
            return null;
        }

        /// <summary>
        /// Searches from this task's node in the program's tree, so it covers this task and its
        /// descendants.
        /// </summary>
        public TaskHeader GetTaskHeaderByTaskIsnInAllProgram(int findTaskIsn)
        {
            DataElementNode<TaskHeader> node = Program.TaskHeadersTree.Find(Path);
            return GetTaskHeaderByTaskIsn(node, findTaskIsn);
        }

        /// <summary>
        /// Depth-first and pre-order: a node is matched before its children, and the first match in
        /// child order wins.
        /// </summary>
        public TaskHeader GetTaskHeaderByTaskIsn(DataElementNode<TaskHeader> node, int findTaskIsn)
        {
            if (node.Data != null && node.Data.TaskIsn == findTaskIsn)
                return node.Data;

            foreach (DataElementNode<TaskHeader> subtask in node.Children)
            {
                TaskHeader returnTask = GetTaskHeaderByTaskIsn(subtask, findTaskIsn);
                if (returnTask != null)
                    return returnTask;
            }
            return null;
        }

        /// <summary>
        /// Converts display index to subtask isn 
        /// </summary>
        /// <param name="index">subtask's display index</param>
        /// <returns>subtask's isn</returns>
        public int SubTaskDisplayIndexToIsn(int index)
        {
            // Inverse of SubTaskIsnToDisplayIndex: index 1 maps to the first child. Out-of-range
            // indexes, or a node with no children, return 0.
            DataElementNode<TaskHeader> parent = Program.TaskHeadersTree.Find(Path);
            if (parent.Children != null && index > 0 && index <= parent.Children.Count)
            {
                return parent.Children[index - 1].Data.TaskIsn;
            }
            return 0;
        }

        /// <summary>
        /// Converts display index to subtask's name
        /// </summary>
        /// <param name="index">subtask's display index</param>
        /// <returns>subtask's name</returns>
        public string SubTaskName(int index)
        {
            // Same range rule as SubTaskDisplayIndexToIsn, returning an empty name instead of 0.
            DataElementNode<TaskHeader> parent = Program.TaskHeadersTree.Find(Path);
            if (parent.Children != null && index > 0 && index <= parent.Children.Count)
            {
                return parent.Children[index - 1].Data.Name;
            }
            return "";
        }

        /// <summary>
        /// Unloads tasks from the top of the project path until its Depth drops below zero. Each
        /// task on the stack must be registered, since UnLoad is called on it directly.
        /// </summary>
        public static void UnloadAll()
        {
            TaskPath projectPath = ProjectManager.Instance.TaskPath;
            while (projectPath.Depth >= 0)
            {
                ProjectManager.Instance.GetTaskIfExists(projectPath.Last.TaskId).UnLoad();
            }
        }

        /// <summary>
        /// Moves to this task's own path, which unloads entries beyond the shared prefix and loads
        /// the rest again.
        /// </summary>
        public void Reload()
        {
            MoveToTask(Path);
        }

        /// <summary>
        /// Reloads the whole task data from the DLL
        /// </summary>
        public override void ReloadDocData(bool isClosing)
        {
            // Asks the DLL to reload the data, then unloads the whole task stack and moves back to
            // this task so every task on the path is loaded again. It then clears the dirty flag
            // and refreshes the repository line and header shown in the GUI. The buffer returned
            // by Reload is freed in the finally even if a step throws; if none was returned it
            // stays IntPtr.Zero, which FreeHGlobal accepts.
            IntPtr relaodedData = IntPtr.Zero;
            bool result = Reload(out relaodedData, false);
            Log.LogBooleanResult(result, "Reload data DLL object of type {0}", DllObjectType);
            try
            {
                UnloadAll();
                MoveToTask(Path);
                IsDirty = false;

                ProjectManager.Instance.GetComponent(this.Program.RootTaskId.ComponentGlobalIsn).ProgramsRepository.RefreshLineData(this.Program.Isn);
                this.TaskHeader.RefreshProgramRepositoryItemOnGui();
                this.Program.Invalidate();
            }
            finally
            {
                Marshal.FreeHGlobal(relaodedData);
            }
        }

        public bool TaskIsSqlSelect { get { return TaskHeader.TaskIsSql;}}

        public DataSourceDBH MainDbh()
        {
            // Both casts throw if the main source is not a DataSourceDefinition or its Dbh is not
            // a DataSourceDBH.
            return (DataSourceDBH)((DataSourceDefinition)this.TskrData.MainDb.ReferencedElement).Dbh;
        }

        /// <summary>
        /// Gets the ancestor task the given number of levels above this task, or the main program
        /// </summary>
		/// <returns>Ancestor's task based on how many levels above current task's ancestors</returns>
		public Task GetAncestorTask(int parent)
		{
			// PARENT_IS_MAIN_PRG returns the component's main program root task. Any other value
			// climbs Parent that many times, so 0 returns this task and 2 returns the grandparent.
			if (parent == PARENT_IS_MAIN_PRG)
			{
				return ProjectManager.Instance.GetComponent(this.Program.RootTaskId.ComponentGlobalIsn).MainProgram.RootTask;
			}
			Task task = this;
			while (parent-- > 0)
			{
				task = task.Parent;
			}
			return task;
		}
		
		/// <summary>
		/// Counts the logical-parent steps from this task up to RelativeParent. The count is 0 when
		/// RelativeParent is this task and PARENT_IS_MAIN_PRG when it is the main program.
		/// Otherwise the method recurses into the logical parent and adds one on the way back, so a
		/// grandparent gives 2.
		/// </summary>
		public void GetRelativeParentIndex(Task RelativeParent, ref int relativeParentIndex)
		{
			if (RelativeParent.IsMainProgram)
			{
				relativeParentIndex = Task.PARENT_IS_MAIN_PRG;
				return;
			}
			if (RelativeParent == this)
			{
				relativeParentIndex = 0;
				return;
			}
			if (LogicalParent != null)
			{
				LogicalParent.GetRelativeParentIndex(RelativeParent, ref relativeParentIndex);
				if (RelativeParent.IsMainProgram)
				{
					relativeParentIndex = Task.PARENT_IS_MAIN_PRG;
					return;
				}				
				relativeParentIndex++;
			}
		}

		/// <summary>
		/// Returns the chosen Magic collection from the specified parent in this task
		/// </summary>
		/// <param name="parent">At which parent is the collection specified</param>
		/// <param name="currentCollectionDelegate">Specific chosen collection</param>
		/// <returns>DataElementCollection containing the specific chosen collection from this task</returns>
        public DataElementCollection GetAncestorCollection(int parent, CollectionDelegate currentCollectionDelegate)
        {
            // Uses the same level encoding as GetAncestorTask; the delegate picks which of the
            // ancestor's collections is returned, and a missing ancestor gives null.
            Task taskAbove = GetAncestorTask(parent);
            if (taskAbove == null)
                return null;

            return currentCollectionDelegate(taskAbove);
        }

        /// <summary>
        /// Sums the size of the chosen collection over all logical ancestors. A main program with 3
        /// items above a parent with 4 gives this task an offset of 7.
        /// </summary>
        public int GetIndexOffset(CollectionDelegate currentCollectionDelegate)
        {
			if (LogicalParent == null)
                return 0;
			return LogicalParent.GetIndexOffset(currentCollectionDelegate) + currentCollectionDelegate(LogicalParent).Items.Count;
		}


        /// <summary>
        /// Passed as the dirty callback to the collections built in the constructor. It sets the
        /// program's flag directly, so it is not subject to the IsInitializing check in the IsDirty
        /// setter.
        /// </summary>
        public void SetDirty()
        {
            this.Program.IsDirty = true;
        }

        /// <summary>
        /// Looks for the line that defines the variable in the data view first and then in the
        /// logic; reading either getter may load that collection on this call.
        /// </summary>
        public VariableOperationCommon GetTaskLineByVeeIsn(int veeIsn)
        {
            DataViewVariableOperation varOperation;
            IEnumerable<DataViewVariableOperation> varsInDvView = DataView.Items.OfType<DataViewVariableOperation>(); 
            varOperation = varsInDvView.FirstOrDefault(v => v.Variable.Vee != null && v.Variable.Vee.Isn == veeIsn);
            if (varOperation != null)
            {
                return varOperation.Variable;
            }

            IEnumerable<LogicVariableOperation> variablesInLogicView = Logic.Items.OfType<LogicVariableOperation>();
            return (from LogicVariableOperation v in variablesInLogicView where (v.Variable.Vee != null)
                    where (v.Variable.Vee.Isn == veeIsn) select v).FirstOrDefault().Variable;
        }

        /// <summary>
        /// Only variables with a positive Fld are resolved. Virtual ones index VirtualDBH's fields
        /// by display index, and others are resolved by TaskUtils.FldFromTaskVee through the task
        /// that defines them. A null vee, a Fld of zero or an empty field reference returns null.
        /// </summary>
        public Fld GetFldByVee(Vee vee)
        {
            Fld Fld = null;
            if (vee != null)
            {
                DBHBase dbh = null;
                DataElementReference fldReference = null;
                if (vee.Fld > 0)
                {
                    // from current program
                    if (vee.IsVirtual)
                    {
                        dbh = VirtualDBH;
                        fldReference = new DataElementReference(dbh.FldCollection);
                        fldReference.DisplayIndex = vee.Fld;
                    }
                    // from task that defines the vee
                    else
                    {
                        TaskUtils.FldFromTaskVee(ref dbh, ref fldReference, this, vee);
                    }
                }
                if ((dbh != null) && (!fldReference.IsKeyEmpty))
                {
                    Fld = (Fld)fldReference.ReferencedElement;
                }
            }
            return Fld;
        }

        public bool TaskHasSeqFlow()
        {
            // True when any record level has the MainProgram level.
            Break found_Break = (Break)(brkCollection.Items.FirstOrDefault(b => ((Break)b).Level == BrkLevel.MainProgram));
            return found_Break != null;
        }

		public bool TskRichClientNonInteractive
		{
			get { return this.IsTaskRichClient && !this.TaskHeader.Interactive; }
		}

		public bool TskRichClientInteractive
		{
			get { return this.IsTaskRichClient && this.TaskHeader.Interactive; }
		}

		/// <summary>
		/// Each type test compares TaskHeader.TaskType with a single TaskFlow value; the two
		/// rich-client variants above split on the header's Interactive flag.
		/// </summary>
		public bool IsTaskRichClient
		{
			get { return this.TaskHeader.TaskType == TaskFlow.TSK_RICH_CLIENT;}
		}

		public bool IsTaskWebClient
		{
			get {return this.TaskHeader.TaskType == TaskFlow.TSK_WEB_CLIENT;}
		}

		public bool IsTaskOnLine
		{
			get { return this.TaskHeader.TaskType == TaskFlow.TSK_ONLINE; }
		}

		public bool IsTaskBatch
		{
			get { return this.TaskHeader.TaskType == TaskFlow.TSK_BATCH; }
		}

		public bool IsTaskBrowser
		{
			get { return this.TaskHeader.TaskType == TaskFlow.TSK_BROWSER; }
		}

		/// <summary>
		/// The task types the task properties offer: online, batch, browser and web client, and
		/// rich client where the licence allows it. The task's own type is always offered, so the
		/// property can show it.
		/// </summary>
		public Array GetTaskPropertiesTaskTypeOptions()
		{
			// The array keeps this insertion order: online, batch, rich client when allowed,
			// browser, web online. A current type outside that list is appended last, so a
			// rich-client task without the licence flag still gets RichClient, at the end.
			var options = new List<TaskFlow> { TaskFlow.Online, TaskFlow.Batch };
			if (ProjectManager.LM_AllowRichClient)
				options.Add(TaskFlow.RichClient);
			options.Add(TaskFlow.Browser);
			options.Add(TaskFlow.WebOnline);
			if (!options.Contains(this.TaskHeader.TaskType))
				options.Add(this.TaskHeader.TaskType);
			return options.ToArray();
		}

		public bool HasIoDevicesView
		{
			get
			{
                // False for rich-client tasks and for the program header of a main program; true
                // otherwise.
                return ((this.TaskHeader.TaskType != TaskFlow.TSK_RICH_CLIENT) && ((!Program.IsMainProgram) || (!taskHeader.IsProgram)));
			}
		}

        public bool HasFormDesignerView
        {
            get { return this.TaskHeader.TaskType != TaskFlow.TSK_BROWSER; }
        }

        /// <summary>
        /// Has no setter, so it is false unless a derived task type overrides it.
        /// </summary>
        public virtual bool HideRangeInEditorPane { get; }

		public virtual List<TaskView> GetViews(CreateFormDesignerDelegate CreateFormDesignerPresenter, CreateIOFormDesignerDelegate CreateIOFormDesignerPresenter)
        {
            // Builds the editor tabs in a fixed order: data view, logic, user events, range
            // (unless hidden), display forms, IO devices (when HasIoDevicesView allows them), then
            // IO forms. The two delegates are passed through to the form designer factories.
            List<TaskView> viewFactories = new List<TaskView>();
            viewFactories.Add(new TaskView(DATAVIEW_TITLE, new DataviewScreenFactory(this)));
            viewFactories.Add(new TaskView(Properties.Resources.LogicView_s, new LogicScreenFactory(this)));
            viewFactories.Add(new TaskView(Properties.Resources.UserEventsView_s, new UserEventsPresenterFactory(this)));
            if (!HideRangeInEditorPane)
            {
                //This property is necessary to avoid showing range view in task editor pane in case of newworld task
                viewFactories.Add(new TaskView(Properties.Resources.Range_s, new RangePresenterFactory(this)));
            }

            viewFactories.Add(
                  new TaskView(Properties.Resources.DisplayForms_s,
                  new DisplayFormsPresenterFactory(this,
                  new FormDesignerScreenFactory(CreateFormDesignerPresenter))));
            if (HasIoDevicesView) // New World Client Task have only IOForms and no IODevice
            {
                viewFactories.Add(new TaskView(Properties.Resources.IODevices_s, new IODevicesPresenterFactory(this)));
            }
            viewFactories.Add(new TaskView(Properties.Resources.IOForms_s, new IOFormsPresenterFactory(this, new IOFormsDesignerPresenterFactory(CreateIOFormDesignerPresenter))));

            return viewFactories; 
        }

        #region Properties Handling

        /// <summary>
        /// Handle task header properties changes
        /// </summary>
        /// <param name="sender">Task header sender</param>
        /// <param name="e">Changed property arguments</param>
        private void TaskHeader_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            HandleTaskHeaderPropertyChange(sender, e);
        }

        /// <summary>
        /// For a program renamed while its main form still has the old name, the main form's
        /// properties are cleared so they are rebuilt. e must be a PropertyValueEventArgs for
        /// OldValue to be read, and the change is then raised on the root task.
        /// </summary>
        protected virtual void HandleTaskHeaderPropertyChange(object sender, PropertyChangedEventArgs e)
        {
            //If task's name (main program) is changed, then we need to update properties window
            if (IsProgram && String.Equals(e.PropertyName, "Name") && String.Equals(MainFormData.Name, (string)((PropertyValueEventArgs)e).OldValue))
            {
                //Update task properties once again
                MainFormData.ClearProperties(true);
            }
            Program.RootTask.OnPropertyChanged(e.PropertyName);
        }
        #endregion //Properties Handling

        /// <summary>
        /// Check if the forms are changed in some way
        /// </summary>
        /// <returns></returns>
        public virtual bool AreFormsChanged()
        {
            // Returns false here; a derived task type can override it.
            return false;
        }

        /// <summary>
        /// Determines whether this task descends from specified task (or is equal to it)
        /// </summary>
        /// <param name="taskHeader">Parent of specified task</param>
        /// <returns>true, if specified task is in tree under taskHeader</returns>
        public bool DescendsFrom(TaskHeader taskHeader)
        {
            // Path ends with this task's own header, so a task counts as descending from itself.
            if (taskHeader == null)
                return false;
            return Path.Contains(taskHeader);
        }

        /// <summary>
        /// Only changes the parent handle on the DLL side; ParentTaskId and the managed path are
        /// left as they were.
        /// </summary>
        public void SetParent(TaskId parentTaskId)
        {
            Task parentTask = ProjectManager.Instance.GetTaskIfExists(parentTaskId);
            StudioDllWrapper.Instance.SetParentHandle(this.Handle, parentTask.Handle);
        }

        /// <summary>
        /// Removes the property-change handlers added by the TaskHeader setter and by createTaskR.
        /// When the TaskR data is not valid, Invalidate(true) is called before the element is read
        /// and unhooked.
        /// </summary>
        public void Dispose()
        {
            taskHeader.PropertyChangeDelegate -= ChangeTaskItemProperty;
            
            if(!TskrDataManager.IsDataValid)
                TskrDataManager.Invalidate(true);

            TaskR TaskRElement = TskrDataManager.Element;
            TaskRElement.PropertyChangeDelegate -= ChangeTaskItemProperty;
        }

        /// <summary>
        /// Set the visibility of the where property of the task
        /// </summary>
        /// <returns></returns>
        public bool IsTaskEnableSqlWhere()
        {
            bool isEnable = false;
            if (this.TskrData.MainDb.IsKeyEmpty)
                isEnable = false;
            else
            {
                DataSourceDBH dbh = (DataSourceDBH)((DataSourceDefinition)this.TskrData.MainDb.ReferencedElement).Dbh;
                if (dbh != null)
                {
                    // The SQL where option is enabled for non-XML SQL tables and for the pSQL
                    // driver only.
                    if (!dbh.FmInfo.IsIsamTable && !dbh.IsXMLSource)
                        isEnable = true;
                    else if (dbh.Db == DriverDB.pSQL)
                        isEnable = true;
                    else
                        isEnable = false;
                }
            }
            return isEnable;
        }

        /// <summary>
        /// Find the ancestor of this task which has the program as his parent
        /// </summary>
        /// <returns></returns>
        private Task FindUpperMostSubtask()
        {
            Task retTask = this;
            while (!retTask.Parent.IsProgram)
            {
                retTask = retTask.Parent;
            }
            if (!retTask.Parent.IsMainProgram)
            {
                retTask = retTask.Parent;
            }
            return retTask;
        }

        public static string GetTaskDisplayName(DataElementReference taskHeaderReference)
        {
            // Takes the name from the referenced header and the number from the reference's
            // display index.
            return GetFormattedTaskDisplayName(taskHeaderReference.ReferenceAs<TaskHeader>().Name,
                taskHeaderReference.DisplayIndex.ToString());
        }

        public static string GetFormattedTaskDisplayName(string taskName, string taskDisplayIndex)
        {
            // Index "5.2" with name "Sub" gives the Task_s resource text followed by " 5.2 - Sub".
            return String.Format(Properties.Resources.Task_s + " {0} - {1}", taskDisplayIndex, taskName);
        }

        /// <summary>
        /// An isn with no matching IO form is ignored.
        /// </summary>
        public void InitOneIOFormInfoByIsn(int isn)
        {
            FormData formData = (FormData)IOForms.GetByIsn(isn);
            if (formData != null)
            {
                InitOneIOFormInfo(formData);
            }
        }

        public void InitOneIOFormInfo(FormData formData)
        {
            var propList = formData.PropList;
            // Reloads the form's control info, then refreshes its collection unless the project is
            // open only for the expression editor.
            formData.InitControlsInfo(true);
            if (!ProjectManager.Instance.IsForExpressionEditorOnly)
            {
                formData.RefreshCollection();
            }
        }

        public void InitOneDisplayFormInfoByIsn(int isn)
        {
            FormData formData = (FormData)DisplayForms.GetByIsn(isn);
            InitOneDisplayFormInfo(formData);
        }

        public void InitOneDisplayFormInfo(FormData formData)
        {
            var propList = formData.PropList;
            formData.InitControlsInfo(true);
            // A display form's collection is refreshed only when its model type passes
            // IsSupportedForHybridStudio and the project is not open only for the expression
            // editor.
            if (propList.ModelType.IsSupportedForHybridStudio() && !ProjectManager.Instance.IsForExpressionEditorOnly)
            {
                formData.RefreshCollection(false, false);
            }
        }

        public List<ITableElement> GetMatchingBreaks(TriggerClass trigger, string name)
        {
            // Matches handler-level record levels whose trigger has the same type and passes
            // IsSimilarEvent, and whose Text equals name exactly, with case counted. name must not
            // be null.
            return brkCollection.Items.Where(x =>
            {
                Break current = x as Break;
                return (current.Level == BrkLevel.Handler &&
                    current.Trigger.TriggerType == trigger.TriggerType &&
                    current.Trigger.IsSimilarEvent(trigger) &&
                    name.Equals(current.Text));
            }).ToList();
        }

        public void ExecuteChecker(CheckerResults.ICheckerResultNode currentResultsNode, 
            List<Navigation.NavigationHintBase> navigationHints)
        {
            CheckerResults.ICheckerResultNode taskResultsNode;
            List<Navigation.NavigationHintBase> newNavigationHints;

            // A subtask gets its own result node titled with its dotted index and name, and that
            // node is attached to currentResultsNode only if some check added a child. A program
            // writes its results straight into currentResultsNode.
            if (!taskHeader.IsProgram)
            {
                CheckerResults.ICheckerResultNode newTaskResultsNode = 
                    new CheckerResults.CheckerTreeNode(Properties.Resources.Task_s + " #" + FullPathIdx + " " + Name);
                taskResultsNode = newTaskResultsNode;
            }
            else
            {
                taskResultsNode = currentResultsNode;
            }

            // The DLL checker is initialized for this task's handle before the checks run and
            // terminated after the last one.
            StudioDllWrapper.Instance.Validation.CheckerInitialize(this.Handle);

            // Each checker gets a fresh copy of navigationHints, so hints one checker adds do not
            // reach the next.
            newNavigationHints = new List<Navigation.NavigationHintBase>(navigationHints);
            this.DataView.ExecuteChecker(taskResultsNode, newNavigationHints);

            newNavigationHints = new List<Navigation.NavigationHintBase>(navigationHints);
            this.Logic.ExecuteChecker(taskResultsNode, newNavigationHints);

            newNavigationHints = new List<Navigation.NavigationHintBase>(navigationHints);
            this.UserEvents.ExecuteChecker(taskResultsNode, newNavigationHints);

            newNavigationHints = new List<Navigation.NavigationHintBase>(navigationHints);
            this.RangeCollection.ExecuteChecker(taskResultsNode, newNavigationHints);

            newNavigationHints = new List<Navigation.NavigationHintBase>(navigationHints);
            this.DisplayForms.ExecuteChecker(taskResultsNode, newNavigationHints);

            newNavigationHints = new List<Navigation.NavigationHintBase>(navigationHints);
            this.IODevices.ExecuteChecker(taskResultsNode, newNavigationHints);

            newNavigationHints = new List<Navigation.NavigationHintBase>(navigationHints);
            this.IOForms.ExecuteChecker(taskResultsNode, newNavigationHints);

            newNavigationHints = new List<Navigation.NavigationHintBase>(navigationHints);
            (new SortElementsManager(this)).ExecuteChecker(taskResultsNode, newNavigationHints);

            newNavigationHints = new List<Navigation.NavigationHintBase>(navigationHints);
            this.Element.ExecuteChecker(taskResultsNode, newNavigationHints);

            newNavigationHints = new List<Navigation.NavigationHintBase>(navigationHints);
            (new ExpressionsManager(this)).ExecuteChecker(taskResultsNode, newNavigationHints);

            StudioDllWrapper.Instance.Validation.CheckerTerminate(this.Handle);

            if (!taskHeader.IsProgram && taskResultsNode.Children.Count > 0)
            {
                currentResultsNode.Children.Add(taskResultsNode);
            }
        }

        public List<FormData> GetAncestorFormsList(FormData form)
        {
            List<FormData> formsList = new List<FormData>();
            var propertyList = form.PropList;
            bool isGUIOrForm = propertyList.ModelType.IsGUI0OrGui0Frameset();
			bool isFormOrFrameSet = propertyList.ModelType.IsRCFormOrFrameSet();
			// Collects display forms of the tasks on the path above this one, skipping the last
			// entry, which is this task. GUI forms are taken when the given form is GUI or a GUI
			// frameset, and rich-client forms when it is a rich-client form or frameset.
			for (int i = 0; i < (this.Path.Count - 1); ++i)
			{
				Task currentTask = this.Path[i].Task;
				foreach (FormData currentForm in currentTask.DisplayForms)
				{
					bool isGUI = currentForm.PropList.ModelType.IsGui0();
					bool isRich = currentForm.PropList.ModelType.IsRichClient();
					if ((isGUIOrForm && isGUI) || (isFormOrFrameSet && isRich))
						formsList.Add(currentForm);
				}
			}
            return formsList;
        }

		/// <summary>
		/// Runs the base re-init, then the data view's and the logic's, skipping either one that
		/// has not been created yet.
		/// </summary>
		public override void ReInitSpecificDataInDll()
		{
			base.ReInitSpecificDataInDll();
            if (dataView != null)
			    dataView.ReInitSpecificDataInDll();
            if (logic != null)
    			logic.ReInitSpecificDataInDll();
		}

        public int GetTaskDepth()
        {
            // Tasks of the main program (program isn 1) report Path.Depth, and tasks of any other
            // program report one more.
            if (IsMainProgram || TaskId.programIsn == MAIN_PROG_ISN)
            {
                return Path.Depth;
            }
            else
            {
                return Path.Depth + 1;
            }
        }
		
		public virtual void EnsureTaskFormsDataAreValids() 
		{
			
		}

        public virtual void RefreshIOForms()
        {
        }

        public enum ExecuteApgType
        {
            None, 
            Task,
            Form
        }

        /// <summary>
        /// Public wrapper that raises OnPropertyChanged for the given name.
        /// </summary>
        public void ExecuteOnPropertyChanged(string propaName)
        {
            OnPropertyChanged(propaName);
        }

        /// <summary>
        /// This and the virtual members that follow are no-ops or return defaults here (false,
        /// None, 0), so a derived task type can override them.
        /// </summary>
        public virtual void ExecuteApg(Task task, object selectedItemToApg)
        {
        }

        public virtual bool CanExecuteSqlCommand(Task task, object currentObject)
        {
            return false;
        }

        public virtual ExecuteApgType GetExecuteApgType(object currentObject)
        {
            return ExecuteApgType.None;
        }

        public virtual void ExecuteSqlCommand()
        {

        }

        public virtual void OpenIntegrationDialogWindow(int handelCollection, int windowId, int isn)
        {

        }

        public virtual void CreateDialog(ZoomType zoomType,object currentObject)

        {

        }

        public virtual int GetIntegtaionDialogWindowIdByZoomType(ZoomType zoomType,object currentObject)
        {
            return 0;
        }

        internal List<FormData>  GetWebClientForms()
        {
            // Returns the display forms flagged IsWebClient, in collection order.
            return this.DisplayForms.Items.Where(c => ((FormData)c).IsWebClient).Select(c => (FormData)c).ToList();
        }

        internal List<Logic.Operation.LogicCallOperation> GetRouteCollection()
       {
            // Returns the logic's call operations whose parent record level is triggered by the
            // internal WebclientRoute event, that are not disabled, and that use the Normal or
            // ReturnFromCall mode, in logic order.
            List<Logic.Operation.LogicCallOperation> logicCallsWithoutRegularIndex = this.Logic.Items.Where(calls => calls is Logic.Operation.LogicCallOperation).Select(calls => (Logic.Operation.LogicCallOperation)calls).ToList();
            List<Logic.Operation.LogicCallOperation> logicCallsWithOnlyWebclientRoute = new List<LogicCallOperation>();
            logicCallsWithOnlyWebclientRoute.AddRange(logicCallsWithoutRegularIndex.Where(operation => operation.GetParentBreak.Trigger != null
                                                                        && operation.GetParentBreak.Trigger.TriggerType == com.torrimex.util.TriggerType.Internal
                                                                        && operation.GetParentBreak.Trigger.InternalEventCode == Events.WebclientRoute
                                                                        && !operation.Flw.Disabled
                                                                        && (operation.CallOperationMode == CallOperationMode.Normal || operation.CallOperationMode == CallOperationMode.ReturnFromCall)));

            return logicCallsWithOnlyWebclientRoute;
        }
    }
}
