/*
 * Builds the property-grid view model for a task by pairing each task property key with the
 * strategy object that governs how that property behaves. The constructor hands the task details
 * to the base view model, keeps the task's header in a public field, and then fills the inherited
 * strategies table, keyed by PropType. Every strategy is created with this view model and the
 * inherited container, so it can read back the view model, including the header field, when asked
 * about its property. No per-property decision is made here; those live inside the strategy
 * classes.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories.Programs;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
    /// <summary>
    /// View model for one task's properties; the inherited strategies table holds, per PropType
    /// key, the object that answers for that property.
    /// </summary>
    public class TaskPropertiesViewModel : PropertiesViewModel
    {
        /// <summary>
        /// Header of the task whose properties are shown, taken from the TaskDetails passed in; it
        /// is public, so strategies holding this view model can read it.
        /// </summary>
        public TaskHeader taskHeader;
              
        /// <summary>
        /// The base constructor runs first with the same TaskDetails, so anything it does to the
        /// inherited strategies table and container is done before this body writes to them.
        /// </summary>
        public TaskPropertiesViewModel(TaskDetails taskDetails)
            : base(taskDetails)
        {
            // The header is stored before any strategy is created, so a strategy constructor that
            // reads it through this view model finds it set rather than null.
            taskHeader = taskDetails.TaskHeader;            
             taskHeader = taskDetails.TaskHeader;

            // Each key below is written once in this constructor, so no later line replaces an
            // earlier entry. Each key gets its own new strategy instance bound to this view model.
            // Adding a task property means adding one more line of this form with its own PropType
            // key.
            strategies[PropType.TaskPropertiesTaskType] = new TaskPropertiesTaskTypeStrategy(this, container);
            strategies[PropType.TaskPropertiesInteractive] = new TaskPropertiesInteractiveStrategy(this, container);
            strategies[PropType.TaskPropertiesSourceFileName] = new TaskPropertiesSourceFileNameStrategy(this, container);
            strategies[PropType.TaskName] = new TaskPropertiesNameStrategy(this, container);
            strategies[PropType.TaskPropertiesIconFileName] = new TaskPropertiesIconFileNameStrategy(this, container);
            strategies[PropType.TaskPropertiesConfirmUpdate] = new TaskPropertiesConfirmUpdateStrategy(this, container);
            strategies[PropType.TaskPropertiesConfirmCancel] = new TaskPropertiesConfirmCancelStrategy(this, container);
            // The AllowEvents key is served by the class named
            // TaskPropertiesConfirmAllowEventsStrategy, so a search by the key name alone will not
            // find its strategy.
            strategies[PropType.TaskPropertiesAllowEvents] = new TaskPropertiesConfirmAllowEventsStrategy(this, container);
            strategies[PropType.TaskPropertiesReturnValue] = new TaskPropertiesReturnValueStrategy(this, container);
            strategies[PropType.TaskPropertiesInitialMode] = new TaskPropertiesInitialModeStrategy(this, container);
            strategies[PropType.TaskPropertiesInitialModeExpression] = new TaskPropertiesInitialModeExpressionStrategy(this, container);
            strategies[PropType.TaskPropertiesSelectionTable] = new TaskPropertiesSelectionTableStrategy(this, container);
            
            // Keys for condition evaluation, record cycling, transactions, caching, locking, error
            // behavior, execution, window handling and the Allow switches for modes, locate,
            // range, index, sort and printing, each with the strategy class of the matching name.
            strategies[PropType.TaskPropertiesEvaluateCondition] = new TaskPropertiesEvaluateConditionStrategy(this, container);
            strategies[PropType.TaskPropertiesTabbingCycle] = new TaskPropertiesTabbingCycleStrategy(this, container);
            strategies[PropType.TaskPropertiesCycleOnRecord] = new TaskPropertiesCycleOnRecordStrategy(this, container);
            strategies[PropType.TaskPropertiesForceRecordSuffix] = new TaskPropertiesForceRecordSuffixStrategy(this, container);
            strategies[PropType.TaskPropertiesForceRecordDelete] = new TaskPropertiesForceRecordDeleteStrategy(this, container);
            strategies[PropType.TaskPropertiesRefreshTaskWindow] = new TaskPropertiesRefreshTaskWindowStrategy(this, container);
            strategies[PropType.TaskPropertiesAllowEmptyDataview] = new TaskPropertiesAllowEmptyDataviewStrategy(this, container);
            strategies[PropType.TaskPropertiesTransactionMode] = new TaskPropertiesTransactionModeStrategy(this, container);
            strategies[PropType.TaskPropertiesTransactionBegin] = new TaskPropertiesTransactionBeginStrategy(this, container);
            strategies[PropType.TaskPropertiesTransactionGroupVariable] = new TaskPropertiesTransactionGroupVariableStrategy(this, container);
            strategies[PropType.TaskPropertiesCacheStrategy] = new TaskPropertiesCacheStrategyStrategy(this, container);
            strategies[PropType.TaskPropertiesLockingStrategy] = new TaskPropertiesLockingStrategyStrategy(this, container);
            // This key itself ends in Strategy, so its class name ends in StrategyStrategy; the
            // cache and locking keys just above follow the same pattern.
            strategies[PropType.TaskPropertiesErrorBehaviorStrategy] = new TaskPropertiesErrorBehaviorStrategyStrategy(this, container);
            strategies[PropType.TaskPropertiesParallelExecution] = new TaskPropertiesParallelExecutionStrategy(this, container);
            strategies[PropType.TaskPropertiesInitMainProgram] = new TaskPropertiesInitMainProgramStrategy(this, container);
            strategies[PropType.TaskPropertiesCopyGlobalParameters] = new TaskPropertiesCopyGlobalParametersStrategy(this, container);
            strategies[PropType.TaskPropertiesSingleInstance] = new TaskPropertiesSingleInstanceStrategy(this, container);
            strategies[PropType.TaskPropertiesOpenTaskWindow] = new TaskPropertiesOpenTaskWindowStrategy(this, container);
            strategies[PropType.TaskPropertiesCloseTaskWindow] = new TaskPropertiesCloseTaskWindowStrategy(this, container);
            strategies[PropType.TaskPropertiesMainDisplay] = new TaskPropertiesMainDisplayStrategy(this, container);
            strategies[PropType.TaskPropertiesAllowChangingOptions] = new TaskPropertiesAllowChangingOptionsStrategy(this, container);
            strategies[PropType.TaskPropertiesAllowModifyMode] = new TaskPropertiesAllowModifyModeStrategy(this, container);
            strategies[PropType.TaskPropertiesAllowCreateMode] = new TaskPropertiesAllowCreateModeStrategy(this, container);
            strategies[PropType.TaskPropertiesAllowDeleteMode] = new TaskPropertiesAllowDeleteModeStrategy(this, container);
            strategies[PropType.TaskPropertiesAllowQueryMode] = new TaskPropertiesAllowQueryModeStrategy(this, container);
            strategies[PropType.TaskPropertiesAllowLocateInQuery] = new TaskPropertiesAllowLocateInQueryStrategy(this, container);
            strategies[PropType.TaskPropertiesAllowLocate] = new TaskPropertiesAllowLocateStrategy(this, container);
            strategies[PropType.TaskPropertiesAllowRange] = new TaskPropertiesAllowRangeStrategy(this, container);
            strategies[PropType.TaskPropertiesAllowIndex] = new TaskPropertiesAllowIndexStrategy(this, container);
            strategies[PropType.TaskPropertiesAllowSort] = new TaskPropertiesAllowSortStrategy(this, container);
            strategies[PropType.TaskPropertiesAllowPrintData] = new TaskPropertiesAllowPrintDataStrategy(this, container);

            // Keys for sorting, locate, range and position settings and their order or usage, plus
            // the SQL range, database SQL range and SQL statement output, each mapped to the
            // strategy of the matching name.
            strategies[PropType.TaskPropertiesSorting] = new TaskPropertiesSortingStrategy(this, container);
            strategies[PropType.TaskPropertiesLocate] = new TaskPropertiesLocateStrategy(this, container);
            strategies[PropType.TaskPropertiesLocateOrder] = new TaskPropertiesLocateOrderStrategy(this, container);
            strategies[PropType.TaskPropertiesRange] = new TaskPropertiesRangeStrategy(this, container);
            strategies[PropType.TaskPropertiesRangeOrder] = new TaskPropertiesRangeOrderStrategy(this, container);
            strategies[PropType.TaskPropertiesPosition] = new TaskPropertiesPositionStrategy(this, container);
            strategies[PropType.TaskPropertiesPositionUsage] = new TaskPropertiesPositionUsageStrategy(this, container);
            strategies[PropType.TaskPropertiesSqlRange] = new TaskPropertiesSqlRangeStrategy(this, container);
            strategies[PropType.TaskPropertiesDbSqlRange] = new TaskPropertiesDbSqlRangeStrategy(this, container);
            strategies[PropType.TaskPropertiesSqlStatementOutput] = new TaskPropertiesSqlStatementOutputStrategy(this, container);


            strategies[PropType.TaskPropertiesHeaders] = new TaskPropertiesHeaderstStrategy(this, container);

            strategies[PropType.TaskPropertiesKeepCreatedContext] = new TaskPropertiesKeepCreatedContextStrategy(this, container);

            strategies[PropType.TaskPropertiesChunkSize] = new TaskPropertiesChunkSizeStrategy(this, container);
            
            strategies[PropType.TaskPropertiesExitUrl] = new TaskPropertiesExitUrlStrategy(this, container);
            
            // These keys are registered one after another; because each line writes a different
            // key, their order here does not change which strategy a key resolves to.
            strategies[PropType.TaskPropertiesRcmdiClosetask] = new TaskPropertiesRcmdiClosetaskStrategy(this, container);
            strategies[PropType.TaskPropertiesResidentTask] = new TaskPropertiesResidentTaskStrategy(this, container); 
            strategies[PropType.TaskPropertiesRecordEventInterval] = new TaskPropertiesRecordEventIntervalStrategy(this, container);
            strategies[PropType.TaskPropertiesRecordPerPage] = new TaskPropertiesRecordPerPageStrategy(this, container);
            strategies[PropType.TaskPropertiesPreloadView] = new TaskPropertiesPreloadViewStrategy(this, container);

            // Last registration. Once the constructor returns, every key set above has a strategy
            // bound to this view model. Any key not set here keeps whatever entry the table
            // already had.
            strategies[PropType.TaskPropertiesIndexOptimization] = new TaskPropertiesIndexOptimizationStrategy(this, container);

        }
    }
}
