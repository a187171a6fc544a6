namespace TorriMex.Studio.Properties {
    public partial class Resources {
        
        public static string RowsAffected_s {
            get {
                return ResourceManager.GetString("RowsAffected_s", resourceCulture);
            }
        }
        
        public static string RowsHelp_s {
            get {
                return ResourceManager.GetString("RowsHelp_s", resourceCulture);
            }
        }
        
        public static string RtClearval_s {
            get {
                return ResourceManager.GetString("RtClearval_s", resourceCulture);
            }
        }
        
        public static string RtClearvals_s {
            get {
                return ResourceManager.GetString("RtClearvals_s", resourceCulture);
            }
        }
        
        public static string RtColumnClick_s {
            get {
                return ResourceManager.GetString("RtColumnClick_s", resourceCulture);
            }
        }
        
        public static string RtCopyfld_s {
            get {
                return ResourceManager.GetString("RtCopyfld_s", resourceCulture);
            }
        }
        
        public static string RtCtxGotFocus_s {
            get {
                return ResourceManager.GetString("RtCtxGotFocus_s", resourceCulture);
            }
        }
        
        public static string RtCtxLostFocus_s {
            get {
                return ResourceManager.GetString("RtCtxLostFocus_s", resourceCulture);
            }
        }
        
        public static string RtDefexp_s {
            get {
                return ResourceManager.GetString("RtDefexp_s", resourceCulture);
            }
        }
        
        public static string RtDumpEnvironment_s {
            get {
                return ResourceManager.GetString("RtDumpEnvironment_s", resourceCulture);
            }
        }
        
        public static string RtDumpEnvironmentDesc_s {
            get {
                return ResourceManager.GetString("RtDumpEnvironmentDesc_s", resourceCulture);
            }
        }
        
        public static string RtEdtNull_s {
            get {
                return ResourceManager.GetString("RtEdtNull_s", resourceCulture);
            }
        }
        
        public static string RtFromvals_s {
            get {
                return ResourceManager.GetString("RtFromvals_s", resourceCulture);
            }
        }
        
        public static string RtIndexChange_s {
            get {
                return ResourceManager.GetString("RtIndexChange_s", resourceCulture);
            }
        }
        
        public static string RtoCreate_s {
            get {
                return ResourceManager.GetString("RtoCreate_s", resourceCulture);
            }
        }
        
        public static string RtoFiles_s {
            get {
                return ResourceManager.GetString("RtoFiles_s", resourceCulture);
            }
        }
        
        public static string RtoKey_s {
            get {
                return ResourceManager.GetString("RtoKey_s", resourceCulture);
            }
        }
        
        public static string RtoLocate_s {
            get {
                return ResourceManager.GetString("RtoLocate_s", resourceCulture);
            }
        }
        
        public static string RtoModify_s {
            get {
                return ResourceManager.GetString("RtoModify_s", resourceCulture);
            }
        }
        
        public static string RtoPrintData_s {
            get {
                return ResourceManager.GetString("RtoPrintData_s", resourceCulture);
            }
        }
        
        public static string RtoQuery_s {
            get {
                return ResourceManager.GetString("RtoQuery_s", resourceCulture);
            }
        }
        
        public static string RtoRange_s {
            get {
                return ResourceManager.GetString("RtoRange_s", resourceCulture);
            }
        }
        
        public static string RtoSearch_s {
            get {
                return ResourceManager.GetString("RtoSearch_s", resourceCulture);
            }
        }
        
        public static string RtoSort_s {
            get {
                return ResourceManager.GetString("RtoSort_s", resourceCulture);
            }
        }
        
        public static string RtQuit_s {
            get {
                return ResourceManager.GetString("RtQuit_s", resourceCulture);
            }
        }
        
        public static string RtRefreshRecord_s {
            get {
                return ResourceManager.GetString("RtRefreshRecord_s", resourceCulture);
            }
        }
        
        public static string RtRefreshScreen_s {
            get {
                return ResourceManager.GetString("RtRefreshScreen_s", resourceCulture);
            }
        }
        
        public static string RtRefreshView_s {
            get {
                return ResourceManager.GetString("RtRefreshView_s", resourceCulture);
            }
        }
        
        public static string RtSearchExecAllowed_s {
            get {
                return ResourceManager.GetString("RtSearchExecAllowed_s", resourceCulture);
            }
        }
        
        public static string RtStrModeNotallowed_s {
            get {
                return ResourceManager.GetString("RtStrModeNotallowed_s", resourceCulture);
            }
        }
        
        public static string RtTovals_s {
            get {
                return ResourceManager.GetString("RtTovals_s", resourceCulture);
            }
        }
        
        public static string RtWindow_s {
            get {
                return ResourceManager.GetString("RtWindow_s", resourceCulture);
            }
        }
        
        public static string Runtime_s {
            get {
                return ResourceManager.GetString("Runtime_s", resourceCulture);
            }
        }
        
        public static string SameWorkspaceWebsiteNameNotAllowed_s {
            get {
                return ResourceManager.GetString("SameWorkspaceWebsiteNameNotAllowed_s", resourceCulture);
            }
        }
        
        public static string Sample_s {
            get {
                return ResourceManager.GetString("Sample_s", resourceCulture);
            }
        }
        
        public static string Sample_with_colon_s {
            get {
                return ResourceManager.GetString("Sample_with_colon_s", resourceCulture);
            }
        }
        
        public static string Save_s {
            get {
                return ResourceManager.GetString("Save_s", resourceCulture);
            }
        }
        
        public static string SaveAsCabinet_s {
            get {
                return ResourceManager.GetString("SaveAsCabinet_s", resourceCulture);
            }
        }
        
        public static string SaveCrf1_s {
            get {
                return ResourceManager.GetString("SaveCrf1_s", resourceCulture);
            }
        }
        
        public static string SaveData_s {
            get {
                return ResourceManager.GetString("SaveData_s", resourceCulture);
            }
        }
        
        public static string SaveExportTo_s {
            get {
                return ResourceManager.GetString("SaveExportTo_s", resourceCulture);
            }
        }
        
        public static string ScaleFill_s {
            get {
                return ResourceManager.GetString("ScaleFill_s", resourceCulture);
            }
        }
        
        public static string ScaleFit_s {
            get {
                return ResourceManager.GetString("ScaleFit_s", resourceCulture);
            }
        }
        
        public static string Scope_s {
            get {
                return ResourceManager.GetString("Scope_s", resourceCulture);
            }
        }
        
        public static string ScopeSubTree_s {
            get {
                return ResourceManager.GetString("ScopeSubTree_s", resourceCulture);
            }
        }
        
        public static string Screen_s {
            get {
                return ResourceManager.GetString("Screen_s", resourceCulture);
            }
        }
        
        public static string ScreenRefreshDesc_s {
            get {
                return ResourceManager.GetString("ScreenRefreshDesc_s", resourceCulture);
            }
        }
        
        public static string Sdi_s {
            get {
                return ResourceManager.GetString("Sdi_s", resourceCulture);
            }
        }
        
        public static string SdiGroup_s {
            get {
                return ResourceManager.GetString("SdiGroup_s", resourceCulture);
            }
        }
        
        public static string Search_s {
            get {
                return ResourceManager.GetString("Search_s", resourceCulture);
            }
        }
        
        public static string SearchAndReloadRelatedViews_s {
            get {
                return ResourceManager.GetString("SearchAndReloadRelatedViews_s", resourceCulture);
            }
        }
        
        public static string Security_s {
            get {
                return ResourceManager.GetString("Security_s", resourceCulture);
            }
        }
        
        public static string SegtabStrBad_s {
            get {
                return ResourceManager.GetString("SegtabStrBad_s", resourceCulture);
            }
        }
        
        public static string SegtabStrDatetimeBad_s {
            get {
                return ResourceManager.GetString("SegtabStrDatetimeBad_s", resourceCulture);
            }
        }
        
        public static string SegtabStrDupSeg_s {
            get {
                return ResourceManager.GetString("SegtabStrDupSeg_s", resourceCulture);
            }
        }
        
        public static string SegtabStrFld_s {
            get {
                return ResourceManager.GetString("SegtabStrFld_s", resourceCulture);
            }
        }
        
        public static string SegtabStrFldStr_s {
            get {
                return ResourceManager.GetString("SegtabStrFldStr_s", resourceCulture);
            }
        }
        
        public static string SegtabStrFldUnicode_s {
            get {
                return ResourceManager.GetString("SegtabStrFldUnicode_s", resourceCulture);
            }
        }
        
        public static string SegtabStrLong_s {
            get {
                return ResourceManager.GetString("SegtabStrLong_s", resourceCulture);
            }
        }
        
        public static string SegtabStrMemo_s {
            get {
                return ResourceManager.GetString("SegtabStrMemo_s", resourceCulture);
            }
        }
        
        public static string SegtabStrMustContig_s {
            get {
                return ResourceManager.GetString("SegtabStrMustContig_s", resourceCulture);
            }
        }
        
        public static string SegtabStrNullInPrimary_s {
            get {
                return ResourceManager.GetString("SegtabStrNullInPrimary_s", resourceCulture);
            }
        }
        
        public static string SegtabStrNulNotAllow_s {
            get {
                return ResourceManager.GetString("SegtabStrNulNotAllow_s", resourceCulture);
            }
        }
        
        public static string SegtabStrPrimaryMod_s {
            get {
                return ResourceManager.GetString("SegtabStrPrimaryMod_s", resourceCulture);
            }
        }
        
        public static string SegtabStrSegFldLen_s {
            get {
                return ResourceManager.GetString("SegtabStrSegFldLen_s", resourceCulture);
            }
        }
        
        public static string SelApp_s {
            get {
                return ResourceManager.GetString("SelApp_s", resourceCulture);
            }
        }
        
        public static string Select_s {
            get {
                return ResourceManager.GetString("Select_s", resourceCulture);
            }
        }
        
        public static string SelectAll_s {
            get {
                return ResourceManager.GetString("SelectAll_s", resourceCulture);
            }
        }
        
        public static string SelectAllDataSourcesPickListTitle_s {
            get {
                return ResourceManager.GetString("SelectAllDataSourcesPickListTitle_s", resourceCulture);
            }
        }
        
        public static string SelectAllDesc_s {
            get {
                return ResourceManager.GetString("SelectAllDesc_s", resourceCulture);
            }
        }
        
        public static string SelectAllModelsPickListTitle_s {
            get {
                return ResourceManager.GetString("SelectAllModelsPickListTitle_s", resourceCulture);
            }
        }
        
        public static string SelectAllProgramsPickListTitle_s {
            get {
                return ResourceManager.GetString("SelectAllProgramsPickListTitle_s", resourceCulture);
            }
        }
        
        public static string SelectCancelToRevert_s {
            get {
                return ResourceManager.GetString("SelectCancelToRevert_s", resourceCulture);
            }
        }
        
        public static string SelectComponentPickListTitle_s {
            get {
                return ResourceManager.GetString("SelectComponentPickListTitle_s", resourceCulture);
            }
        }
        
        public static string SelectControlsPickListTitle_s {
            get {
                return ResourceManager.GetString("SelectControlsPickListTitle_s", resourceCulture);
            }
        }
        
        public static string SelectCRR_s {
            get {
                return ResourceManager.GetString("SelectCRR_s", resourceCulture);
            }
        }
        
        public static string SelectDatabase_s {
            get {
                return ResourceManager.GetString("SelectDatabase_s", resourceCulture);
            }
        }
        
        public static string SelectDatasourceColumnsDialogTitle_s {
            get {
                return ResourceManager.GetString("SelectDatasourceColumnsDialogTitle_s", resourceCulture);
            }
        }
        
        public static string SelectDatasourceKeyPickListTitle_s {
            get {
                return ResourceManager.GetString("SelectDatasourceKeyPickListTitle_s", resourceCulture);
            }
        }
        
        public static string SelectDataSourcePickListTitle_s {
            get {
                return ResourceManager.GetString("SelectDataSourcePickListTitle_s", resourceCulture);
            }
        }
        
        public static string SelectDesc_s {
            get {
                return ResourceManager.GetString("SelectDesc_s", resourceCulture);
            }
        }
        
        public static string SelectDirectory_s {
            get {
                return ResourceManager.GetString("SelectDirectory_s", resourceCulture);
            }
        }
        
        public static string SelectDisplayForm_s {
            get {
                return ResourceManager.GetString("SelectDisplayForm_s", resourceCulture);
            }
        }
        
        public static string Selected_s {
            get {
                return ResourceManager.GetString("Selected_s", resourceCulture);
            }
        }
        
        public static string SelectedProgramsList_s {
            get {
                return ResourceManager.GetString("SelectedProgramsList_s", resourceCulture);
            }
        }
        
        public static string SelectExpression_s {
            get {
                return ResourceManager.GetString("SelectExpression_s", resourceCulture);
            }
        }
        
        public static string SelectForeignKey_s {
            get {
                return ResourceManager.GetString("SelectForeignKey_s", resourceCulture);
            }
        }
        
        public static string SelectHelpPickListTitle_s {
            get {
                return ResourceManager.GetString("SelectHelpPickListTitle_s", resourceCulture);
            }
        }
        
        public static string SelectMenuPickListTitle_s {
            get {
                return ResourceManager.GetString("SelectMenuPickListTitle_s", resourceCulture);
            }
        }
        
        public static string SelectModelsPickListTitle_s {
            get {
                return ResourceManager.GetString("SelectModelsPickListTitle_s", resourceCulture);
            }
        }
        
        public static string SelectNewTags_s {
            get {
                return ResourceManager.GetString("SelectNewTags_s", resourceCulture);
            }
        }
        
        public static string SelectProgramPickListTitle_s {
            get {
                return ResourceManager.GetString("SelectProgramPickListTitle_s", resourceCulture);
            }
        }
        
        public static string SelectRightPickListTitle_s {
            get {
                return ResourceManager.GetString("SelectRightPickListTitle_s", resourceCulture);
            }
        }
        
        public static string SelectRights_s {
            get {
                return ResourceManager.GetString("SelectRights_s", resourceCulture);
            }
        }
        
        public static string SelectService_s {
            get {
                return ResourceManager.GetString("SelectService_s", resourceCulture);
            }
        }
        
        public static string SelectVariable_s {
            get {
                return ResourceManager.GetString("SelectVariable_s", resourceCulture);
            }
        }
        
        public static string Server_s {
            get {
                return ResourceManager.GetString("Server_s", resourceCulture);
            }
        }
        
        public static string ServerTermination_s {
            get {
                return ResourceManager.GetString("ServerTermination_s", resourceCulture);
            }
        }
        
        public static string ServerTerminationDesc_s {
            get {
                return ResourceManager.GetString("ServerTerminationDesc_s", resourceCulture);
            }
        }
        
        public static string Service_s {
            get {
                return ResourceManager.GetString("Service_s", resourceCulture);
            }
        }
        
        public static string Setcontents_s {
            get {
                return ResourceManager.GetString("Setcontents_s", resourceCulture);
            }
        }
        
        public static string SetFormText_s {
            get {
                return ResourceManager.GetString("SetFormText_s", resourceCulture);
            }
        }
        
        public static string SetProp_s {
            get {
                return ResourceManager.GetString("SetProp_s", resourceCulture);
            }
        }
        
        public static string Settings_s {
            get {
                return ResourceManager.GetString("Settings_s", resourceCulture);
            }
        }
        
        public static string SettoNULLDesc_s {
            get {
                return ResourceManager.GetString("SettoNULLDesc_s", resourceCulture);
            }
        }
        
        public static string Shape_s {
            get {
                return ResourceManager.GetString("Shape_s", resourceCulture);
            }
        }
        
        public static string ShelltoOSDesc_s {
            get {
                return ResourceManager.GetString("ShelltoOSDesc_s", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap shortcuts {
            get {
                object obj = ResourceManager.GetObject("shortcuts", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string Shortcuts_s {
            get {
                return ResourceManager.GetString("Shortcuts_s", resourceCulture);
            }
        }
        
        public static string ShowComments_s {
            get {
                return ResourceManager.GetString("ShowComments_s", resourceCulture);
            }
        }
        
        public static string ShowMonitor_s {
            get {
                return ResourceManager.GetString("ShowMonitor_s", resourceCulture);
            }
        }
        
        public static string ShowSimple_s {
            get {
                return ResourceManager.GetString("ShowSimple_s", resourceCulture);
            }
        }
        
        public static string Single_s {
            get {
                return ResourceManager.GetString("Single_s", resourceCulture);
            }
        }
        
        public static string SiteLocation_s {
            get {
                return ResourceManager.GetString("SiteLocation_s", resourceCulture);
            }
        }
        
        public static string Size_s {
            get {
                return ResourceManager.GetString("Size_s", resourceCulture);
            }
        }
        
        public static string Skip_s {
            get {
                return ResourceManager.GetString("Skip_s", resourceCulture);
            }
        }
        
        public static string SldStrBadRng_s {
            get {
                return ResourceManager.GetString("SldStrBadRng_s", resourceCulture);
            }
        }
        
        public static string SldStrBadStep_s {
            get {
                return ResourceManager.GetString("SldStrBadStep_s", resourceCulture);
            }
        }
        
        public static string SldStrNoRng_s {
            get {
                return ResourceManager.GetString("SldStrNoRng_s", resourceCulture);
            }
        }
        
        public static string Sort_s {
            get {
                return ResourceManager.GetString("Sort_s", resourceCulture);
            }
        }
        
        public static string SortRecordsDesc_s {
            get {
                return ResourceManager.GetString("SortRecordsDesc_s", resourceCulture);
            }
        }
        
        public static string SortType_s {
            get {
                return ResourceManager.GetString("SortType_s", resourceCulture);
            }
        }
        
        public static string SourceFileName_s {
            get {
                return ResourceManager.GetString("SourceFileName_s", resourceCulture);
            }
        }
        
        public static string SourceImagesFolderDialogDescription_s {
            get {
                return ResourceManager.GetString("SourceImagesFolderDialogDescription_s", resourceCulture);
            }
        }
        
        public static string SqlFilTab_s {
            get {
                return ResourceManager.GetString("SqlFilTab_s", resourceCulture);
            }
        }
        
        public static string SqlFldTab_s {
            get {
                return ResourceManager.GetString("SqlFldTab_s", resourceCulture);
            }
        }
        
        public static string SqlFlipTab_s {
            get {
                return ResourceManager.GetString("SqlFlipTab_s", resourceCulture);
            }
        }
        
        public static string SqlFormAsst_s {
            get {
                return ResourceManager.GetString("SqlFormAsst_s", resourceCulture);
            }
        }
        
        public static string SqlFormDbErr_s {
            get {
                return ResourceManager.GetString("SqlFormDbErr_s", resourceCulture);
            }
        }
        
        public static string SqlFormInpargsErr_s {
            get {
                return ResourceManager.GetString("SqlFormInpargsErr_s", resourceCulture);
            }
        }
        
        public static string SqlFormNoTransErr_s {
            get {
                return ResourceManager.GetString("SqlFormNoTransErr_s", resourceCulture);
            }
        }
        
        public static string SqlFormStrNoSort_s {
            get {
                return ResourceManager.GetString("SqlFormStrNoSort_s", resourceCulture);
            }
        }
        
        public static string SqlKwdTab_s {
            get {
                return ResourceManager.GetString("SqlKwdTab_s", resourceCulture);
            }
        }
        
        public static string SqlOprTab_s {
            get {
                return ResourceManager.GetString("SqlOprTab_s", resourceCulture);
            }
        }
        
        public static string SrngtabErrIllegalNoQuote_s {
            get {
                return ResourceManager.GetString("SrngtabErrIllegalNoQuote_s", resourceCulture);
            }
        }
        
        public static string SrngtabErrIllegalVar_s {
            get {
                return ResourceManager.GetString("SrngtabErrIllegalVar_s", resourceCulture);
            }
        }
        
        public static string SrngtabErrIllegalVarType_s {
            get {
                return ResourceManager.GetString("SrngtabErrIllegalVarType_s", resourceCulture);
            }
        }
        
        public static string SrngtabErrInvalidVar_s {
            get {
                return ResourceManager.GetString("SrngtabErrInvalidVar_s", resourceCulture);
            }
        }
        
        public static string SrngtabErrOnResident_s {
            get {
                return ResourceManager.GetString("SrngtabErrOnResident_s", resourceCulture);
            }
        }
        
        public static string Standard_s {
            get {
                return ResourceManager.GetString("Standard_s", resourceCulture);
            }
        }
        
        public static string StartupProgram_s {
            get {
                return ResourceManager.GetString("StartupProgram_s", resourceCulture);
            }
        }
        
        public static string Static_s {
            get {
                return ResourceManager.GetString("Static_s", resourceCulture);
            }
        }
        
        public static string StaticType_s {
            get {
                return ResourceManager.GetString("StaticType_s", resourceCulture);
            }
        }
        
        public static string Status_s {
            get {
                return ResourceManager.GetString("Status_s", resourceCulture);
            }
        }
        
        public static string Step_s {
            get {
                return ResourceManager.GetString("Step_s", resourceCulture);
            }
        }
        
        public static string STR_DBHTAB_EXTERNAL_USE_s {
            get {
                return ResourceManager.GetString("STR_DBHTAB_EXTERNAL_USE_s", resourceCulture);
            }
        }
        
        public static string STR_DN_ALREADY_LOADED_s {
            get {
                return ResourceManager.GetString("STR_DN_ALREADY_LOADED_s", resourceCulture);
            }
        }
        
        public static string STR_DN_ERR_ALREADY_DEFINED {
            get {
                return ResourceManager.GetString("STR_DN_ERR_ALREADY_DEFINED", resourceCulture);
            }
        }
        
        public static string STR_DN_EXCEPTION_s {
            get {
                return ResourceManager.GetString("STR_DN_EXCEPTION_s", resourceCulture);
            }
        }
        
        public static string STR_DN_LOAD_FAILED_s {
            get {
                return ResourceManager.GetString("STR_DN_LOAD_FAILED_s", resourceCulture);
            }
        }
        
        public static string STR_DN_SELDANEX_FAIL_s {
            get {
                return ResourceManager.GetString("STR_DN_SELDANEX_FAIL_s", resourceCulture);
            }
        }
        
        public static string STR_GARTANIACOMP_BUILD_OLDER_VERSION_s {
            get {
                return ResourceManager.GetString("STR_GARTANIACOMP_BUILD_OLDER_VERSION_s", resourceCulture);
            }
        }
        
        public static string STR_GARTANIACOMP_LOAD_FAILED_s {
            get {
                return ResourceManager.GetString("STR_GARTANIACOMP_LOAD_FAILED_s", resourceCulture);
            }
        }
        
        public static string STR_MAIN_PRG_DELETE_s {
            get {
                return ResourceManager.GetString("STR_MAIN_PRG_DELETE_s", resourceCulture);
            }
        }
        
        public static string Strategies_s {
            get {
                return ResourceManager.GetString("Strategies_s", resourceCulture);
            }
        }
        
        public static string StrBadName_s {
            get {
                return ResourceManager.GetString("StrBadName_s", resourceCulture);
            }
        }
        
        public static string StrCabinetFileName_s {
            get {
                return ResourceManager.GetString("StrCabinetFileName_s", resourceCulture);
            }
        }
        
        public static string StrErrCanNotAttachedToData_s {
            get {
                return ResourceManager.GetString("StrErrCanNotAttachedToData_s", resourceCulture);
            }
        }
        
        public static string StrErrControlChangeForBrowser_s {
            get {
                return ResourceManager.GetString("StrErrControlChangeForBrowser_s", resourceCulture);
            }
        }
        
        public static string StrErrFormNameValidationFirstChar_s {
            get {
                return ResourceManager.GetString("StrErrFormNameValidationFirstChar_s", resourceCulture);
            }
        }
        
        public static string StrErrFormNameValidationIllegalChars_s {
            get {
                return ResourceManager.GetString("StrErrFormNameValidationIllegalChars_s", resourceCulture);
            }
        }
        
        public static string StrErrMix_s {
            get {
                return ResourceManager.GetString("StrErrMix_s", resourceCulture);
            }
        }
        
        public static string StrErrNameEmpty_s {
            get {
                return ResourceManager.GetString("StrErrNameEmpty_s", resourceCulture);
            }
        }
        
        public static string StrErrNameMustBeUniuqe_s {
            get {
                return ResourceManager.GetString("StrErrNameMustBeUniuqe_s", resourceCulture);
            }
        }
        
        public static string StrErrNameValidationFirstChars_s {
            get {
                return ResourceManager.GetString("StrErrNameValidationFirstChars_s", resourceCulture);
            }
        }
        
        public static string StrErrNameValidationIllegalChars_s {
            get {
                return ResourceManager.GetString("StrErrNameValidationIllegalChars_s", resourceCulture);
            }
        }
        
        public static string StrErrPrgNotExternal_s {
            get {
                return ResourceManager.GetString("StrErrPrgNotExternal_s", resourceCulture);
            }
        }
        
        public static string StrErrRngNotMatchAttribute_s {
            get {
                return ResourceManager.GetString("StrErrRngNotMatchAttribute_s", resourceCulture);
            }
        }
        
        public static string StrErrTime_s {
            get {
                return ResourceManager.GetString("StrErrTime_s", resourceCulture);
            }
        }
        
        public static string StrHelpFile_s {
            get {
                return ResourceManager.GetString("StrHelpFile_s", resourceCulture);
            }
        }
        
        public static string StrHelpKey_s {
            get {
                return ResourceManager.GetString("StrHelpKey_s", resourceCulture);
            }
        }
        
        public static string String_1 {
            get {
                return ResourceManager.GetString("String_1", resourceCulture);
            }
        }
        
        public static string String_s {
            get {
                return ResourceManager.GetString("String_s", resourceCulture);
            }
        }
        
        public static string StrLoadImmediate_s {
            get {
                return ResourceManager.GetString("StrLoadImmediate_s", resourceCulture);
            }
        }
        
        public static string StrPrgDbErr_s {
            get {
                return ResourceManager.GetString("StrPrgDbErr_s", resourceCulture);
            }
        }
        
        public static string StrProjectFileName_s {
            get {
                return ResourceManager.GetString("StrProjectFileName_s", resourceCulture);
            }
        }
        
        public static string StrPropAccessibilityText_s {
            get {
                return ResourceManager.GetString("StrPropAccessibilityText_s", resourceCulture);
            }
        }
        
        public static string StrPropActionBarMenu_s {
            get {
                return ResourceManager.GetString("StrPropActionBarMenu_s", resourceCulture);
            }
        }
        
        public static string StrPropAdditionalInformation_s {
            get {
                return ResourceManager.GetString("StrPropAdditionalInformation_s", resourceCulture);
            }
        }
        
        public static string StrPropAllowSuggestions_s {
            get {
                return ResourceManager.GetString("StrPropAllowSuggestions_s", resourceCulture);
            }
        }
        
        public static string StrPropBorderColor_s {
            get {
                return ResourceManager.GetString("StrPropBorderColor_s", resourceCulture);
            }
        }
        
        public static string StrPropBorderFocusColor_s {
            get {
                return ResourceManager.GetString("StrPropBorderFocusColor_s", resourceCulture);
            }
        }
        
        public static string StrPropBorderFocusWidth_s {
            get {
                return ResourceManager.GetString("StrPropBorderFocusWidth_s", resourceCulture);
            }
        }
        
        public static string StrPropBorderWidth_s {
            get {
                return ResourceManager.GetString("StrPropBorderWidth_s", resourceCulture);
            }
        }
        
        public static string StrPropCornerRadius_s {
            get {
                return ResourceManager.GetString("StrPropCornerRadius_s", resourceCulture);
            }
        }
        
        public static string StrPropCulture_s {
            get {
                return ResourceManager.GetString("StrPropCulture_s", resourceCulture);
            }
        }
        
        public static string StrPropDescription_s {
            get {
                return ResourceManager.GetString("StrPropDescription_s", resourceCulture);
            }
        }
        
        public static string StrPropDividerColor_s {
            get {
                return ResourceManager.GetString("StrPropDividerColor_s", resourceCulture);
            }
        }
        
        public static string StrPropEnterAnimation_s {
            get {
                return ResourceManager.GetString("StrPropEnterAnimation_s", resourceCulture);
            }
        }
        
        public static string StrPropExitAnimation_s {
            get {
                return ResourceManager.GetString("StrPropExitAnimation_s", resourceCulture);
            }
        }
        
        public static string StrPropHint_s {
            get {
                return ResourceManager.GetString("StrPropHint_s", resourceCulture);
            }
        }
        
        public static string StrPropHintColor_s {
            get {
                return ResourceManager.GetString("StrPropHintColor_s", resourceCulture);
            }
        }
        
        public static string StrPropHotTrackColor_s {
            get {
                return ResourceManager.GetString("StrPropHotTrackColor_s", resourceCulture);
            }
        }
        
        public static string StrPropIdentity_s {
            get {
                return ResourceManager.GetString("StrPropIdentity_s", resourceCulture);
            }
        }
        
        public static string StrPropKeepAwake_s {
            get {
                return ResourceManager.GetString("StrPropKeepAwake_s", resourceCulture);
            }
        }
        
        public static string StrPropKeyboardReturnKey_s {
            get {
                return ResourceManager.GetString("StrPropKeyboardReturnKey_s", resourceCulture);
            }
        }
        
        public static string StrPropKeyboardType_s {
            get {
                return ResourceManager.GetString("StrPropKeyboardType_s", resourceCulture);
            }
        }
        
        public static string StrPropMultiColumnDisplay_s {
            get {
                return ResourceManager.GetString("StrPropMultiColumnDisplay_s", resourceCulture);
            }
        }
        
        public static string StrPropNavigationDrawerMenu_s {
            get {
                return ResourceManager.GetString("StrPropNavigationDrawerMenu_s", resourceCulture);
            }
        }
        
        public static string StrPropOpenDefaultAlignment_s {
            get {
                return ResourceManager.GetString("StrPropOpenDefaultAlignment_s", resourceCulture);
            }
        }
        
        public static string StrPropOpenEditDialog_s {
            get {
                return ResourceManager.GetString("StrPropOpenEditDialog_s", resourceCulture);
            }
        }
        
        public static string StrPropOpenPicker_s {
            get {
                return ResourceManager.GetString("StrPropOpenPicker_s", resourceCulture);
            }
        }
        
        public static string StrPropOrientationLock_s {
            get {
                return ResourceManager.GetString("StrPropOrientationLock_s", resourceCulture);
            }
        }
        
        public static string StrPropPath_s {
            get {
                return ResourceManager.GetString("StrPropPath_s", resourceCulture);
            }
        }
        
        public static string StrPropPopUp_s {
            get {
                return ResourceManager.GetString("StrPropPopUp_s", resourceCulture);
            }
        }
        
        public static string StrPropResolved_s {
            get {
                return ResourceManager.GetString("StrPropResolved_s", resourceCulture);
            }
        }
        
        public static string StrPropRuntimeVersion_s {
            get {
                return ResourceManager.GetString("StrPropRuntimeVersion_s", resourceCulture);
            }
        }
        
        public static string StrPropSelectedTabColor_s {
            get {
                return ResourceManager.GetString("StrPropSelectedTabColor_s", resourceCulture);
            }
        }
        
        public static string StrPropSpecificVersion_s {
            get {
                return ResourceManager.GetString("StrPropSpecificVersion_s", resourceCulture);
            }
        }
        
        public static string StrPropStrongName_s {
            get {
                return ResourceManager.GetString("StrPropStrongName_s", resourceCulture);
            }
        }
        
        public static string StrPropTitleBarColor_s {
            get {
                return ResourceManager.GetString("StrPropTitleBarColor_s", resourceCulture);
            }
        }
        
        public static string StrPropTitleColor_s {
            get {
                return ResourceManager.GetString("StrPropTitleColor_s", resourceCulture);
            }
        }
        
        public static string StrPropVersion_s {
            get {
                return ResourceManager.GetString("StrPropVersion_s", resourceCulture);
            }
        }
        
        public static string StrRichClientOperNotAllowed_s {
            get {
                return ResourceManager.GetString("StrRichClientOperNotAllowed_s", resourceCulture);
            }
        }
        
        public static string Studio_s {
            get {
                return ResourceManager.GetString("Studio_s", resourceCulture);
            }
        }
        
        public static string Style_s {
            get {
                return ResourceManager.GetString("Style_s", resourceCulture);
            }
        }
        
        public static string StyletabErrDupName_s {
            get {
                return ResourceManager.GetString("StyletabErrDupName_s", resourceCulture);
            }
        }
        
        public static string StyletabErrNoExp_s {
            get {
                return ResourceManager.GetString("StyletabErrNoExp_s", resourceCulture);
            }
        }
        
        public static string StyletabErrNoName_s {
            get {
                return ResourceManager.GetString("StyletabErrNoName_s", resourceCulture);
            }
        }
        
        public static string Subform_s {
            get {
                return ResourceManager.GetString("Subform_s", resourceCulture);
            }
        }
    }
}
