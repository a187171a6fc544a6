/*
 * Holds one program or subtask header row: its names, flags, timestamps and task identity, exposed
 * to the grid through ColumnProperties attributes. ConvertFromDllElement fills the backing fields
 * straight from a TSKH record and ConvertToDllElement writes them back. Setters that change data
 * call PropertyChangeDelegate, raise PropertyChanged, or both, in an order that differs between
 * properties. The hash code comes from TaskId, while Equals compares Isn, TaskIsn and
 * ComponentGlobalIsn. The owning folder is found through HeaderIsn.
 */
using System;
using TorriMex.Common.VisualStudio.Tree;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks;
using com.torrimex.util;

namespace TorriMex.Studio.Repositories.Programs
{
    public class TaskHeader : RepositoryItem<TSKH>, ITaskElement, ITreeNodeInfo, IItemName, IPublicNameProperty, IComment, IPickListName
    {
        /// <summary>
        /// Single-bit flags inside Mask; TaskIsSql and TaskIsResidentTask each test one bit, so
        /// several flags can be set at once. For example, Mask 655360 is 524288 + 131072, which
        /// makes both true.
        /// </summary>
        private const int PRGMASK_MVCS_FIRST_CHECKIN = 65536;
        private const int PRGMASK_RESIDENT_TASK = 131072;
        private const int PRGMASK_TASK_GTPED = 262144;
        private const int PRGMASK_TASK_IS_SQL_TASK = 524288;
        private const int PRGMASK_TASK_HAS_SQL_RANGE = 1048576;
        private const int PRGMASK_TASK_IS_SQL_FAKE = 2097152;
        private const int PRGMASK_TASK_IS_APG_EXECUTE = 4194304;
        private const int PRGMASK_TASK_HAS_BEEN_DELETED = 8388608;

        private string name;
        private string publicName;
        private bool isExternal;
        private bool isSelected;
        private string comment;
        private TaskFlow taskType;
        /// <summary>
        /// interactive and userTaskIdName are public fields, so writing them directly skips their
        /// setters and the delegate call.
        /// </summary>
        public bool interactive;
        private TaskId taskId;
        public string userTaskIdName;
        private bool parallelExecution;
        private bool initiateMainProgram;
        private bool copyGlobalParameters;
        private bool singleInstance;

        /// <summary>
        /// Returns true if program, false if subtask
        /// </summary>
        public bool IsProgram { get; set; }

        [ColumnProperties(LayoutWeight = 1, IsVisible = false, HeaderResourceKey = "Name_s", MaxLength = 30)]
        public string PickListName
        {
            // Combines the name with its component through the main component, using this header's
            // ComponentGlobalIsn.
            get { return ProjectManager.Instance.MainComponent.GetNameWithComponent(ComponentGlobalIsn, Name); }
        }

        [ColumnProperties(DisplayIndex = 1, IsVisible = true, MaxLength = 100)]
        [PropertyUsedInHashCode]
        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                // Trailing whitespace is trimmed before comparing: "Orders  " is stored as
                // "Orders", and setting "Orders " when the name is already "Orders" changes
                // nothing. Null stays null.
                string oldName = Name;

                string newName = null;

                if (value != null)
                {
                    newName = value.TrimEnd(Array.Empty<char>());
                }

                if (!string.Equals(oldName, newName))
                {
                    name = newName;
                    // The raw value is passed to the delegate, while the event carries the previous
                    // name as its old value.
                    PropertyChangeDelegate(this, "Name", value);
                    OnPropertyChanged(new PropertyValueEventArgs("Name", value, oldName));
                }
            }
        }

        [ColumnProperties(DisplayIndex = 2, IsVisible = true, MaxLength = 30)]
        [PropertyUsedInHashCode]
        public string PublicName
        {
            get
            {
                return publicName;
            }

            set
            {
                // When the stored public name is null, any assignment raises the event, even null;
                // otherwise only a different value does. The field is assigned in either case.
                if (publicName == null || (!(publicName.Equals(value))))
                {
                    // The new value is checked, so a header left with no public name is forced
                    // to non-external.
                    if (string.IsNullOrEmpty(value)) IsExternal = false;
                    OnPropertyChanged(new PropertyValueEventArgs("PublicName", value, publicName));
                }
                publicName = value;
            }
        }

        [ColumnProperties(DisplayIndex = 3, ControlType = ControlTypes.CheckBox, HeaderResourceKey = "External_s", IsVisible = true)]
        [PropertyUsedInHashCode]
        public bool IsExternal
        {
            get
            {
                return isExternal;
            }

            set
            {
                // The event is raised before the field changes, so a handler that reads IsExternal
                // still sees the old value and must use the event's NewValue, as
                // ProgramsRepository.ScreenPropertyChanged does.
                if (isExternal != value)
                {
                    OnPropertyChanged(new PropertyValueEventArgs("IsExternal", value, isExternal));
                    isExternal = value;
                }
            }
        }

        [ColumnProperties(DisplayIndex = 4, ControlType = ControlTypes.TextBlock, IsVisible = true, MaxLength = 7)]
        public string LastUpdate { get; set; }

        [ColumnProperties(DisplayIndex = 5, ControlType = ControlTypes.TextBlock, IsVisible = true, MaxLength = 7)]
        public string Time { get; set; }

        public override int HeaderIsn { get; set; }

        /// <summary>
        /// Returns true if main program, false if it is not.
        /// </summary>
        public bool IsMainProgram
        {
            // Isn 1 marks the main program; ProgramsRepository uses this to stop it being
            // referenced, deleted or preceded by inserted lines.
            get { return Isn == 1; }
        }

        /// <summary>
        /// Get the new route path on a program
        /// </summary>
        [PropertyUsedInHashCode]
        public string RoutePath { get; set; }

        /// <summary>
        /// Get the parameters of route path on a program
        /// </summary>
        [PropertyUsedInHashCode]
        public string RouteParameters { get; set; }

        [ColumnProperties(DisplayIndex = 6, IsVisible = true, LayoutWeight = 3, MaxLength = 1000)]
        [PropertyUsedInHashCode]
        public override string Comment
        {
            get
            {
                return comment;
            }

            set
            {
                // Comment follows the same raise-then-assign order as IsExternal, so handlers see
                // the old field value.
                if (!string.Equals(comment, value))
                {
                    OnPropertyChanged(new PropertyValueEventArgs("Comment", value, comment));
                    comment = value;
                }
            }
        }

        [ColumnProperties(DisplayIndex = 7, ControlType = ControlTypes.CheckBox, IsVisible = true)]
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }

            set
            {
                // Selection changes raise only PropertyChanged and never call
                // PropertyChangeDelegate.
                if (isSelected != value)
                {
                    isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        /// <summary>
        /// Get Task type.
        /// </summary>
        [PropertyUsedInHashCode]
        public TaskFlow TaskType
        {
            get
            {
                return taskType;
            }

            set
            {
                // TaskType, ParallelExecution, InitiateMainProgram, CopyGlobalParameters and
                // SingleInstance all store the value first, then call the delegate, then raise
                // PropertyChanged.
                if (taskType != value)
                {
                    taskType = value;
                    PropertyChangeDelegate(this, "TaskType", value);
                    OnPropertyChanged("TaskType");
                }
            }
        }

        public int Mask { get; set; }

        [PropertyUsedInHashCode]
        public bool Interactive
        {
            get
            {
                return interactive;
            }

            set
            {
                // Interactive calls the delegate before storing and raises no PropertyChanged, so
                // the delegate still sees the old field value. UserTaskIdName works the same way.
                if (interactive != value)
                {
                    PropertyChangeDelegate(this, "Interactive", value);
                    interactive = value;
                }
            }
        }

        public int TaskIsn { get; set; }

        public TaskId TaskId
        {
            get
            {
                return taskId;
            }

            set
            {
                taskId = value;
            }
        }

        public Task Task
        {
            // Gives null when the task is not loaded in the main component.
            get { return ProjectManager.Instance.MainComponent.GetTaskIfExists(taskId); }
        }

        /// <summary>
        /// Gets / sets a user defined name to the task instance
        /// </summary>
        [PropertyUsedInHashCode]
        public string UserTaskIdName
        {
            get
            {
                return userTaskIdName;
            }

            set
            {
                if (userTaskIdName != value)
                {
                    PropertyChangeDelegate(this, "UserTaskIdName", value);
                    userTaskIdName = value;
                }
            }
        }

        public string SourceFileName
        {
            get
            {
                // The file name is built from the Program object kind and this header's Isn.
                return ProjectManager.Instance.BuildFileName(MagicObjects.Program, Isn);
            }
        }

        [PropertyUsedInHashCode]
        public bool ParallelExecution
        {
            get
            {
                return parallelExecution;
            }

            set
            {
                if (parallelExecution != value)
                {
                    parallelExecution = value;
                    PropertyChangeDelegate(this, "ParallelExecution", value);
                    OnPropertyChanged("ParallelExecution");
                }
            }
        }

        [PropertyUsedInHashCode]
        public bool InitiateMainProgram
        {
            get
            {
                return initiateMainProgram;
            }

            set
            {
                if (initiateMainProgram != value)
                {
                    initiateMainProgram = value;
                    PropertyChangeDelegate(this, "InitiateMainProgram", value);
                    OnPropertyChanged("InitiateMainProgram");
                }
            }
        }

        [PropertyUsedInHashCode]
        public bool CopyGlobalParameters
        {
            get
            {
                return copyGlobalParameters;
            }

            set
            {
                if (copyGlobalParameters != value)
                {
                    copyGlobalParameters = value;
                    PropertyChangeDelegate(this, "CopyGlobalParameters", value);
                    OnPropertyChanged("CopyGlobalParameters");
                }
            }
        }

        [PropertyUsedInHashCode]
        public bool SingleInstance
        {
            get
            {
                return singleInstance;
            }

            set
            {
                if (singleInstance != value)
                {
                    singleInstance = value;
                    PropertyChangeDelegate(this, "SingleInstance", value);
                    OnPropertyChanged("SingleInstance");
                }
            }
        }

        [PropertyUsedInHashCode]
        public bool ResidentTask
        {
            get
            {
                // Reads the resident bit of Mask. The setter leaves Mask unchanged and only passes
                // the requested value to PropertyChangeDelegate when it differs from that bit.
                return TaskIsResidentTask;
            }

            set
            {
                if (TaskIsResidentTask != value)
                {
                    PropertyChangeDelegate(this, "ResidentTask", value);
                }
            }
        }

        /// <summary>
        /// The value lives inside TaskId, so taskId must be assigned before this property is read
        /// or written; ConvertFromDllElement assigns it.
        /// </summary>
        public override int ComponentGlobalIsn
        {
            get
            {
                return TaskId.ComponentGlobalIsn;
            }

            set
            {
                TaskId.ComponentGlobalIsn = value;
            }
        }

        protected override void ConvertFromDllElement(TSKH Program)
        {
            // Writes backing fields rather than properties, so no events or delegate calls fire
            // during a load.
            IsProgram = Program.IsProgram;

            Isn = Program.Isn;
            TaskIsn = Program.taskIsn;
            name = Program.Name;
            publicName = Program.PublicName;
            isExternal = Program.IsExternal;
            HeaderIsn = Program.IsnFolder;
            LastUpdate = Program.LastUpdate;
            Time = Program.Time;
            // The comment arrives as a char array and is turned into a string through
            // StringUtils.GetUnicodeString.
            comment = StringUtils.GetUnicodeString(new string(Program.Comment));
            taskType = (TaskFlow)Program.taskType;
            Mask = Program.Mask;
            // TaskId keeps a reference to this header together with the record's component global
            // Isn.
            taskId = new TaskId(this, Program.ComponentGlobalIsn);
            interactive = Program.Interactive;
            userTaskIdName = Program.UserTaskIdName;
            RoutePath = Program.RoutePath;
            RouteParameters = Program.RouteParameters;
            parallelExecution = Program.ParallelExecution;
            initiateMainProgram = Program.InitiateMainProgram;
            copyGlobalParameters = Program.CopyGlobalParameters;
            singleInstance = Program.SingleInstance;
        }

        protected override void ConvertToDllElement(TSKH Program)
        {
            Program.IsProgram = IsProgram;

            Program.Isn = Isn;
            Program.taskIsn = TaskIsn;
            Program.Name = name;
            Program.PublicName = publicName;
            Program.IsExternal = IsExternal;
            Program.IsnFolder = HeaderIsn;
            Program.LastUpdate = LastUpdate;
            Program.Time = Time;
            // Copies the comment characters into the record's existing char array from index 0;
            // positions beyond the comment's length keep what the array already held.
            Comment.CopyTo(0, Program.Comment, 0, Comment.Length);
            // TaskFlow is stored as a char in the record and cast back in ConvertFromDllElement.
            Program.taskType = (char)TaskType;
            Program.Mask = Mask;
            Program.Interactive = Interactive;
            Program.UserTaskIdName = UserTaskIdName;
            Program.RoutePath = RoutePath;
            Program.RouteParameters = RouteParameters;
            Program.ParallelExecution = ParallelExecution;
            Program.InitiateMainProgram = InitiateMainProgram;
            Program.CopyGlobalParameters = CopyGlobalParameters;
            Program.SingleInstance = SingleInstance;
        }

        public IntPtr MarshalTaskId()
        {
            // Builds an unmanaged copy of the task identity from TaskId's three parts and
            // IsProgram, and returns the pointer from MarshalStructure.
            STUDIO_TASK_ID studioTaskId = new STUDIO_TASK_ID();
            studioTaskId.globalComponentIsn = TaskId.ComponentGlobalIsn;
            studioTaskId.programIsn = TaskId.programIsn;
            studioTaskId.subtaskIsn = TaskId.subtaskIsn;
            studioTaskId.isProgram = IsProgram;
            return MarshalObject.MarshalStructure(studioTaskId);
        }

        internal bool TaskIsSql
        {
            get
            {
                return (Mask & PRGMASK_TASK_IS_SQL_TASK) != 0;
            }
        }

        internal bool TaskIsResidentTask
        {
            get
            {
                return (Mask & PRGMASK_RESIDENT_TASK) != 0;
            }
        }

        public override string ToString()
        {
            // Gives the quoted name followed by the TaskId text, for example "Orders" in quotes
            // and then the id.
            return String.Format("{0} {1}", "\"" + Name + "\"", TaskId);
        }

        public override int GetHashCode()
        {
            return TaskId.GetHashCode();
        }

        public void RefreshProgramRepositoryItemOnGui()
        {
            // Raises a whole-item change so the row is refreshed; subtasks and the main program
            // are skipped.
            if (IsProgram && (!this.IsMainProgram))
            {
                OnPropertyChanged(new PropertyValueEventArgs(this, true));
            }
        }

        public override bool Equals(object o)
        {
            // Requires the same runtime type, so a derived instance never equals a plain
            // TaskHeader.
            if (o == null || GetType() != o.GetType())
            {
                return false;
            }

            TaskHeader tsk = (TaskHeader)o;
            return Isn == tsk.Isn && TaskIsn == tsk.TaskIsn && ComponentGlobalIsn == tsk.ComponentGlobalIsn;
        }

        public int AttachElementHashCode
        {
            // Uses the loaded task's handle, so Task must be non-null.
            get { return Task.Handle; }
        }

        public override ValidationRulesSet CreateValidationRulesSet()
        {
            return new TaskHeaderValidationRulesSet(this);
        }

        public Folder GetFolder()
        {
            Folder folder = null;
            // HeaderIsn 0 means the header is in no folder, and null is returned; otherwise the
            // folder is looked up by Isn in the main component's ProgramsRepository.
            if (HeaderIsn != 0)
            {
                folder = (Folder)ProjectManager.Instance.MainComponent.ProgramsRepository.FolderCollection.ByIsn(HeaderIsn);
            }

            return folder;
        }

        public string GetModuleNameForLoadOnDemand()
        {
            // Returns an empty string unless the folder is a web module loaded on demand.
            // GetModuleNameForWebModule drops the load-on-demand condition.
            string moduleName = "";
            Folder folder = GetFolder();
            if (folder != null && folder.IsWebModule && folder.LoadOnDemand)
            {
                moduleName = folder.CalcWebModuleName();
            }
            return moduleName;
        }

        public string GetModuleNameForWebModule()
        {
            string moduleName = "";
            Folder folder = GetFolder();
            if (folder != null && folder.IsWebModule)
            {
                moduleName = folder.CalcWebModuleName();
            }
            return moduleName;
        }
    }
}
