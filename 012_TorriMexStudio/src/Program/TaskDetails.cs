/*
 * Exposes a task header as an editable table data element. Loading and saving the native TSKH
 * record are both delegated to a TaskHeader created in the constructor. The property factory,
 * property lists, title and Task all reach the task through that header's Task. A fixed set of
 * property types decides which task properties this element offers in its partial collection.
 * Validation rules and the properties view model are built around this instance on each call.
 * Members that read TaskHeader need dllTaskHeader.Task to be set, so they throw a null reference
 * error while it is unset.
 */
using System.Collections.Generic;
using com.torrimex.util;
using log4net;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;
using TorriMex.Studio.Program.TaskProperties;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks;

namespace TorriMex.Studio.Program
{
    public class TaskDetails : TableDataElementBase<StudioDllWrapper.TSKH>, ITaskElement
    {
        /// <summary>
        /// Holds the header that performs the native conversions. It is created once in the
        /// constructor and never replaced, so it is not null after construction.
        /// </summary>
        private TaskHeader dllTaskHeader { get; set; }
        /// <summary>
        /// Returns the header owned by the task that dllTaskHeader points to, not dllTaskHeader
        /// itself. The two are the same object only when the task's header is that instance.
        /// </summary>
        public TaskHeader TaskHeader
        {
            get { return dllTaskHeader.Task.TaskHeader; }
        }
        /// <summary>
        /// Returns the one static logger shared by all instances; because the property is virtual,
        /// a subclass can return another logger.
        /// </summary>
        public virtual ILog Log { get { return log; } }

        /// <summary>
        /// Each instance gets its own set of these property types, and
        /// VirtualPropertiesPartialCollection hands it out unchanged. Adding or removing an entry
        /// here changes which task properties the element exposes there.
        /// </summary>
        private readonly HashSet<PropType> props = new HashSet<PropType>
        {
            PropType.TaskName,
            PropType.TaskPropertiesTaskId,
            PropType.TaskPropertiesInteractive,
            PropType.TaskPropertiesSourceFileName,
            PropType.TaskPropertiesTaskType,
            PropType.TaskPropertiesIconFileName,
            PropType.TaskPropertiesConfirmCancel,
            PropType.TaskPropertiesConfirmUpdate,
            PropType.TaskPropertiesAllowEvents,
            PropType.TaskPropertiesEndTaskCond,
            PropType.TaskPropertiesEvaluateCondition,
            PropType.TaskPropertiesInitialMode,
            PropType.TaskPropertiesInitialModeExpression,
            PropType.TaskPropertiesReturnValue,
            PropType.TaskPropertiesSelectionTable,
            PropType.TaskPropertiesTabbingCycle,
            PropType.TaskPropertiesCycleOnRecord,
            PropType.TaskPropertiesForceRecordSuffix,
            PropType.TaskPropertiesForceRecordDelete,
            PropType.TaskPropertiesRefreshTaskWindow,
            PropType.TaskPropertiesAllowEmptyDataview,
            PropType.TaskPropertiesTransactionMode,
            PropType.TaskPropertiesTransactionBegin,
            PropType.TaskPropertiesTransactionGroupVariable,
            PropType.TaskPropertiesCacheStrategy,
            PropType.TaskPropertiesLockingStrategy,
            PropType.TaskPropertiesErrorBehaviorStrategy,
            PropType.TaskPropertiesParallelExecution,
            PropType.TaskPropertiesInitMainProgram,
            PropType.TaskPropertiesCopyGlobalParameters,
            PropType.TaskPropertiesSingleInstance,
            PropType.TaskPropertiesOpenTaskWindow,
            PropType.TaskPropertiesCloseTaskWindow,
            PropType.TaskPropertiesMainDisplay,
            PropType.TaskPropertiesAllowChangingOptions,
            PropType.TaskPropertiesAllowModifyMode,
            PropType.TaskPropertiesAllowCreateMode,
            PropType.TaskPropertiesAllowDeleteMode,
            PropType.TaskPropertiesAllowQueryMode,
            PropType.TaskPropertiesAllowLocateInQuery,
            PropType.TaskPropertiesAllowLocate,
            PropType.TaskPropertiesAllowRange,
            PropType.TaskPropertiesAllowIndex,
            PropType.TaskPropertiesAllowSort,
            PropType.TaskPropertiesAllowPrintData,
            PropType.TaskPropertiesSorting,
            PropType.TaskPropertiesLocate,
            PropType.TaskPropertiesLocateOrder,
            PropType.TaskPropertiesRange,
            PropType.TaskPropertiesRangeOrder,
            PropType.TaskPropertiesPosition,
            PropType.TaskPropertiesPositionUsage,
            PropType.TaskPropertiesSqlRange,
            PropType.TaskPropertiesDbSqlRange,
            PropType.TaskPropertiesSqlStatementOutput,
            PropType.TaskPropertiesHeaders,
            PropType.TaskPropertiesKeepCreatedContext,
            PropType.TaskPropertiesChunkSize,
            PropType.TaskPropertiesExitUrl,
            PropType.TaskPropertiesRcmdiClosetask,
            PropType.TaskPropertiesResidentTask,
            PropType.TaskPropertiesRecordEventInterval,
            PropType.TaskPropertiesRecordPerPage,
            PropType.TaskPropertiesPreloadView,
            PropType.TaskPropertiesIndexOptimization,
        };

        /// <summary>
        /// Passes null as the second argument, so the header gets no extra context for the load;
        /// ConvertToDllElement below does the same for the save.
        /// </summary>
        protected override void ConvertFromDllElement(StudioDllWrapper.TSKH task)
        {
            dllTaskHeader.ConvertFromDllElement(task, null);
        }

        protected override void ConvertToDllElement(StudioDllWrapper.TSKH task)
        {
            dllTaskHeader.ConvertToDllElement(task, null);
        }

        public TaskDetails()
        {
            dllTaskHeader = new TaskHeader();
        }

        public override int Isn { get; set; }

        public override int HeaderIsn { get; set; }

        public override ModelType PropertyListModel
        {
            get { return ModelType.TaskProperties; }
        }

        public override PropertyWithBindingFactory PropertyFactory
        {
            // Built on first read from the TaskHeader and Task as they are at that moment, then
            // cached in propertyFactory. Later reads reuse it even if the task's header has since
            // been replaced.
            get { return propertyFactory ?? (propertyFactory = new TaskPropertiesFactory(TaskHeader, TaskHeader.Task)); }
        }

        protected override HashSet<PropType> VirtualPropertiesPartialCollection
        {
            get { return props; }
        }

        public override PropertiesViewModel CreatePropertiesViewModel()
        {
            return new TaskPropertiesViewModel(this);
        }

        /// <summary>
        /// Creates a new list on each call; the overload below also passes a model type.
        /// </summary>
        public override MagicPropList PropListFactory()
        {
            return new TaskElementPropList(TaskHeader.Task);
        }

        public override MagicPropList PropListFactory(ModelType ModelType)
        {
            return new TaskElementPropList(TaskHeader.Task, ModelType);
        }

        public override string PropertyListTitle
        {
            get { return TaskHeader.Task.DisplayName; }
        }

        public Task Task
        {
            get { return TaskHeader.Task; }
        }

        /// <summary>
        /// The logger is named after the declaring type, which reflection finds when the type is
        /// initialised.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public override ValidationRulesSet CreateValidationRulesSet()
        {
            // Makes a new rule set on each call, bound to this element.
            return new TaskValidationRulesSet(this);
        }
    }
}
