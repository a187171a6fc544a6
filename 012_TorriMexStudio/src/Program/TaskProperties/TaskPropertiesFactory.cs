/*
 * Supplies bound properties for a task's property list. A table maps each task property type to
 * the member paths from which a PropertyWithBinding reads its value and, where there is one, its
 * expression. Every property it creates is wired to mark the task dirty. The task may be handed in
 * already loaded, or it is looked up from the header's TaskId the first time it is needed. That
 * same task then receives the dirty notifications. The table is filled once in the constructor,
 * after the header and task are stored.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories.Programs;

namespace TorriMex.Studio.Program.TaskProperties
{
    /// <summary>
    /// Creates props for right col list
    /// </summary>
    public class TaskPropertiesFactory : PropertyWithBindingFactory
    {
        /// <summary>
        /// The line the factory was built for. Its TaskId is the key for the lazy task lookup, and
        /// it is also the object handed to the base factory.
        /// </summary>
        protected TaskHeader taskHeader;
        /// <summary>
        /// May be null at construction. The Task getter fills it once the lookup finds the task.
        /// </summary>
        protected Task task;

        public Task Task
        {
            get
            {
                // Only a non-null result is kept. While the lookup finds nothing, every read
                // repeats it.
                if (task == null)
                {
                    task = ProjectManager.Instance.MainComponent.GetTaskIfExists(taskHeader.TaskId);
                }
                return task;
            }
        }

        public TaskPropertiesFactory(TaskHeader line, Task loadedTask)
            : base(line)
        {
            // Both fields are set before the table is filled. The table holds only path strings,
            // so the task is not read yet and may stay unloaded until CreateProperty asks for it.
            this.task = loadedTask;
            this.taskHeader = line;
            InitPropertyDescriptions();
        }

        private void InitPropertyDescriptions()
        {
            // Paths without the Task prefix, such as Name, UserTaskIdName, SourceFileName,
            // Interactive and TaskType, name top-level members of the binding source. The
            // Task.TskrData paths walk down into the task's own data.
            propertyDescriptions[PropType.TaskName] = new PropertyDescription() { ValuePropertyName = "Name" };
            propertyDescriptions[PropType.TaskPropertiesTaskId] = new PropertyDescription() { ValuePropertyName = "UserTaskIdName" };
            propertyDescriptions[PropType.TaskPropertiesSourceFileName] = new PropertyDescription() { ValuePropertyName = "SourceFileName" };
            propertyDescriptions[PropType.TaskPropertiesInteractive] = new PropertyDescription() { ValuePropertyName = "Interactive" };
            propertyDescriptions[PropType.TaskPropertiesTaskType] = new PropertyDescription() { ValuePropertyName = "TaskType" };
            propertyDescriptions[PropType.TaskPropertiesIconFileName] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.IconFileName" };
            // Entries with both names describe a yes/no option that an expression can also drive.
            // The value path reads the option's TrueFalse flag, and the expression path reads the
            // ReferencedElementKey of the expression under the same option node.
            propertyDescriptions[PropType.TaskPropertiesConfirmCancel] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.ConfirmCancel.TrueFalse", ExpressionPropertyName = "Task.TskrData.ConfirmCancel.Expression.ReferencedElementKey" };
            propertyDescriptions[PropType.TaskPropertiesConfirmUpdate] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.ConfirmUpdate.TrueFalse", ExpressionPropertyName = "Task.TskrData.ConfirmUpdate.Expression.ReferencedElementKey" };
            propertyDescriptions[PropType.TaskPropertiesAllowEvents] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.AllowEvents.TrueFalse", ExpressionPropertyName = "Task.TskrData.AllowEvents.Expression.ReferencedElementKey" };
            // Initial mode is split across two property types: the mode value here and its
            // expression in the next entry. The yes/no options above keep both in one description
            // instead.
            propertyDescriptions[PropType.TaskPropertiesInitialMode] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.Mode" };
            propertyDescriptions[PropType.TaskPropertiesInitialModeExpression] = new PropertyDescription() { ExpressionPropertyName = "Task.TskrData.InitialModeExp.ReferencedElementKey" };
            propertyDescriptions[PropType.TaskPropertiesEndTaskCond] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.EndTaskCond.TrueFalse", ExpressionPropertyName = "Task.TskrData.EndTaskCond.Expression.ReferencedElementKey" };
            propertyDescriptions[PropType.TaskPropertiesEvaluateCondition] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.EvaluateCondition" };
            // Entries with only an ExpressionPropertyName, like the return value, have no fixed
            // value and are given solely by a referenced expression.
            propertyDescriptions[PropType.TaskPropertiesReturnValue] = new PropertyDescription() { ExpressionPropertyName = "Task.TskrData.ReturnValue.ReferencedElementKey" };
            propertyDescriptions[PropType.TaskPropertiesSelectionTable] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.SelectionTable.TrueFalse", ExpressionPropertyName = "Task.TskrData.SelectionTable.Expression.ReferencedElementKey" };
            propertyDescriptions[PropType.TaskPropertiesTabbingCycle] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.TabbingCycle" };
            propertyDescriptions[PropType.TaskPropertiesCycleOnRecord] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.RecordOnCycle.TrueFalse", ExpressionPropertyName = "Task.TskrData.RecordOnCycle.Expression.ReferencedElementKey" };
            propertyDescriptions[PropType.TaskPropertiesForceRecordSuffix] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.ForceRecordSuffix.TrueFalse", ExpressionPropertyName = "Task.TskrData.ForceRecordSuffix.Expression.ReferencedElementKey" };
            propertyDescriptions[PropType.TaskPropertiesForceRecordDelete] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.ForceRecordDelete.TrueFalse", ExpressionPropertyName = "Task.TskrData.ForceRecordDelete.Expression.ReferencedElementKey" };
            propertyDescriptions[PropType.TaskPropertiesRefreshTaskWindow] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.RefreshTaskWindow.TrueFalse", ExpressionPropertyName = "Task.TskrData.RefreshTaskWindow.Expression.ReferencedElementKey" };
            propertyDescriptions[PropType.TaskPropertiesAllowEmptyDataview] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.AllowEmptyDataview" };
            // Transaction mode and begin are plain values with no expression.
            propertyDescriptions[PropType.TaskPropertiesTransactionMode] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.TransMode" };
            propertyDescriptions[PropType.TaskPropertiesTransactionBegin] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.TransBegin" };
            // The group variable's value path ends in ReferencedElementKey, so its value is a
            // reference to an element rather than an expression.
            propertyDescriptions[PropType.TaskPropertiesTransactionGroupVariable] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.TransGroup_var.ReferencedElementKey" };
            // The cache, locking and error strategies each bind a single value with no expression.
            propertyDescriptions[PropType.TaskPropertiesCacheStrategy] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.CacheStrategy" };
            propertyDescriptions[PropType.TaskPropertiesLockingStrategy] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.LockStrategy" };
            propertyDescriptions[PropType.TaskPropertiesErrorBehaviorStrategy] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.ErrStrategy" };
            // These four point at top-level members like the first entries, not into TskrData.
            propertyDescriptions[PropType.TaskPropertiesParallelExecution] = new PropertyDescription() { ValuePropertyName = "ParallelExecution" };
            propertyDescriptions[PropType.TaskPropertiesInitMainProgram] = new PropertyDescription() { ValuePropertyName = "InitiateMainProgram" };
            propertyDescriptions[PropType.TaskPropertiesCopyGlobalParameters] = new PropertyDescription() { ValuePropertyName = "CopyGlobalParameters" };
            propertyDescriptions[PropType.TaskPropertiesSingleInstance] = new PropertyDescription() { ValuePropertyName = "SingleInstance" };
            // Opening and closing the task window follow the flag-plus-expression pattern.
            propertyDescriptions[PropType.TaskPropertiesOpenTaskWindow] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.OpenTaskWindow.TrueFalse", ExpressionPropertyName = "Task.TskrData.OpenTaskWindow.Expression.ReferencedElementKey" };
            propertyDescriptions[PropType.TaskPropertiesCloseTaskWindow] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.CloseTaskWindow.TrueFalse", ExpressionPropertyName = "Task.TskrData.CloseTaskWindow.Expression.ReferencedElementKey" };
            // The main display has no fixed value and is given only by an expression reference.
            propertyDescriptions[PropType.TaskPropertiesMainDisplay] = new PropertyDescription() { ExpressionPropertyName = "Task.TskrData.MainDisplay.ReferencedElementKey" };
            // Every Allow option from here through AllowPrintData pairs a TrueFalse flag with an
            // expression key.
            propertyDescriptions[PropType.TaskPropertiesAllowChangingOptions] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.AllowChangingOptions.TrueFalse", ExpressionPropertyName = "Task.TskrData.AllowChangingOptions.Expression.ReferencedElementKey" };
            propertyDescriptions[PropType.TaskPropertiesAllowModifyMode] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.AllowModifyMode.TrueFalse", ExpressionPropertyName = "Task.TskrData.AllowModifyMode.Expression.ReferencedElementKey" };
            propertyDescriptions[PropType.TaskPropertiesAllowCreateMode] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.AllowCreateMode.TrueFalse", ExpressionPropertyName = "Task.TskrData.AllowCreateMode.Expression.ReferencedElementKey" };
            propertyDescriptions[PropType.TaskPropertiesAllowDeleteMode] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.AllowDeleteMode.TrueFalse", ExpressionPropertyName = "Task.TskrData.AllowDeleteMode.Expression.ReferencedElementKey" };
            propertyDescriptions[PropType.TaskPropertiesAllowQueryMode] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.AllowQueryMode.TrueFalse", ExpressionPropertyName = "Task.TskrData.AllowQueryMode.Expression.ReferencedElementKey" };
            propertyDescriptions[PropType.TaskPropertiesAllowLocateInQuery] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.AllowLocateInQuery.TrueFalse", ExpressionPropertyName = "Task.TskrData.AllowLocateInQuery.Expression.ReferencedElementKey" };
            propertyDescriptions[PropType.TaskPropertiesAllowLocate] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.AllowLocate.TrueFalse", ExpressionPropertyName = "Task.TskrData.AllowLocate.Expression.ReferencedElementKey" };
            propertyDescriptions[PropType.TaskPropertiesAllowRange] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.AllowRange.TrueFalse", ExpressionPropertyName = "Task.TskrData.AllowRange.Expression.ReferencedElementKey" };
            propertyDescriptions[PropType.TaskPropertiesAllowIndex] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.AllowIndex.TrueFalse", ExpressionPropertyName = "Task.TskrData.AllowIndex.Expression.ReferencedElementKey" };
            propertyDescriptions[PropType.TaskPropertiesAllowSort] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.AllowSort.TrueFalse", ExpressionPropertyName = "Task.TskrData.AllowSort.Expression.ReferencedElementKey" };
            propertyDescriptions[PropType.TaskPropertiesAllowPrintData] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.AllowPrintData.TrueFalse", ExpressionPropertyName = "Task.TskrData.AllowPrintData.Expression.ReferencedElementKey" };
            // Sorting is a plain value with no expression.
            propertyDescriptions[PropType.TaskPropertiesSorting] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.Sorting" };
            // Locate, Range and Position each bind an expression under one property type and a
            // plain order or usage value under the following type.
            propertyDescriptions[PropType.TaskPropertiesLocate] = new PropertyDescription() { ExpressionPropertyName = "Task.TskrData.Locate.ReferencedElementKey" };
            propertyDescriptions[PropType.TaskPropertiesLocateOrder] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.LocateOrder" };
            propertyDescriptions[PropType.TaskPropertiesRange] = new PropertyDescription() { ExpressionPropertyName = "Task.TskrData.Range.ReferencedElementKey" };
            propertyDescriptions[PropType.TaskPropertiesRangeOrder] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.RangeOrder" };
            propertyDescriptions[PropType.TaskPropertiesPosition] = new PropertyDescription() { ExpressionPropertyName = "Task.TskrData.Position.ReferencedElementKey" };
            propertyDescriptions[PropType.TaskPropertiesPositionUsage] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.PositionUsage" };
            // The SQL range expression and the database-side range value are also two separate
            // property types.
            propertyDescriptions[PropType.TaskPropertiesSqlRange] = new PropertyDescription() { ExpressionPropertyName = "Task.TskrData.SQLRange.ReferencedElementKey" };
            propertyDescriptions[PropType.TaskPropertiesDbSqlRange] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.DbSqlRange" };
            propertyDescriptions[PropType.TaskPropertiesSqlStatementOutput] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.SqlStatementOutput" };
            // Like the transaction group variable, headers store a referenced element as their
            // value.
            propertyDescriptions[PropType.TaskPropertiesHeaders] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.HeaderVar.ReferencedElementKey" };
            propertyDescriptions[PropType.TaskPropertiesKeepCreatedContext] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.KeepCreatedContext.TrueFalse", ExpressionPropertyName = "Task.TskrData.KeepCreatedContext.Expression.ReferencedElementKey" };
            // Chunk size is given only by an expression reference.
            propertyDescriptions[PropType.TaskPropertiesChunkSize] = new PropertyDescription() { ExpressionPropertyName = "Task.TskrData.ChunkSize.ReferencedElementKey" };
            // Exit URL and the close-task setting are plain values inside TskrData.
            propertyDescriptions[PropType.TaskPropertiesExitUrl] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.ExitUrl" };
            propertyDescriptions[PropType.TaskPropertiesRcmdiClosetask] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.RcMdiCloseTask" };
            // Resident task is again a top-level member outside TskrData.
            propertyDescriptions[PropType.TaskPropertiesResidentTask] = new PropertyDescription() { ValuePropertyName = "ResidentTask" };
            // The record event interval comes only from an expression, while records per page is a
            // plain value.
            propertyDescriptions[PropType.TaskPropertiesRecordEventInterval] = new PropertyDescription() { ExpressionPropertyName = "Task.TskrData.RecordEventInterval.ReferencedElementKey" };
            propertyDescriptions[PropType.TaskPropertiesRecordPerPage] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.RecordPerPage" };
            // The last two entries return to the flag-plus-expression pattern.
            propertyDescriptions[PropType.TaskPropertiesPreloadView] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.PreloadView.TrueFalse", ExpressionPropertyName = "Task.TskrData.PreloadView.Expression.ReferencedElementKey" };
            propertyDescriptions[PropType.TaskPropertiesIndexOptimization] = new PropertyDescription() { ValuePropertyName = "Task.TskrData.IndexOptimization.TrueFalse", ExpressionPropertyName = "Task.TskrData.IndexOptimization.Expression.ReferencedElementKey" };

        }

        public override PropertyBase CreateProperty(object type, PropListBase owner)
        {
            // The cast assumes the base returns a PropertyWithBinding; any other property type
            // throws InvalidCastException here.
            PropertyWithBinding prop = (PropertyWithBinding)base.CreateProperty(type, owner);
            // So far only task window properties are properties params and they can not be without task
            prop.SetDirtyDelegate = new SetDirtyDelegate(this.Task.SetDirty);
            // Reading Task above may trigger the lazy lookup. The delegate is bound to the task
            // instance found at that moment, and creating it throws if Task is still null.
            return prop;
        }
    }
}
