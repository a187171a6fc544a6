namespace TorriMex.Studio.Properties {
    public partial class Resources {
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Subform16x16 {
            get {
                object obj = ResourceManager.GetObject("Subform16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string SubformDefaultText_s {
            get {
                return ResourceManager.GetString("SubformDefaultText_s", resourceCulture);
            }
        }
        
        public static string SubformFormattedText_s {
            get {
                return ResourceManager.GetString("SubformFormattedText_s", resourceCulture);
            }
        }
        
        public static string SubformRefresh_s {
            get {
                return ResourceManager.GetString("SubformRefresh_s", resourceCulture);
            }
        }
        
        public static string SubformRefreshDesc_s {
            get {
                return ResourceManager.GetString("SubformRefreshDesc_s", resourceCulture);
            }
        }
        
        public static string SubTask_s {
            get {
                return ResourceManager.GetString("SubTask_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Success {
            get {
                object obj = ResourceManager.GetObject("Success", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string Suffix_s {
            get {
                return ResourceManager.GetString("Suffix_s", resourceCulture);
            }
        }
        
        public static string Suffix_with_colon_s {
            get {
                return ResourceManager.GetString("Suffix_with_colon_s", resourceCulture);
            }
        }
        
        public static string Suggest_s {
            get {
                return ResourceManager.GetString("Suggest_s", resourceCulture);
            }
        }
        
        public static string SuggestAppend_s {
            get {
                return ResourceManager.GetString("SuggestAppend_s", resourceCulture);
            }
        }
        
        public static string SuperRightKey_s {
            get {
                return ResourceManager.GetString("SuperRightKey_s", resourceCulture);
            }
        }
        
        public static string Switch_s {
            get {
                return ResourceManager.GetString("Switch_s", resourceCulture);
            }
        }
        
        public static string SwitchPanes_s {
            get {
                return ResourceManager.GetString("SwitchPanes_s", resourceCulture);
            }
        }
        
        public static string SwitchTo_s {
            get {
                return ResourceManager.GetString("SwitchTo_s", resourceCulture);
            }
        }
        
        public static string SwitchToOffline_s {
            get {
                return ResourceManager.GetString("SwitchToOffline_s", resourceCulture);
            }
        }
        
        public static string System_s {
            get {
                return ResourceManager.GetString("System_s", resourceCulture);
            }
        }
        
        public static string SystemMenu_s {
            get {
                return ResourceManager.GetString("SystemMenu_s", resourceCulture);
            }
        }
        
        public static string Tab_s {
            get {
                return ResourceManager.GetString("Tab_s", resourceCulture);
            }
        }
        
        public static string TabInContainerControlError_s {
            get {
                return ResourceManager.GetString("TabInContainerControlError_s", resourceCulture);
            }
        }
        
        public static string Table_s {
            get {
                return ResourceManager.GetString("Table_s", resourceCulture);
            }
        }
        
        public static string TableColumns_s {
            get {
                return ResourceManager.GetString("TableColumns_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap TableControl {
            get {
                object obj = ResourceManager.GetObject("TableControl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string TableList_s {
            get {
                return ResourceManager.GetString("TableList_s", resourceCulture);
            }
        }
        
        public static string TableType_s {
            get {
                return ResourceManager.GetString("TableType_s", resourceCulture);
            }
        }
        
        public static string TagName_s {
            get {
                return ResourceManager.GetString("TagName_s", resourceCulture);
            }
        }
        
        public static string TagsTable_s {
            get {
                return ResourceManager.GetString("TagsTable_s", resourceCulture);
            }
        }
        
        public static string targetFrameworkMoniker_s {
            get {
                return ResourceManager.GetString("targetFrameworkMoniker_s", resourceCulture);
            }
        }
        
        public static string Task_s {
            get {
                return ResourceManager.GetString("Task_s", resourceCulture);
            }
        }
        
        public static string TaskCorrupted_MainSource_InMainProgram_s {
            get {
                return ResourceManager.GetString("TaskCorrupted_MainSource_InMainProgram_s", resourceCulture);
            }
        }
        
        public static string TaskCorrupted_MainSource_notInFirstRow_s {
            get {
                return ResourceManager.GetString("TaskCorrupted_MainSource_notInFirstRow_s", resourceCulture);
            }
        }
        
        public static string TaskId_s {
            get {
                return ResourceManager.GetString("TaskId_s", resourceCulture);
            }
        }
        
        public static string TaskInFocus_s {
            get {
                return ResourceManager.GetString("TaskInFocus_s", resourceCulture);
            }
        }
        
        public static string TaskList_s {
            get {
                return ResourceManager.GetString("TaskList_s", resourceCulture);
            }
        }
        
        public static string TaskName_s {
            get {
                return ResourceManager.GetString("TaskName_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap TaskProperties {
            get {
                object obj = ResourceManager.GetObject("TaskProperties", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string TaskProperties_s {
            get {
                return ResourceManager.GetString("TaskProperties_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesAllowChangingOptions_s {
            get {
                return ResourceManager.GetString("TaskPropertiesAllowChangingOptions_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesAllowChangingOptionsHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesAllowChangingOptionsHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesAllowCreateMode_s {
            get {
                return ResourceManager.GetString("TaskPropertiesAllowCreateMode_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesAllowCreateModeHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesAllowCreateModeHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesAllowDeleteMode_s {
            get {
                return ResourceManager.GetString("TaskPropertiesAllowDeleteMode_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesAllowDeleteModeHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesAllowDeleteModeHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesAllowEmptyDataview_s {
            get {
                return ResourceManager.GetString("TaskPropertiesAllowEmptyDataview_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesAllowEmptyDataviewHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesAllowEmptyDataviewHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesAllowEvents_s {
            get {
                return ResourceManager.GetString("TaskPropertiesAllowEvents_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesAllowEventsHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesAllowEventsHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesAllowIndex_s {
            get {
                return ResourceManager.GetString("TaskPropertiesAllowIndex_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesAllowIndexHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesAllowIndexHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesAllowLocate_s {
            get {
                return ResourceManager.GetString("TaskPropertiesAllowLocate_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesAllowLocateHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesAllowLocateHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesAllowLocateInQuery_s {
            get {
                return ResourceManager.GetString("TaskPropertiesAllowLocateInQuery_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesAllowLocateInQueryHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesAllowLocateInQueryHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesAllowModifyMode_s {
            get {
                return ResourceManager.GetString("TaskPropertiesAllowModifyMode_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesAllowModifyModeHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesAllowModifyModeHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesAllowPrintData_s {
            get {
                return ResourceManager.GetString("TaskPropertiesAllowPrintData_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesAllowPrintDataHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesAllowPrintDataHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesAllowQueryMode_s {
            get {
                return ResourceManager.GetString("TaskPropertiesAllowQueryMode_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesAllowQueryModeHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesAllowQueryModeHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesAllowRange_s {
            get {
                return ResourceManager.GetString("TaskPropertiesAllowRange_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesAllowRangeHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesAllowRangeHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesAllowSort_s {
            get {
                return ResourceManager.GetString("TaskPropertiesAllowSort_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesAllowSortHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesAllowSortHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesCacheStrategy_s {
            get {
                return ResourceManager.GetString("TaskPropertiesCacheStrategy_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesCacheStrategyHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesCacheStrategyHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesChunkSize_s {
            get {
                return ResourceManager.GetString("TaskPropertiesChunkSize_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesChunkSizeHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesChunkSizeHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesCloseTaskWindow_s {
            get {
                return ResourceManager.GetString("TaskPropertiesCloseTaskWindow_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesCloseTaskWindowHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesCloseTaskWindowHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesConfirmCancel_s {
            get {
                return ResourceManager.GetString("TaskPropertiesConfirmCancel_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesConfirmCancelHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesConfirmCancelHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesConfirmUpdate_s {
            get {
                return ResourceManager.GetString("TaskPropertiesConfirmUpdate_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesConfirmUpdateHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesConfirmUpdateHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesCopyGlobalParameters_s {
            get {
                return ResourceManager.GetString("TaskPropertiesCopyGlobalParameters_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesCopyGlobalParametersHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesCopyGlobalParametersHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesCycleOnRecord_s {
            get {
                return ResourceManager.GetString("TaskPropertiesCycleOnRecord_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesCycleOnRecordHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesCycleOnRecordHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesDbSqlRange_s {
            get {
                return ResourceManager.GetString("TaskPropertiesDbSqlRange_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesDbSqlRangeHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesDbSqlRangeHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesEndTaskCond_s {
            get {
                return ResourceManager.GetString("TaskPropertiesEndTaskCond_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesEndTaskCondHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesEndTaskCondHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesErrorBehaviorStrategy_s {
            get {
                return ResourceManager.GetString("TaskPropertiesErrorBehaviorStrategy_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesErrorBehaviorStrategyHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesErrorBehaviorStrategyHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesEvaluateCondition_s {
            get {
                return ResourceManager.GetString("TaskPropertiesEvaluateCondition_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesEvaluateConditionHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesEvaluateConditionHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesExitUrl_s {
            get {
                return ResourceManager.GetString("TaskPropertiesExitUrl_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesExitUrlHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesExitUrlHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesForceRecordDelete_s {
            get {
                return ResourceManager.GetString("TaskPropertiesForceRecordDelete_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesForceRecordDeleteHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesForceRecordDeleteHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesForceRecordSuffix_s {
            get {
                return ResourceManager.GetString("TaskPropertiesForceRecordSuffix_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesForceRecordSuffixHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesForceRecordSuffixHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesHeaders_s {
            get {
                return ResourceManager.GetString("TaskPropertiesHeaders_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesHeadersHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesHeadersHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesIconFileName_s {
            get {
                return ResourceManager.GetString("TaskPropertiesIconFileName_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesIconFileNameHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesIconFileNameHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesIndexOptimization_s {
            get {
                return ResourceManager.GetString("TaskPropertiesIndexOptimization_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesIndexOptimizationHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesIndexOptimizationHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesInitialMode_s {
            get {
                return ResourceManager.GetString("TaskPropertiesInitialMode_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesInitialModeExpression_s {
            get {
                return ResourceManager.GetString("TaskPropertiesInitialModeExpression_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesInitialModeExpressionHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesInitialModeExpressionHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesInitialModeHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesInitialModeHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesInitMainProgram_s {
            get {
                return ResourceManager.GetString("TaskPropertiesInitMainProgram_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesInitMainProgramHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesInitMainProgramHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesInteractiveHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesInteractiveHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesKeepCreatedContext_s {
            get {
                return ResourceManager.GetString("TaskPropertiesKeepCreatedContext_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesKeepCreatedContextHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesKeepCreatedContextHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesLocate_s {
            get {
                return ResourceManager.GetString("TaskPropertiesLocate_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesLocateHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesLocateHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesLocateOrder_s {
            get {
                return ResourceManager.GetString("TaskPropertiesLocateOrder_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesLocateOrderHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesLocateOrderHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesLockingStrategy_s {
            get {
                return ResourceManager.GetString("TaskPropertiesLockingStrategy_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesLockingStrategyHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesLockingStrategyHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesMainDisplay_s {
            get {
                return ResourceManager.GetString("TaskPropertiesMainDisplay_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesMainDisplayHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesMainDisplayHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesOpenTaskWindow_s {
            get {
                return ResourceManager.GetString("TaskPropertiesOpenTaskWindow_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesOpenTaskWindowHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesOpenTaskWindowHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesOpenTaskWindowSetNo_s {
            get {
                return ResourceManager.GetString("TaskPropertiesOpenTaskWindowSetNo_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesParalleleExecution_s {
            get {
                return ResourceManager.GetString("TaskPropertiesParalleleExecution_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesParalleleExecutionHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesParalleleExecutionHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesPosition_s {
            get {
                return ResourceManager.GetString("TaskPropertiesPosition_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesPositionHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesPositionHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesPositionUsage_s {
            get {
                return ResourceManager.GetString("TaskPropertiesPositionUsage_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesPositionUsageHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesPositionUsageHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesPreloadView_s {
            get {
                return ResourceManager.GetString("TaskPropertiesPreloadView_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesPreloadViewHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesPreloadViewHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesRange_s {
            get {
                return ResourceManager.GetString("TaskPropertiesRange_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesRangeHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesRangeHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesRangeOrder_s {
            get {
                return ResourceManager.GetString("TaskPropertiesRangeOrder_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesRangeOrderHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesRangeOrderHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesRcmdiClosetask_s {
            get {
                return ResourceManager.GetString("TaskPropertiesRcmdiClosetask_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesRcmdiClosetaskHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesRcmdiClosetaskHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesRecordEventInterval_s {
            get {
                return ResourceManager.GetString("TaskPropertiesRecordEventInterval_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesRecordEventIntervalHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesRecordEventIntervalHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesRecordPerPage_s {
            get {
                return ResourceManager.GetString("TaskPropertiesRecordPerPage_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesRecordPerPageHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesRecordPerPageHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesRefreshTaskWindow_s {
            get {
                return ResourceManager.GetString("TaskPropertiesRefreshTaskWindow_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesRefreshTaskWindowHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesRefreshTaskWindowHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesResidentTask_s {
            get {
                return ResourceManager.GetString("TaskPropertiesResidentTask_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesResidentTaskHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesResidentTaskHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesReturnValue_s {
            get {
                return ResourceManager.GetString("TaskPropertiesReturnValue_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesReturnValueHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesReturnValueHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesSelectionTable_s {
            get {
                return ResourceManager.GetString("TaskPropertiesSelectionTable_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesSelectionTableHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesSelectionTableHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesSingleInstance_s {
            get {
                return ResourceManager.GetString("TaskPropertiesSingleInstance_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesSingleInstanceHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesSingleInstanceHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesSorting_s {
            get {
                return ResourceManager.GetString("TaskPropertiesSorting_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesSortingHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesSortingHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesSourceFileNameHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesSourceFileNameHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesSqlRange_s {
            get {
                return ResourceManager.GetString("TaskPropertiesSqlRange_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesSqlRangeHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesSqlRangeHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesSqlStatementOutput_s {
            get {
                return ResourceManager.GetString("TaskPropertiesSqlStatementOutput_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesSqlStatementOutputHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesSqlStatementOutputHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesTabbingCycle_s {
            get {
                return ResourceManager.GetString("TaskPropertiesTabbingCycle_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesTabbingCycleHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesTabbingCycleHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesTaskIDHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesTaskIDHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesTaskNameHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesTaskNameHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesTaskTypeHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesTaskTypeHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesTransactionBegin_s {
            get {
                return ResourceManager.GetString("TaskPropertiesTransactionBegin_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesTransactionBeginHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesTransactionBeginHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesTransactionGroupVariable_s {
            get {
                return ResourceManager.GetString("TaskPropertiesTransactionGroupVariable_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesTransactionGroupVariableHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesTransactionGroupVariableHelp_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesTransactionMode_s {
            get {
                return ResourceManager.GetString("TaskPropertiesTransactionMode_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesTransactionModeGroupErr_s {
            get {
                return ResourceManager.GetString("TaskPropertiesTransactionModeGroupErr_s", resourceCulture);
            }
        }
        
        public static string TaskPropertiesTransactionModeHelp_s {
            get {
                return ResourceManager.GetString("TaskPropertiesTransactionModeHelp_s", resourceCulture);
            }
        }
        
        public static string TASKRULE_ERR_LOGIC_UNIT_DUPLICATE_s {
            get {
                return ResourceManager.GetString("TASKRULE_ERR_LOGIC_UNIT_DUPLICATE_s", resourceCulture);
            }
        }
        
        public static string TaskruleErrFuncNameBlank_s {
            get {
                return ResourceManager.GetString("TaskruleErrFuncNameBlank_s", resourceCulture);
            }
        }
        
        public static string TaskruleErrRmNotSupported_s {
            get {
                return ResourceManager.GetString("TaskruleErrRmNotSupported_s", resourceCulture);
            }
        }
        
        public static string TaskruleStrCabinetFile_s {
            get {
                return ResourceManager.GetString("TaskruleStrCabinetFile_s", resourceCulture);
            }
        }
        
        public static string TaskruleStrChr_s {
            get {
                return ResourceManager.GetString("TaskruleStrChr_s", resourceCulture);
            }
        }
        
        public static string TaskruleStrCondition_s {
            get {
                return ResourceManager.GetString("TaskruleStrCondition_s", resourceCulture);
            }
        }
        
        public static string TaskruleStrControlName_s {
            get {
                return ResourceManager.GetString("TaskruleStrControlName_s", resourceCulture);
            }
        }
        
        public static string TaskruleStrConvention_s {
            get {
                return ResourceManager.GetString("TaskruleStrConvention_s", resourceCulture);
            }
        }
        
        public static string TaskruleStrDelimiter_s {
            get {
                return ResourceManager.GetString("TaskruleStrDelimiter_s", resourceCulture);
            }
        }
        
        public static string TaskruleStrDestContextName_s {
            get {
                return ResourceManager.GetString("TaskruleStrDestContextName_s", resourceCulture);
            }
        }
        
        public static string TaskruleStrDestination_s {
            get {
                return ResourceManager.GetString("TaskruleStrDestination_s", resourceCulture);
            }
        }
        
        public static string TaskruleStrDirective_s {
            get {
                return ResourceManager.GetString("TaskruleStrDirective_s", resourceCulture);
            }
        }
        
        public static string TaskruleStrDotnetCode_s {
            get {
                return ResourceManager.GetString("TaskruleStrDotnetCode_s", resourceCulture);
            }
        }
        
        public static string TaskruleStrElement_s {
            get {
                return ResourceManager.GetString("TaskruleStrElement_s", resourceCulture);
            }
        }
        
        public static string TaskruleStrErrDesc_s {
            get {
                return ResourceManager.GetString("TaskruleStrErrDesc_s", resourceCulture);
            }
        }
        
        public static string TaskruleStrEventPropagate_s {
            get {
                return ResourceManager.GetString("TaskruleStrEventPropagate_s", resourceCulture);
            }
        }
        
        public static string TaskruleStrExecOn_s {
            get {
                return ResourceManager.GetString("TaskruleStrExecOn_s", resourceCulture);
            }
        }
        
        public static string TaskruleStrFlowDirection_s {
            get {
                return ResourceManager.GetString("TaskruleStrFlowDirection_s", resourceCulture);
            }
        }
        
        public static string TaskruleStrFlowMode_s {
            get {
                return ResourceManager.GetString("TaskruleStrFlowMode_s", resourceCulture);
            }
        }
        
        public static string TaskruleStrForceUpdate_s {
            get {
                return ResourceManager.GetString("TaskruleStrForceUpdate_s", resourceCulture);
            }
        }
        
        public static string TaskruleStrForm_s {
            get {
                return ResourceManager.GetString("TaskruleStrForm_s", resourceCulture);
            }
        }
        
        public static string TaskruleStrHeaders_s {
            get {
                return ResourceManager.GetString("TaskruleStrHeaders_s", resourceCulture);
            }
        }
    }
}
