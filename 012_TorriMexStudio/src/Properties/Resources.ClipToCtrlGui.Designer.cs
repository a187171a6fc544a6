namespace TorriMex.Studio.Properties {
    public partial class Resources {

        public static string ClipCopy_s {
            get {
                return ResourceManager.GetString("ClipCopy_s", resourceCulture);
            }
        }
        
        public static string ClipCut_s {
            get {
                return ResourceManager.GetString("ClipCut_s", resourceCulture);
            }
        }
        
        public static string ClipPaste_s {
            get {
                return ResourceManager.GetString("ClipPaste_s", resourceCulture);
            }
        }
        
        public static string Close_s {
            get {
                return ResourceManager.GetString("Close_s", resourceCulture);
            }
        }
        
        public static string CloseAllDesc_s {
            get {
                return ResourceManager.GetString("CloseAllDesc_s", resourceCulture);
            }
        }
        
        public static string CloseAllWin_s {
            get {
                return ResourceManager.GetString("CloseAllWin_s", resourceCulture);
            }
        }
        
        public static string CloseAppl_s {
            get {
                return ResourceManager.GetString("CloseAppl_s", resourceCulture);
            }
        }
        
        public static string CloseApplicationDesc_s {
            get {
                return ResourceManager.GetString("CloseApplicationDesc_s", resourceCulture);
            }
        }
        
        public static string CloseContext_s {
            get {
                return ResourceManager.GetString("CloseContext_s", resourceCulture);
            }
        }
        
        public static string CloseContextDesc_s {
            get {
                return ResourceManager.GetString("CloseContextDesc_s", resourceCulture);
            }
        }
        
        public static string CloseDesc_s {
            get {
                return ResourceManager.GetString("CloseDesc_s", resourceCulture);
            }
        }
        
        public static string CloseProject_s {
            get {
                return ResourceManager.GetString("CloseProject_s", resourceCulture);
            }
        }
        
        public static string Clustered_s {
            get {
                return ResourceManager.GetString("Clustered_s", resourceCulture);
            }
        }
        
        public static string ClusteredHelp_s {
            get {
                return ResourceManager.GetString("ClusteredHelp_s", resourceCulture);
            }
        }
        
        public static string Cnd_with_colon_s {
            get {
                return ResourceManager.GetString("Cnd_with_colon_s", resourceCulture);
            }
        }
        
        public static string CodeLineManipulationDeclareCannotBeNested_s {
            get {
                return ResourceManager.GetString("CodeLineManipulationDeclareCannotBeNested_s", resourceCulture);
            }
        }
        
        public static string CodeLineManipulationRemarkHeadersCannotBeNested_s {
            get {
                return ResourceManager.GetString("CodeLineManipulationRemarkHeadersCannotBeNested_s", resourceCulture);
            }
        }
        
        public static string CollapseAll_s {
            get {
                return ResourceManager.GetString("CollapseAll_s", resourceCulture);
            }
        }
        
        public static string CollapsedNode_s {
            get {
                return ResourceManager.GetString("CollapsedNode_s", resourceCulture);
            }
        }
        
        public static string CollapseNodeDesc_s {
            get {
                return ResourceManager.GetString("CollapseNodeDesc_s", resourceCulture);
            }
        }
        
        public static string CollectionOfColumns_s {
            get {
                return ResourceManager.GetString("CollectionOfColumns_s", resourceCulture);
            }
        }
        
        public static string Colon_with_space_s {
            get {
                return ResourceManager.GetString("Colon_with_space_s", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap column {
            get {
                object obj = ResourceManager.GetObject("column", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string Column_s {
            get {
                return ResourceManager.GetString("Column_s", resourceCulture);
            }
        }
        
        public static string ColumnClickDesc_s {
            get {
                return ResourceManager.GetString("ColumnClickDesc_s", resourceCulture);
            }
        }
        
        public static string ColumnFilter_s {
            get {
                return ResourceManager.GetString("ColumnFilter_s", resourceCulture);
            }
        }
        
        public static string ColumnFilterDesc_s {
            get {
                return ResourceManager.GetString("ColumnFilterDesc_s", resourceCulture);
            }
        }
        
        public static string ColumnLBL_s {
            get {
                return ResourceManager.GetString("ColumnLBL_s", resourceCulture);
            }
        }
        
        public static string ColumnProperties {
            get {
                return ResourceManager.GetString("ColumnProperties", resourceCulture);
            }
        }
        
        public static string Columns_s {
            get {
                return ResourceManager.GetString("Columns_s", resourceCulture);
            }
        }
        
        public static string ColumnsC_s {
            get {
                return ResourceManager.GetString("ColumnsC_s", resourceCulture);
            }
        }
        
        public static string Com_s {
            get {
                return ResourceManager.GetString("Com_s", resourceCulture);
            }
        }
        
        public static string Combine_s {
            get {
                return ResourceManager.GetString("Combine_s", resourceCulture);
            }
        }
        
        public static string Combined_s {
            get {
                return ResourceManager.GetString("Combined_s", resourceCulture);
            }
        }
        
        public static string Combo_s {
            get {
                return ResourceManager.GetString("Combo_s", resourceCulture);
            }
        }
        
        public static string ComboBox_s {
            get {
                return ResourceManager.GetString("ComboBox_s", resourceCulture);
            }
        }
        
        public static string ComEvent_s {
            get {
                return ResourceManager.GetString("ComEvent_s", resourceCulture);
            }
        }
        
        public static string Command_s {
            get {
                return ResourceManager.GetString("Command_s", resourceCulture);
            }
        }
        
        public static string Commands_s {
            get {
                return ResourceManager.GetString("Commands_s", resourceCulture);
            }
        }
        
        public static string Commas_s {
            get {
                return ResourceManager.GetString("Commas_s", resourceCulture);
            }
        }
        
        public static string Comment_s {
            get {
                return ResourceManager.GetString("Comment_s", resourceCulture);
            }
        }
        
        public static string CommentDialogDefaultString_s {
            get {
                return ResourceManager.GetString("CommentDialogDefaultString_s", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap CommentDialogImage {
            get {
                object obj = ResourceManager.GetObject("CommentDialogImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string CommentForWithColonSpace_s {
            get {
                return ResourceManager.GetString("CommentForWithColonSpace_s", resourceCulture);
            }
        }
        
        public static string CommentLabelContent_s {
            get {
                return ResourceManager.GetString("CommentLabelContent_s", resourceCulture);
            }
        }
        
        public static string CommentWithColon_s {
            get {
                return ResourceManager.GetString("CommentWithColon_s", resourceCulture);
            }
        }
        
        public static string Complete_s {
            get {
                return ResourceManager.GetString("Complete_s", resourceCulture);
            }
        }
        
        public static string ComplexValueInvalid_s {
            get {
                return ResourceManager.GetString("ComplexValueInvalid_s", resourceCulture);
            }
        }
        
        public static string ComplistImmNoMainPrg_s {
            get {
                return ResourceManager.GetString("ComplistImmNoMainPrg_s", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap Component_Error {
            get {
                object obj = ResourceManager.GetObject("Component_Error", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string Component_s {
            get {
                return ResourceManager.GetString("Component_s", resourceCulture);
            }
        }
        
        public static string ComponentFileFilter_s {
            get {
                return ResourceManager.GetString("ComponentFileFilter_s", resourceCulture);
            }
        }
        
        public static string CompositeResources_s {
            get {
                return ResourceManager.GetString("CompositeResources_s", resourceCulture);
            }
        }
        
        public static string ComStrDefineNonOptArg_s {
            get {
                return ResourceManager.GetString("ComStrDefineNonOptArg_s", resourceCulture);
            }
        }
        
        public static string ComStrMethodMustbeDefine_s {
            get {
                return ResourceManager.GetString("ComStrMethodMustbeDefine_s", resourceCulture);
            }
        }
        
        public static string ComStrObjectArray_s {
            get {
                return ResourceManager.GetString("ComStrObjectArray_s", resourceCulture);
            }
        }
        
        public static string ComStrObjectCom_s {
            get {
                return ResourceManager.GetString("ComStrObjectCom_s", resourceCulture);
            }
        }
        
        public static string ComStrObjectInstantiation_s {
            get {
                return ResourceManager.GetString("ComStrObjectInstantiation_s", resourceCulture);
            }
        }
        
        public static string ComStrObjectIsCom_s {
            get {
                return ResourceManager.GetString("ComStrObjectIsCom_s", resourceCulture);
            }
        }
        
        public static string ComStrObjectMustbeActivex_s {
            get {
                return ResourceManager.GetString("ComStrObjectMustbeActivex_s", resourceCulture);
            }
        }
        
        public static string ComStrObjectMustbeDefine_s {
            get {
                return ResourceManager.GetString("ComStrObjectMustbeDefine_s", resourceCulture);
            }
        }
        
        public static string ComStrObjectNotexist_s {
            get {
                return ResourceManager.GetString("ComStrObjectNotexist_s", resourceCulture);
            }
        }
        
        public static string ComStrOcxAsRef_s {
            get {
                return ResourceManager.GetString("ComStrOcxAsRef_s", resourceCulture);
            }
        }
        
        public static string ComStrOcxInTable_s {
            get {
                return ResourceManager.GetString("ComStrOcxInTable_s", resourceCulture);
            }
        }
        
        public static string ComStrOleBlobOnly_s {
            get {
                return ResourceManager.GetString("ComStrOleBlobOnly_s", resourceCulture);
            }
        }
        
        public static string ComStrOleNotInsertable_s {
            get {
                return ResourceManager.GetString("ComStrOleNotInsertable_s", resourceCulture);
            }
        }
        
        public static string ComStrPropMustbeDefine_s {
            get {
                return ResourceManager.GetString("ComStrPropMustbeDefine_s", resourceCulture);
            }
        }
        
        public static string ComStrRetcodeMustBeNum_s {
            get {
                return ResourceManager.GetString("ComStrRetcodeMustBeNum_s", resourceCulture);
            }
        }
        
        public static string ComStrSelparamInstantiation_s {
            get {
                return ResourceManager.GetString("ComStrSelparamInstantiation_s", resourceCulture);
            }
        }
        
        public static string ComStrSelvarInstantiation_s {
            get {
                return ResourceManager.GetString("ComStrSelvarInstantiation_s", resourceCulture);
            }
        }
        
        public static string ComStrStorageAsObject_s {
            get {
                return ResourceManager.GetString("ComStrStorageAsObject_s", resourceCulture);
            }
        }
        
        public static string ComStrSubobjectInst_s {
            get {
                return ResourceManager.GetString("ComStrSubobjectInst_s", resourceCulture);
            }
        }
        
        public static string ComStrSubobjectMustbeEmpty_s {
            get {
                return ResourceManager.GetString("ComStrSubobjectMustbeEmpty_s", resourceCulture);
            }
        }
        
        public static string ComStrSubobjectStorageDate_s {
            get {
                return ResourceManager.GetString("ComStrSubobjectStorageDate_s", resourceCulture);
            }
        }
        
        public static string ComStrTypelibMustbeDefine_s {
            get {
                return ResourceManager.GetString("ComStrTypelibMustbeDefine_s", resourceCulture);
            }
        }
        
        public static string ComStrTypelibNotexist_s {
            get {
                return ResourceManager.GetString("ComStrTypelibNotexist_s", resourceCulture);
            }
        }
        
        public static string ComStrWrongDatatype_s {
            get {
                return ResourceManager.GetString("ComStrWrongDatatype_s", resourceCulture);
            }
        }
        
        public static string Concurrency_s {
            get {
                return ResourceManager.GetString("Concurrency_s", resourceCulture);
            }
        }
        
        public static string Condition_s {
            get {
                return ResourceManager.GetString("Condition_s", resourceCulture);
            }
        }
        
        public static string Confirm_s {
            get {
                return ResourceManager.GetString("Confirm_s", resourceCulture);
            }
        }
        
        public static string Confirmation_s {
            get {
                return ResourceManager.GetString("Confirmation_s", resourceCulture);
            }
        }
        
        public static string ConfirmCreateEventParameter_s {
            get {
                return ResourceManager.GetString("ConfirmCreateEventParameter_s", resourceCulture);
            }
        }

        public static string ConfirmCreateParameters_s {
            get {
                return ResourceManager.GetString("ConfirmCreateParameters_s", resourceCulture);
            }
        }
        
        public static string ConfirmDeleteAllControls_s {
            get {
                return ResourceManager.GetString("ConfirmDeleteAllControls_s", resourceCulture);
            }
        }
        
        public static string ConfirmDeleteAllFrames_s {
            get {
                return ResourceManager.GetString("ConfirmDeleteAllFrames_s", resourceCulture);
            }
        }
        
        public static string ConfirmDeleteArgumentList_s {
            get {
                return ResourceManager.GetString("ConfirmDeleteArgumentList_s", resourceCulture);
            }
        }
        
        public static string ConfirmDeleteCustomPropertiesList_s {
            get {
                return ResourceManager.GetString("ConfirmDeleteCustomPropertiesList_s", resourceCulture);
            }
        }
        
        public static string ConfirmDeleteCustomValidatorsList_s {
            get {
                return ResourceManager.GetString("ConfirmDeleteCustomValidatorsList_s", resourceCulture);
            }
        }
        
        public static string ConfirmDeleteOperation_s {
            get {
                return ResourceManager.GetString("ConfirmDeleteOperation_s", resourceCulture);
            }
        }
        
        public static string ConfirmDeleteRelatedSegment_S {
            get {
                return ResourceManager.GetString("ConfirmDeleteRelatedSegment_S", resourceCulture);
            }
        }
        
        public static string ConfirmDeleteSubtask_s {
            get {
                return ResourceManager.GetString("ConfirmDeleteSubtask_s", resourceCulture);
            }
        }
        
        public static string ConfirmDifferentFormTypesInReport_s {
            get {
                return ResourceManager.GetString("ConfirmDifferentFormTypesInReport_s", resourceCulture);
            }
        }
        
        public static string ConfirmOverwrite_s {
            get {
                return ResourceManager.GetString("ConfirmOverwrite_s", resourceCulture);
            }
        }
        
        public static string ConfirmOverwriteCurrentDisplay_s {
            get {
                return ResourceManager.GetString("ConfirmOverwriteCurrentDisplay_s", resourceCulture);
            }
        }
        
        public static string ConfirmOverwriteMainProgram_s {
            get {
                return ResourceManager.GetString("ConfirmOverwriteMainProgram_s", resourceCulture);
            }
        }
        
        public static string ConfirmOverwriteOperation_s {
            get {
                return ResourceManager.GetString("ConfirmOverwriteOperation_s", resourceCulture);
            }
        }
        
        public static string ConfirmRemoveParameters_s {
            get {
                return ResourceManager.GetString("ConfirmRemoveParameters_s", resourceCulture);
            }
        }
        
        public static string ConfirmReplace_s {
            get {
                return ResourceManager.GetString("ConfirmReplace_s", resourceCulture);
            }
        }
        
        public static string ConfirmReplaceParameters_s {
            get {
                return ResourceManager.GetString("ConfirmReplaceParameters_s", resourceCulture);
            }
        }
        
        public static string ConfirmSaveChanges_s {
            get {
                return ResourceManager.GetString("ConfirmSaveChanges_s", resourceCulture);
            }
        }
        
        public static string ConfirmStrErrSortBlob_s {
            get {
                return ResourceManager.GetString("ConfirmStrErrSortBlob_s", resourceCulture);
            }
        }
        
        public static string ConfirmStrRecursiveModel_s {
            get {
                return ResourceManager.GetString("ConfirmStrRecursiveModel_s", resourceCulture);
            }
        }
        
        public static string ConnectFail_s {
            get {
                return ResourceManager.GetString("ConnectFail_s", resourceCulture);
            }
        }
        
        public static string Console_s {
            get {
                return ResourceManager.GetString("Console_s", resourceCulture);
            }
        }
        
        public static string ConstrFail_s {
            get {
                return ResourceManager.GetString("ConstrFail_s", resourceCulture);
            }
        }
        
        public static string Container_s {
            get {
                return ResourceManager.GetString("Container_s", resourceCulture);
            }
        }
        
        public static string Contents_s {
            get {
                return ResourceManager.GetString("Contents_s", resourceCulture);
            }
        }
        
        public static string Context_s {
            get {
                return ResourceManager.GetString("Context_s", resourceCulture);
            }
        }
        
        public static string ContextGotFocusDesc_s {
            get {
                return ResourceManager.GetString("ContextGotFocusDesc_s", resourceCulture);
            }
        }
        
        public static string ContextLostFocusDesc_s {
            get {
                return ResourceManager.GetString("ContextLostFocusDesc_s", resourceCulture);
            }
        }
        
        public static string ContextMenu_s {
            get {
                return ResourceManager.GetString("ContextMenu_s", resourceCulture);
            }
        }
        
        public static string ContextMenuDesc_s {
            get {
                return ResourceManager.GetString("ContextMenuDesc_s", resourceCulture);
            }
        }
        
        public static string Contextpopup_s {
            get {
                return ResourceManager.GetString("Contextpopup_s", resourceCulture);
            }
        }
        
        public static string ContextRemove_s {
            get {
                return ResourceManager.GetString("ContextRemove_s", resourceCulture);
            }
        }
        
        public static string ContextRemoveDesc_s {
            get {
                return ResourceManager.GetString("ContextRemoveDesc_s", resourceCulture);
            }
        }
        
        public static string Control_s {
            get {
                return ResourceManager.GetString("Control_s", resourceCulture);
            }
        }
        
        public static string ControlHitDesc_s {
            get {
                return ResourceManager.GetString("ControlHitDesc_s", resourceCulture);
            }
        }
        
        public static string ControlImage_s {
            get {
                return ResourceManager.GetString("ControlImage_s", resourceCulture);
            }
        }
        
        public static string ControlModifyDesc_s {
            get {
                return ResourceManager.GetString("ControlModifyDesc_s", resourceCulture);
            }
        }
        
        public static string ControlNodeIdParentIdFromCurrentTask_s {
            get {
                return ResourceManager.GetString("ControlNodeIdParentIdFromCurrentTask_s", resourceCulture);
            }
        }
        
        public static string ControlOutsideContainerControlError_s {
            get {
                return ResourceManager.GetString("ControlOutsideContainerControlError_s", resourceCulture);
            }
        }
        
        public static string ControlPlacement_s {
            get {
                return ResourceManager.GetString("ControlPlacement_s", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap controls {
            get {
                object obj = ResourceManager.GetObject("controls", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string Controls_s {
            get {
                return ResourceManager.GetString("Controls_s", resourceCulture);
            }
        }
        
        public static string ConversionWizard_s {
            get {
                return ResourceManager.GetString("ConversionWizard_s", resourceCulture);
            }
        }
        
        public static string ConvertToAngularCaseWarningMsg_s {
            get {
                return ResourceManager.GetString("ConvertToAngularCaseWarningMsg_s", resourceCulture);
            }
        }
        
        public static string Copied_s {
            get {
                return ResourceManager.GetString("Copied_s", resourceCulture);
            }
        }
        
        public static string Copies_s {
            get {
                return ResourceManager.GetString("Copies_s", resourceCulture);
            }
        }
        
        public static string CopiesHelp_s {
            get {
                return ResourceManager.GetString("CopiesHelp_s", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap Copy {
            get {
                object obj = ResourceManager.GetObject("Copy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string Copy_s {
            get {
                return ResourceManager.GetString("Copy_s", resourceCulture);
            }
        }
        
        public static string CopyDesc_s {
            get {
                return ResourceManager.GetString("CopyDesc_s", resourceCulture);
            }
        }
        
        public static string CopyImages_s {
            get {
                return ResourceManager.GetString("CopyImages_s", resourceCulture);
            }
        }
        
        public static string CopyingImages_s {
            get {
                return ResourceManager.GetString("CopyingImages_s", resourceCulture);
            }
        }
        
        public static string CopyPasteErrorAllocationFailed_s {
            get {
                return ResourceManager.GetString("CopyPasteErrorAllocationFailed_s", resourceCulture);
            }
        }
        
        public static string CopyPasteErrorNoControls {
            get {
                return ResourceManager.GetString("CopyPasteErrorNoControls", resourceCulture);
            }
        }
        
        public static string CopyPasteErrorTooLarge_s {
            get {
                return ResourceManager.GetString("CopyPasteErrorTooLarge_s", resourceCulture);
            }
        }
        
        public static string CopyPasteErrorVersionMismatch {
            get {
                return ResourceManager.GetString("CopyPasteErrorVersionMismatch", resourceCulture);
            }
        }
        
        public static string CornerBottomLeft_s {
            get {
                return ResourceManager.GetString("CornerBottomLeft_s", resourceCulture);
            }
        }
        
        public static string CornerBottomRight_s {
            get {
                return ResourceManager.GetString("CornerBottomRight_s", resourceCulture);
            }
        }
        
        public static string CornerTopLeft_s {
            get {
                return ResourceManager.GetString("CornerTopLeft_s", resourceCulture);
            }
        }
        
        public static string CornerTopRight_s {
            get {
                return ResourceManager.GetString("CornerTopRight_s", resourceCulture);
            }
        }
        
        public static string CREATE_CABINET_DESCRIPTION_s {
            get {
                return ResourceManager.GetString("CREATE_CABINET_DESCRIPTION_s", resourceCulture);
            }
        }
        
        public static string Create_s {
            get {
                return ResourceManager.GetString("Create_s", resourceCulture);
            }
        }
        
        public static string CreateCabinetFile_s {
            get {
                return ResourceManager.GetString("CreateCabinetFile_s", resourceCulture);
            }
        }
        
        public static string CreateChildDesc_s {
            get {
                return ResourceManager.GetString("CreateChildDesc_s", resourceCulture);
            }
        }
        
        public static string CreateHandlerforEvent_s {
            get {
                return ResourceManager.GetString("CreateHandlerforEvent_s", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap CreateHeaderBefore {
            get {
                object obj = ResourceManager.GetObject("CreateHeaderBefore", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap CreateHeaderLine {
            get {
                object obj = ResourceManager.GetObject("CreateHeaderLine", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string CreateInDb_s {
            get {
                return ResourceManager.GetString("CreateInDb_s", resourceCulture);
            }
        }
        
        public static string CreateInDbHelp_s {
            get {
                return ResourceManager.GetString("CreateInDbHelp_s", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap CreateLine {
            get {
                object obj = ResourceManager.GetObject("CreateLine", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string CreateLineAboveDesc_s {
            get {
                return ResourceManager.GetString("CreateLineAboveDesc_s", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap CreateLineBefore {
            get {
                object obj = ResourceManager.GetObject("CreateLineBefore", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string CreateLineDesc_s {
            get {
                return ResourceManager.GetString("CreateLineDesc_s", resourceCulture);
            }
        }
        
        public static string CreateLogicunit_s {
            get {
                return ResourceManager.GetString("CreateLogicunit_s", resourceCulture);
            }
        }
        
        public static string CreateNewProject_s {
            get {
                return ResourceManager.GetString("CreateNewProject_s", resourceCulture);
            }
        }
        
        public static string CreateRecordsDesc_s {
            get {
                return ResourceManager.GetString("CreateRecordsDesc_s", resourceCulture);
            }
        }
        
        public static string CreateRouteMap_s {
            get {
                return ResourceManager.GetString("CreateRouteMap_s", resourceCulture);
            }
        }
        
        public static string CreateRoutingFromMenu_s {
            get {
                return ResourceManager.GetString("CreateRoutingFromMenu_s", resourceCulture);
            }
        }
        
        public static string Creline_s {
            get {
                return ResourceManager.GetString("Creline_s", resourceCulture);
            }
        }
        
        public static string CreLineAbove_s {
            get {
                return ResourceManager.GetString("CreLineAbove_s", resourceCulture);
            }
        }
        
        public static string CrfFrtxtDataSourceName_s {
            get {
                return ResourceManager.GetString("CrfFrtxtDataSourceName_s", resourceCulture);
            }
        }
        
        public static string CrfFrtxtSplitterTk_s {
            get {
                return ResourceManager.GetString("CrfFrtxtSplitterTk_s", resourceCulture);
            }
        }
        
        public static string CrfStrArguments_s {
            get {
                return ResourceManager.GetString("CrfStrArguments_s", resourceCulture);
            }
        }
        
        public static string CrfStrCustomProperties_s {
            get {
                return ResourceManager.GetString("CrfStrCustomProperties_s", resourceCulture);
            }
        }
        
        public static string CrfStrCustomValidators_s {
            get {
                return ResourceManager.GetString("CrfStrCustomValidators_s", resourceCulture);
            }
        }
        
        public static string CrfStrDestFrame_s {
            get {
                return ResourceManager.GetString("CrfStrDestFrame_s", resourceCulture);
            }
        }
        
        public static string CrfStrInit_s {
            get {
                return ResourceManager.GetString("CrfStrInit_s", resourceCulture);
            }
        }
        
        public static string CrfStrName_s {
            get {
                return ResourceManager.GetString("CrfStrName_s", resourceCulture);
            }
        }
        
        public static string CrfStrSort_s {
            get {
                return ResourceManager.GetString("CrfStrSort_s", resourceCulture);
            }
        }
        
        public static string Critical_s {
            get {
                return ResourceManager.GetString("Critical_s", resourceCulture);
            }
        }
        
        public static string CRR_s {
            get {
                return ResourceManager.GetString("CRR_s", resourceCulture);
            }
        }
        
        public static string CrrDotnetAlias_s {
            get {
                return ResourceManager.GetString("CrrDotnetAlias_s", resourceCulture);
            }
        }
        
        public static string CstioStrErr3_s {
            get {
                return ResourceManager.GetString("CstioStrErr3_s", resourceCulture);
            }
        }
        
        public static string CstioStrErr4_s {
            get {
                return ResourceManager.GetString("CstioStrErr4_s", resourceCulture);
            }
        }
        
        public static string CtlInfoNuls_s {
            get {
                return ResourceManager.GetString("CtlInfoNuls_s", resourceCulture);
            }
        }
        
        public static string CtlInfoPpd_s {
            get {
                return ResourceManager.GetString("CtlInfoPpd_s", resourceCulture);
            }
        }
        
        public static string CtrlBrowserCheckbox_FullName_s {
            get {
                return ResourceManager.GetString("CtrlBrowserCheckbox_FullName_s", resourceCulture);
            }
        }
        
        public static string CtrlBrowserCheckbox_s {
            get {
                return ResourceManager.GetString("CtrlBrowserCheckbox_s", resourceCulture);
            }
        }
        
        public static string CtrlBrowserCombobox_FullName_s {
            get {
                return ResourceManager.GetString("CtrlBrowserCombobox_FullName_s", resourceCulture);
            }
        }
        
        public static string CtrlBrowserCombobox_s {
            get {
                return ResourceManager.GetString("CtrlBrowserCombobox_s", resourceCulture);
            }
        }
        
        public static string CtrlBrowserEdit_FullName_s {
            get {
                return ResourceManager.GetString("CtrlBrowserEdit_FullName_s", resourceCulture);
            }
        }
        
        public static string CtrlBrowserEdit_s {
            get {
                return ResourceManager.GetString("CtrlBrowserEdit_s", resourceCulture);
            }
        }
        
        public static string CtrlBrowserHyperText_FullName_s {
            get {
                return ResourceManager.GetString("CtrlBrowserHyperText_FullName_s", resourceCulture);
            }
        }
        
        public static string CtrlBrowserHyperText_s {
            get {
                return ResourceManager.GetString("CtrlBrowserHyperText_s", resourceCulture);
            }
        }
        
        public static string CtrlBrowserIframe_FullName_s {
            get {
                return ResourceManager.GetString("CtrlBrowserIframe_FullName_s", resourceCulture);
            }
        }
        
        public static string CtrlBrowserIframe_s {
            get {
                return ResourceManager.GetString("CtrlBrowserIframe_s", resourceCulture);
            }
        }
        
        public static string CtrlBrowserImage_FullName_s {
            get {
                return ResourceManager.GetString("CtrlBrowserImage_FullName_s", resourceCulture);
            }
        }
        
        public static string CtrlBrowserImage_s {
            get {
                return ResourceManager.GetString("CtrlBrowserImage_s", resourceCulture);
            }
        }
        
        public static string CtrlBrowserListbox_FullName_s {
            get {
                return ResourceManager.GetString("CtrlBrowserListbox_FullName_s", resourceCulture);
            }
        }
        
        public static string CtrlBrowserListbox_s {
            get {
                return ResourceManager.GetString("CtrlBrowserListbox_s", resourceCulture);
            }
        }
        
        public static string CtrlBrowserOpaque_FullName_s {
            get {
                return ResourceManager.GetString("CtrlBrowserOpaque_FullName_s", resourceCulture);
            }
        }
        
        public static string CtrlBrowserOpaque_s {
            get {
                return ResourceManager.GetString("CtrlBrowserOpaque_s", resourceCulture);
            }
        }
        
        public static string CtrlBrowserPushButton_FullName_s {
            get {
                return ResourceManager.GetString("CtrlBrowserPushButton_FullName_s", resourceCulture);
            }
        }
        
        public static string CtrlBrowserPushButton_s {
            get {
                return ResourceManager.GetString("CtrlBrowserPushButton_s", resourceCulture);
            }
        }
        
        public static string CtrlBrowserRadio_FullName_s {
            get {
                return ResourceManager.GetString("CtrlBrowserRadio_FullName_s", resourceCulture);
            }
        }
        
        public static string CtrlBrowserRadio_s {
            get {
                return ResourceManager.GetString("CtrlBrowserRadio_s", resourceCulture);
            }
        }
        
        public static string CtrlBrowserSubform_FullName_s {
            get {
                return ResourceManager.GetString("CtrlBrowserSubform_FullName_s", resourceCulture);
            }
        }
        
        public static string CtrlBrowserSubform_s {
            get {
                return ResourceManager.GetString("CtrlBrowserSubform_s", resourceCulture);
            }
        }
        
        public static string CtrlBrowserTable_FullName_s {
            get {
                return ResourceManager.GetString("CtrlBrowserTable_FullName_s", resourceCulture);
            }
        }
        
        public static string CtrlBrowserTable_s {
            get {
                return ResourceManager.GetString("CtrlBrowserTable_s", resourceCulture);
            }
        }
        
        public static string CtrlFramesetFrame_FullName_s {
            get {
                return ResourceManager.GetString("CtrlFramesetFrame_FullName_s", resourceCulture);
            }
        }
        
        public static string CtrlFramesetFrame_s {
            get {
                return ResourceManager.GetString("CtrlFramesetFrame_s", resourceCulture);
            }
        }
        
        public static string CtrlGui0Activex_s {
            get {
                return ResourceManager.GetString("CtrlGui0Activex_s", resourceCulture);
            }
        }
        
        public static string CtrlGui0Browser_FullName_s {
            get {
                return ResourceManager.GetString("CtrlGui0Browser_FullName_s", resourceCulture);
            }
        }
        
        public static string CtrlGui0Browser_s {
            get {
                return ResourceManager.GetString("CtrlGui0Browser_s", resourceCulture);
            }
        }
        
        public static string CtrlGui0Checkbox_FullName_s {
            get {
                return ResourceManager.GetString("CtrlGui0Checkbox_FullName_s", resourceCulture);
            }
        }
        
        public static string CtrlGui0Checkbox_s {
            get {
                return ResourceManager.GetString("CtrlGui0Checkbox_s", resourceCulture);
            }
        }
        
        public static string CtrlGui0Column_FullName_s {
            get {
                return ResourceManager.GetString("CtrlGui0Column_FullName_s", resourceCulture);
            }
        }
        
        public static string CtrlGui0Column_s {
            get {
                return ResourceManager.GetString("CtrlGui0Column_s", resourceCulture);
            }
        }
        
        public static string CtrlGui0Combobox_FullName_s {
            get {
                return ResourceManager.GetString("CtrlGui0Combobox_FullName_s", resourceCulture);
            }
        }
    }
}
