/*
 * Property-grid strategies for a task's execution settings, limit tab and allow tab decide whether
 * each property is read-only or visible. Some also set a storage type, an editor or a display
 * converter. Most derive from TaskPropertiesStrategyBase and reach the task header and task
 * through it. The icon file name and headers strategies derive from file and variable strategies
 * instead, so they cast the container to TaskDetails and keep their own fields. Rules test the
 * task kind and the references in TskrData; each check ignores the default passed in.
 */
using System.ComponentModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using System;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
    public class TaskPropertiesIndexOptimizationStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
    {
        #region Constructors

        public TaskPropertiesIndexOptimizationStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
            : base(viewModel, propertyListContainer)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Index optimization is locked only in the main program.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            return taskHeader.IsMainProgram;
        }
        #endregion
    }

    public class TaskPropertiesPreloadViewStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
    {
        #region Constructors

        public TaskPropertiesPreloadViewStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
            : base(viewModel, propertyListContainer)
        {
        }

        #endregion

        #region Methods
        /// <summary>
        /// The main program is checked first. Any other task is read-only when its cache strategy
        /// is POSITION or NONE, when it is a browser or batch task, or when it is a non-interactive
        /// rich client task. Example: an interactive rich client task with another cache strategy
        /// stays editable.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            var isReadOnly = false;
            if (taskHeader.IsMainProgram)
                isReadOnly = true;
            else if (Task.TskrData.CacheStrategy == com.torrimex.util.CacheStrategy.POSITION || Task.TskrData.CacheStrategy == com.torrimex.util.CacheStrategy.NONE ||
                     Task.IsTaskBrowser || Task.IsTaskBatch || (Task.IsTaskRichClient && !taskHeader.Interactive))
                isReadOnly = true;

            return isReadOnly;
        }

        #endregion
    }

    /// <summary>
    /// Records per page apply only to batch tasks outside the main program, and display through the
    /// Int64 converter.
    /// </summary>
    public class TaskPropertiesRecordPerPageStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly, IPropertyDisplay
    {
        #region Constructors

        public TaskPropertiesRecordPerPageStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
            : base(viewModel, propertyListContainer)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Read-only for the main program or any non-batch task, so only non-main batch tasks can
        /// edit it.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            var isReadOnly = false;

            if (Task.IsMainProgram || !Task.IsTaskBatch)
                isReadOnly = true;

            return isReadOnly;
        }

        /// <summary>
        /// A new converter instance is returned on each call.
        /// </summary>
        public TypeConverter GetConverter()
        {
            return new DisplayConverters.Int64Converter();
        }

        #endregion
    }

    public class TaskPropertiesResidentTaskStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
    {
        #region Constructors

        public TaskPropertiesResidentTaskStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
            : base(viewModel, propertyListContainer)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Resident task is fixed for the main program and for rich client and browser tasks.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            return Task.IsMainProgram || Task.IsTaskRichClient || Task.IsTaskBrowser;
        }
    }
    #endregion

    /// <summary>
    /// Record event interval: it reports no data and uses the same batch-only editability as
    /// records per page.
    /// </summary>
    public class TaskPropertiesRecordEventIntervalStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly, IPropertyHasData
    {
        #region Constructors

        public TaskPropertiesRecordEventIntervalStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
            : base(viewModel, propertyListContainer)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Always reports no data, for every task.
        /// </summary>
        public bool PropertyHasData()
        {
            return false;
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            var isReadOnly = false;

            if (Task.IsMainProgram || !Task.IsTaskBatch)
                isReadOnly = true;

            return isReadOnly;
        }

        #endregion
    }
    public class TaskPropertiesRcmdiClosetaskStrategy : TaskPropertiesStrategyBase, IPropertyVisible
    {
        #region Constructors

        public TaskPropertiesRcmdiClosetaskStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
            : base(viewModel, propertyListContainer)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// All three must hold: rich client is allowed by the project manager's LM_AllowRichClient
        /// flag, the header belongs to the main program, and it is a program header. Otherwise the
        /// property is hidden.
        /// </summary>
        public bool IsVisible(bool defaultVisibility)
        {
            return Project.ProjectManager.LM_AllowRichClient && taskHeader.IsMainProgram && taskHeader.IsProgram;
        }
        #endregion
    }
    #region Exec Settings Rich Client
    /// <summary>
    /// Icon file chosen through a file dialog. It derives from FileStrategy, so it sets up its own
    /// list, header and view model instead of inheriting them.
    /// </summary>
    public class TaskPropertiesIconFileNameStrategy : FileStrategy, IPropertyReadOnly
    {
        #region Fields


        protected MagicPropListBase list;
        protected Repositories.Programs.TaskHeader taskHeader;
        protected TaskPropertiesViewModel viewModel;

        #endregion

        #region Constructors

        public TaskPropertiesIconFileNameStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
            : base(propertyListContainer, PropType.TaskPropertiesIconFileName)
        {
            list = propertyListContainer.PropList;
            // The container must be a TaskDetails; its TaskHeader feeds the Task property below.
            taskHeader = ((TaskDetails)propertyListContainer).TaskHeader;
            this.viewModel = viewModel;
            // extraData, inherited from FileStrategy, carries the dialog settings: the rich client
            // file filter and the FileOpen_s resource text.
            extraData = new Program.Forms.FileDialogData(Utils.FileDialogFilter.ForRichClient(), Properties.Resources.FileOpen_s, true, true);
        }
        #endregion

        /// <summary>
        /// Read through the stored header on each access, so it follows the header's current task.
        /// </summary>
        public Program.Task Task
        {
            get
            {
                return taskHeader.Task;
            }
        }
        /// <summary>
        /// Only browser tasks lock the icon.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            if (Task.IsTaskBrowser)
            {
                return true;
            }

            return false;
        }

    }
    #endregion
    #region Exec Settings Browser
    public class TaskPropertiesExitUrlStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
    {
        #region Constructors

        public TaskPropertiesExitUrlStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
            : base(viewModel, propertyListContainer)
        {
        }

        #endregion

        #region Methods

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Exit URL is read-only for every task.
            return true;
        }
        #endregion
    }

    /// <summary>
    /// Chunk size uses 'N' storage, reports no data, and is editable only for browser or rich
    /// client tasks outside the main program.
    /// </summary>
    public class TaskPropertiesChunkSizeStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly, IPropertyHasData, IPropertyStorageType
    {
        #region Constructors

        public TaskPropertiesChunkSizeStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
            : base(viewModel, propertyListContainer)
        {
        }

        #endregion

        #region Methods

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Read-only for the main program, or for a task that is neither a browser nor a rich
            // client task.
            if (Task.IsMainProgram || (!Task.IsTaskBrowser && !Task.IsTaskRichClient))
            {
                return true;
            }

            return false;
        }

        public bool PropertyHasData()
        {
            return false;
        }

        public char GetStorageType(char defaultStorageType)
        {
            // Fixed 'N'; the default is ignored.
            return 'N';
        }
        #endregion
    }

    public class TaskPropertiesKeepCreatedContextStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly, IPropertyStorageType
    {
        #region Constructors

        public TaskPropertiesKeepCreatedContextStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
            : base(viewModel, propertyListContainer)
        {
        }

        #endregion

        #region Methods

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Read-only for the main program, for a header that is not a program, and for browser
            // or rich client tasks. The main program check reads the stored header, while the
            // program check goes through Task.TaskHeader.
            if (taskHeader.IsMainProgram || !Task.TaskHeader.IsProgram || Task.IsTaskBrowser || Task.IsTaskRichClient)
            {
                return true;
            }

            return false;
        }

        public char GetStorageType(char defaultStorageType)
        {
            // Fixed 'B' storage type, whatever the default.
            return 'B';
        }
        #endregion
    }

    #endregion

    #region Exec Settings Batch

    /// <summary>
    /// Batch headers variable. Like the icon strategy, it keeps its own list, header and view model
    /// because its base is MgVarStrategy.
    /// </summary>
    public class TaskPropertiesHeaderstStrategy : MgVarStrategy, IPropertyReadOnly
    {
        #region Fields


        protected MagicPropListBase list;
        protected Repositories.Programs.TaskHeader taskHeader;
        protected TaskPropertiesViewModel viewModel;

        #endregion

        #region Constructors

        public TaskPropertiesHeaderstStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
            : base(propertyListContainer, PropType.TaskPropertiesHeaders)
        {
            list = propertyListContainer.PropList;
            // The container must be a TaskDetails for this cast.
            taskHeader = ((TaskDetails)propertyListContainer).TaskHeader;
            this.viewModel = viewModel;
        }
        #endregion

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Editable only for batch tasks that are not the main program.
            if (Task.IsMainProgram || !Task.IsTaskBatch)
            {
                return true;
            }

            return false;
        }
    }

    #endregion
    #region Limit tab
    public class TaskPropertiesDbSqlRangeStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly

    {
        #region Constructors

        public TaskPropertiesDbSqlRangeStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
            : base(viewModel, propertyListContainer)
        {
        }

        #endregion

        #region Methods

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Editable only when the task reports IsTaskEnableSqlWhere.
            return !Task.IsTaskEnableSqlWhere();
        }
        #endregion
    }

    public class TaskPropertiesSqlStatementOutputStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly

    {
        #region Constructors

        public TaskPropertiesSqlStatementOutputStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
            : base(viewModel, propertyListContainer)
        {
        }

        #endregion

        #region Methods

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // SQL statement output is read-only for every task.
            return true;
        }
        #endregion
    }
    public class TaskPropertiesPositionUsageStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
    {
        #region Constructors

        public TaskPropertiesPositionUsageStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
            : base(viewModel, propertyListContainer)
        {
        }

        #endregion

        #region Methods

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Read-only in the main program, or when the Position reference in TskrData has key 0.
            return (taskHeader.Task.IsMainProgram || Task.TskrData.Position.ReferencedElementKey == 0);
        }

        #endregion
    }

    public class TaskPropertiesRangeOrderStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
    {
        #region Constructors

        public TaskPropertiesRangeOrderStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
            : base(viewModel, propertyListContainer)
        {
        }

        #endregion

        #region Methods

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Read-only when the Range reference key is 0, for browser tasks, or in the main
            // program.
            return (Task.TskrData.Range.ReferencedElementKey == 0 || Task.IsTaskBrowser || taskHeader.Task.IsMainProgram);
        }

        #endregion
    }
    public class TaskPropertiesLocateOrderStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
    {
        #region Constructors

        public TaskPropertiesLocateOrderStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
            : base(viewModel, propertyListContainer)
        {
        }

        #endregion

        #region Methods

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Read-only when the Locate reference key is 0, or in the main program.
            return (Task.TskrData.Locate.ReferencedElementKey == 0 || taskHeader.Task.IsMainProgram);
        }

        #endregion
    }
    /// <summary>
    /// Shares the SQL where rule of the DB SQL range strategy and reports no data.
    /// </summary>
    public class TaskPropertiesSqlRangeStrategy : TaskPropertiesStrategyBase, IPropertyHasData, IPropertyReadOnly

    {
        #region Constructors

        public TaskPropertiesSqlRangeStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
            : base(viewModel, propertyListContainer)
        {
        }

        #endregion

        #region Methods

        public bool PropertyHasData()
        {
            return false;
        }
        public bool IsReadOnly(bool defaultReadOnly)
        {
            return !Task.IsTaskEnableSqlWhere();
        }
        #endregion
    }
    public class TaskPropertiesPositionStrategy : TaskPropertiesStrategyBase, IPropertyHasData, IPropertyReadOnly, IPropertyStorageType
    {
        #region Constructors

        public TaskPropertiesPositionStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
            : base(viewModel, propertyListContainer)
        {
        }

        #endregion

        #region Methods

        public bool PropertyHasData()
        {
            return false;
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Position depends on the main data source key: read-only in the main program or when
            // MainDb's key is empty.
            return (taskHeader.Task.IsMainProgram || Task.TskrData.MainDb.IsKeyEmpty);
        }

        public char GetStorageType(char defaultStorageType)
        {
            // Fixed '*' storage type, whatever the default.
            return '*';
        }
        #endregion
    }
    public class TaskPropertiesRangeStrategy : TaskPropertiesStrategyBase, IPropertyHasData, IPropertyReadOnly

    {
        #region Constructors

        public TaskPropertiesRangeStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
            : base(viewModel, propertyListContainer)
        {
        }

        #endregion

        #region Methods

        public bool PropertyHasData()
        {
            return false;
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Range is read-only for browser tasks or in the main program.
            return (Task.IsTaskBrowser || taskHeader.Task.IsMainProgram);
        }

        #endregion
    }
    public class TaskPropertiesSortingStrategy : TaskPropertiesStrategyBase, IPropertyUIEditor, IPropertyVisible
    {
        /// <summary>
        /// Kept because each GetEditor call builds the sort editor from the container.
        /// </summary>
        private IPropertyListContainer propertyListContainer;
        #region Constructors

        public TaskPropertiesSortingStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
            : base(viewModel, propertyListContainer)
        {
            this.propertyListContainer = propertyListContainer;
        }

        #endregion

        #region Methods

        public System.Drawing.Design.UITypeEditor GetEditor()
        {
            return new UIEditors.SortUIEditor(propertyListContainer, PropType.TaskPropertiesSorting);
        }

        public bool IsVisible(bool defaultVisibility)
        {
            // Hidden only in the main program.
            return taskHeader.Task.IsMainProgram ? false : true;
        }
        #endregion
    }
    #endregion Limit tab
    #region Allow Tab
    public class TaskPropertiesLocateStrategy : TaskPropertiesStrategyBase, IPropertyHasData, IPropertyReadOnly
    {
        #region Constructors

        public TaskPropertiesLocateStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
            : base(viewModel, propertyListContainer)
        {
        }

        #endregion

        #region Methods

        public bool PropertyHasData()
        {
            return false;
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Locate is locked only in the main program.
            return (taskHeader.Task.IsMainProgram);
        }

        #endregion
    }
    public class TaskPropertiesAllowPrintDataStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
    {
        #region Constructors

        public TaskPropertiesAllowPrintDataStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
            : base(viewModel, propertyListContainer)
        {
        }

        #endregion

        #region Methods

        public bool IsReadOnly(bool defaultReadOnly)
        {
            var isReadOnly = false;

            // Checked in order. The main program, browser tasks and batch tasks are read-only.
            // Otherwise a task that is not an SQL select but has a non-empty MainDb key is
            // read-only. Example: a non-select online task with an empty main key stays editable.
            if (taskHeader.IsMainProgram || taskHeader.Task.IsTaskBrowser || taskHeader.Task.IsTaskBatch)
                isReadOnly = true;
            else if (!taskHeader.Task.TaskIsSqlSelect && !taskHeader.Task.TskrData.MainDb.IsKeyEmpty)
                isReadOnly = true;

            return isReadOnly;
        }

        #endregion
    }
    public class TaskPropertiesAllowSortStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
    {
        #region Constructors

        public TaskPropertiesAllowSortStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
            : base(viewModel, propertyListContainer)
        {
        }

        #endregion

        #region Methods

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Allow sort is locked for the main program or browser tasks.
            return (taskHeader.IsMainProgram || taskHeader.Task.IsTaskBrowser);
        }

        #endregion
    }
    public class TaskPropertiesAllowIndexStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
    {
        #region Constructors

        public TaskPropertiesAllowIndexStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
            : base(viewModel, propertyListContainer)
        {
        }

        #endregion

        #region Methods

        public bool IsReadOnly(bool defaultReadOnly)
        {
            var isReadOnly = false;

            // An SQL select task is read-only before any other test. Otherwise the main program,
            // browser tasks and rich client tasks are read-only.
            if (taskHeader.Task.TaskIsSqlSelect)
                isReadOnly = true;
            else if (taskHeader.IsMainProgram || taskHeader.Task.IsTaskBrowser || taskHeader.Task.IsTaskRichClient)
                isReadOnly = true;

            return isReadOnly;
        }

        #endregion
    }
    public class TaskPropertiesAllowRangeStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
    {
        #region Constructors

        public TaskPropertiesAllowRangeStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
            : base(viewModel, propertyListContainer)
        {
        }

        #endregion

        #region Methods

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Same rule as allow sort: main program or browser task.
            return (taskHeader.IsMainProgram || taskHeader.Task.IsTaskBrowser);
        }

        #endregion
    }

    public class TaskPropertiesAllowLocateStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
    {
        #region Constructors

        public TaskPropertiesAllowLocateStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
            : base(viewModel, propertyListContainer)
        {
        }

        #endregion

        #region Methods

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Allow locate follows the same main program or browser rule.
            return (taskHeader.IsMainProgram || taskHeader.Task.IsTaskBrowser);
        }

        #endregion
    }
    public class TaskPropertiesAllowLocateInQueryStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
    {
        #region Constructors

        public TaskPropertiesAllowLocateInQueryStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
            : base(viewModel, propertyListContainer)
        {
        }

        #endregion

        #region Methods

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Locate in query is locked for the main program or browser tasks.
            return (taskHeader.IsMainProgram || taskHeader.Task.IsTaskBrowser);
        }
        #endregion
    }

    #endregion
}
