namespace TorriMex.Studio.Properties {
    public partial class Resources {

        public static string UserFunc_s {
            get {
                return ResourceManager.GetString("UserFunc_s", resourceCulture);
            }
        }
        
        public static string UserInteraction_s {
            get {
                return ResourceManager.GetString("UserInteraction_s", resourceCulture);
            }
        }
        
        public static string UseWorkspace_s {
            get {
                return ResourceManager.GetString("UseWorkspace_s", resourceCulture);
            }
        }
        
        public static string UsingHelp_s {
            get {
                return ResourceManager.GetString("UsingHelp_s", resourceCulture);
            }
        }
        
        public static string Utf8_s {
            get {
                return ResourceManager.GetString("Utf8_s", resourceCulture);
            }
        }

        public static string Validate_s {
            get {
                return ResourceManager.GetString("Validate_s", resourceCulture);
            }
        }

        public static string Var_s {
            get {
                return ResourceManager.GetString("Var_s", resourceCulture);
            }
        }

        public static System.Drawing.Bitmap variable {
            get {
                object obj = ResourceManager.GetObject("variable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static string Variable_s {
            get {
                return ResourceManager.GetString("Variable_s", resourceCulture);
            }
        }
        
        public static string VariableNameListDesc_s {
            get {
                return ResourceManager.GetString("VariableNameListDesc_s", resourceCulture);
            }
        }

        public static System.Drawing.Bitmap variables {
            get {
                object obj = ResourceManager.GetObject("variables", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static string Variables_s {
            get {
                return ResourceManager.GetString("Variables_s", resourceCulture);
            }
        }
        
        public static string VariablesAddtoWatch_s {
            get {
                return ResourceManager.GetString("VariablesAddtoWatch_s", resourceCulture);
            }
        }

        public static string VariableTagNames_s {
            get {
                return ResourceManager.GetString("VariableTagNames_s", resourceCulture);
            }
        }

        public static string VariableTypeIsNotSupported_s {
            get {
                return ResourceManager.GetString("VariableTypeIsNotSupported_s", resourceCulture);
            }
        }

        public static string VarList_s {
            get {
                return ResourceManager.GetString("VarList_s", resourceCulture);
            }
        }
        
        public static string VcAddProject_s {
            get {
                return ResourceManager.GetString("VcAddProject_s", resourceCulture);
            }
        }
        
        public static string VcAppGetLatestVersion_s {
            get {
                return ResourceManager.GetString("VcAppGetLatestVersion_s", resourceCulture);
            }
        }
        
        public static string VcCheckIn_s {
            get {
                return ResourceManager.GetString("VcCheckIn_s", resourceCulture);
            }
        }
        
        public static string VcCheckList_s {
            get {
                return ResourceManager.GetString("VcCheckList_s", resourceCulture);
            }
        }
        
        public static string VcCheckOut_s {
            get {
                return ResourceManager.GetString("VcCheckOut_s", resourceCulture);
            }
        }
        
        public static string VcDifferences_s {
            get {
                return ResourceManager.GetString("VcDifferences_s", resourceCulture);
            }
        }

        public static string VcExcludeFromVc_s {
            get {
                return ResourceManager.GetString("VcExcludeFromVc_s", resourceCulture);
            }
        }
        
        public static string VcGetLatestVersion_s {
            get {
                return ResourceManager.GetString("VcGetLatestVersion_s", resourceCulture);
            }
        }
        
        public static string VcGetprojectpath_s {
            get {
                return ResourceManager.GetString("VcGetprojectpath_s", resourceCulture);
            }
        }
        
        public static string VcHistory_s {
            get {
                return ResourceManager.GetString("VcHistory_s", resourceCulture);
            }
        }
        
        public static string VcListUsers_s {
            get {
                return ResourceManager.GetString("VcListUsers_s", resourceCulture);
            }
        }
        
        public static string VcOfflineList_s {
            get {
                return ResourceManager.GetString("VcOfflineList_s", resourceCulture);
            }
        }
        
        public static string VcOpenProjFromVc_s {
            get {
                return ResourceManager.GetString("VcOpenProjFromVc_s", resourceCulture);
            }
        }
        
        public static string VcProperties_s {
            get {
                return ResourceManager.GetString("VcProperties_s", resourceCulture);
            }
        }
        
        public static string VcReloadObjects_s {
            get {
                return ResourceManager.GetString("VcReloadObjects_s", resourceCulture);
            }
        }
        
        public static string VcResyncObjects_s {
            get {
                return ResourceManager.GetString("VcResyncObjects_s", resourceCulture);
            }
        }
        
        public static string VcSelectDirectory_s {
            get {
                return ResourceManager.GetString("VcSelectDirectory_s", resourceCulture);
            }
        }
        
        public static string VcUnCheck_s {
            get {
                return ResourceManager.GetString("VcUnCheck_s", resourceCulture);
            }
        }
        
        public static string VcWorkOffline_s {
            get {
                return ResourceManager.GetString("VcWorkOffline_s", resourceCulture);
            }
        }
        
        public static string VecErrCantBeUsed_s {
            get {
                return ResourceManager.GetString("VecErrCantBeUsed_s", resourceCulture);
            }
        }
        
        public static string VecErrCellBadPic_s {
            get {
                return ResourceManager.GetString("VecErrCellBadPic_s", resourceCulture);
            }
        }
        
        public static string VecErrDiffCellAttr_s {
            get {
                return ResourceManager.GetString("VecErrDiffCellAttr_s", resourceCulture);
            }
        }

        public static string VecErrDisplayed_s {
            get {
                return ResourceManager.GetString("VecErrDisplayed_s", resourceCulture);
            }
        }
        
        public static string VecErrInDsqlOut_s {
            get {
                return ResourceManager.GetString("VecErrInDsqlOut_s", resourceCulture);
            }
        }
        
        public static string VecErrNoActualCellModel_s {
            get {
                return ResourceManager.GetString("VecErrNoActualCellModel_s", resourceCulture);
            }
        }
        
        public static string VecErrNoCellModel_s {
            get {
                return ResourceManager.GetString("VecErrNoCellModel_s", resourceCulture);
            }
        }
        
        public static string VecErrNoRealVector_s {
            get {
                return ResourceManager.GetString("VecErrNoRealVector_s", resourceCulture);
            }
        }
        
        public static string VecErrRecursiveCellModel_s {
            get {
                return ResourceManager.GetString("VecErrRecursiveCellModel_s", resourceCulture);
            }
        }
        
        public static string Vector_s {
            get {
                return ResourceManager.GetString("Vector_s", resourceCulture);
            }
        }
        
        public static string Verification_s {
            get {
                return ResourceManager.GetString("Verification_s", resourceCulture);
            }
        }
        
        public static string Verify_s {
            get {
                return ResourceManager.GetString("Verify_s", resourceCulture);
            }
        }
        
        public static string VerifyButtonOk_s {
            get {
                return ResourceManager.GetString("VerifyButtonOk_s", resourceCulture);
            }
        }
        
        public static string VerifyEnvironment_s {
            get {
                return ResourceManager.GetString("VerifyEnvironment_s", resourceCulture);
            }
        }
        
        public static string Vertical_s {
            get {
                return ResourceManager.GetString("Vertical_s", resourceCulture);
            }
        }
        
        public static string VerticalLine_s {
            get {
                return ResourceManager.GetString("VerticalLine_s", resourceCulture);
            }
        }
        
        public static string VerticalSymmetric_s {
            get {
                return ResourceManager.GetString("VerticalSymmetric_s", resourceCulture);
            }
        }
        
        public static string VerticalWide_s {
            get {
                return ResourceManager.GetString("VerticalWide_s", resourceCulture);
            }
        }
        
        public static string View_s {
            get {
                return ResourceManager.GetString("View_s", resourceCulture);
            }
        }
        
        public static string ViewBreak_s {
            get {
                return ResourceManager.GetString("ViewBreak_s", resourceCulture);
            }
        }
        
        public static string ViewByKeyDesc_s {
            get {
                return ResourceManager.GetString("ViewByKeyDesc_s", resourceCulture);
            }
        }
        
        public static string ViewDetail_s {
            get {
                return ResourceManager.GetString("ViewDetail_s", resourceCulture);
            }
        }
        
        public static string ViewMainElement_s {
            get {
                return ResourceManager.GetString("ViewMainElement_s", resourceCulture);
            }
        }
        
        public static string ViewRefreshDesc_s {
            get {
                return ResourceManager.GetString("ViewRefreshDesc_s", resourceCulture);
            }
        }
        
        public static string Virtual_s {
            get {
                return ResourceManager.GetString("Virtual_s", resourceCulture);
            }
        }
        
        public static string VisualCodeNotFound_s {
            get {
                return ResourceManager.GetString("VisualCodeNotFound_s", resourceCulture);
            }
        }
        
        public static string VisualPartition_s {
            get {
                return ResourceManager.GetString("VisualPartition_s", resourceCulture);
            }
        }
        
        public static string VisualToLogicalTranslation_s {
            get {
                return ResourceManager.GetString("VisualToLogicalTranslation_s", resourceCulture);
            }
        }
        
        public static string VisualToLogicalTranslationHelp_s {
            get {
                return ResourceManager.GetString("VisualToLogicalTranslationHelp_s", resourceCulture);
            }
        }
        
        public static string Wait_s {
            get {
                return ResourceManager.GetString("Wait_s", resourceCulture);
            }
        }

        public static System.Drawing.Bitmap Warning {
            get {
                object obj = ResourceManager.GetObject("Warning", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static string Warning_s {
            get {
                return ResourceManager.GetString("Warning_s", resourceCulture);
            }
        }
        
        public static string WebApplicationFolder_s {
            get {
                return ResourceManager.GetString("WebApplicationFolder_s", resourceCulture);
            }
        }
        
        public static string WebApplicationFolderPathEmptySpaceErrorMessage_s {
            get {
                return ResourceManager.GetString("WebApplicationFolderPathEmptySpaceErrorMessage_s", resourceCulture);
            }
        }
        
        public static string WebApplicationInvalidFolderPath_s {
            get {
                return ResourceManager.GetString("WebApplicationInvalidFolderPath_s", resourceCulture);
            }
        }
        
        public static string WebApplicationInvalidPathForExecution_s {
            get {
                return ResourceManager.GetString("WebApplicationInvalidPathForExecution_s", resourceCulture);
            }
        }
        
        public static string WebClick_s {
            get {
                return ResourceManager.GetString("WebClick_s", resourceCulture);
            }
        }
        
        public static string WebClientDisplay_s {
            get {
                return ResourceManager.GetString("WebClientDisplay_s", resourceCulture);
            }
        }

        public static System.Drawing.Bitmap WebClientHandlingIcon {
            get {
                object obj = ResourceManager.GetObject("WebClientHandlingIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string WebClientProgramIndexError_s {
            get {
                return ResourceManager.GetString("WebClientProgramIndexError_s", resourceCulture);
            }
        }
        
        public static string WebClientProgramIndexNotPartOfWebModuleError_s {
            get {
                return ResourceManager.GetString("WebClientProgramIndexNotPartOfWebModuleError_s", resourceCulture);
            }
        }
        
        public static string WebClientProgramSelected_s {
            get {
                return ResourceManager.GetString("WebClientProgramSelected_s", resourceCulture);
            }
        }
        
        public static string WebclientRoute_s {
            get {
                return ResourceManager.GetString("WebclientRoute_s", resourceCulture);
            }
        }
        
        public static string WebClientRouteDesc_s {
            get {
                return ResourceManager.GetString("WebClientRouteDesc_s", resourceCulture);
            }
        }

        public static System.Drawing.Bitmap WebClientSettingsIcon {
            get {
                object obj = ResourceManager.GetObject("WebClientSettingsIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string WebClientSubformClose_s {
            get {
                return ResourceManager.GetString("WebClientSubformClose_s", resourceCulture);
            }
        }
        
        public static string WebClientSubformCloseDesc_s {
            get {
                return ResourceManager.GetString("WebClientSubformCloseDesc_s", resourceCulture);
            }
        }
        
        public static string WebGenerationSettings_s {
            get {
                return ResourceManager.GetString("WebGenerationSettings_s", resourceCulture);
            }
        }
        
        public static string WebLocationSettings_s {
            get {
                return ResourceManager.GetString("WebLocationSettings_s", resourceCulture);
            }
        }
        
        public static string WebMgModuleProperties_s {
            get {
                return ResourceManager.GetString("WebMgModuleProperties_s", resourceCulture);
            }
        }
        
        public static string WebModuleCannotBeEmpty_s {
            get {
                return ResourceManager.GetString("WebModuleCannotBeEmpty_s", resourceCulture);
            }
        }
        
        public static string WebModuleNameMustBeUnique_s {
            get {
                return ResourceManager.GetString("WebModuleNameMustBeUnique_s", resourceCulture);
            }
        }
        
        public static string WebModuleStartupProgramRequired_s {
            get {
                return ResourceManager.GetString("WebModuleStartupProgramRequired_s", resourceCulture);
            }
        }
        
        public static string WebMouseOut_s {
            get {
                return ResourceManager.GetString("WebMouseOut_s", resourceCulture);
            }
        }
        
        public static string WebMouseOver_s {
            get {
                return ResourceManager.GetString("WebMouseOver_s", resourceCulture);
            }
        }
        
        public static string WebNameValidationIllegalChars_s {
            get {
                return ResourceManager.GetString("WebNameValidationIllegalChars_s", resourceCulture);
            }
        }
        
        public static string WebOnDblick_s {
            get {
                return ResourceManager.GetString("WebOnDblick_s", resourceCulture);
            }
        }
        
        public static string WebProjectName_s {
            get {
                return ResourceManager.GetString("WebProjectName_s", resourceCulture);
            }
        }
        
        public static string WebRouteNameCannotBeEmpty_s {
            get {
                return ResourceManager.GetString("WebRouteNameCannotBeEmpty_s", resourceCulture);
            }
        }
        
        public static string WebRouteNameMustBeUnique_s {
            get {
                return ResourceManager.GetString("WebRouteNameMustBeUnique_s", resourceCulture);
            }
        }
        
        public static string WebS_s {
            get {
                return ResourceManager.GetString("WebS_s", resourceCulture);
            }
        }
        
        public static string WebSettings_s {
            get {
                return ResourceManager.GetString("WebSettings_s", resourceCulture);
            }
        }
        
        public static string WebSiteName_s {
            get {
                return ResourceManager.GetString("WebSiteName_s", resourceCulture);
            }
        }
        
        public static string WebSLite_s {
            get {
                return ResourceManager.GetString("WebSLite_s", resourceCulture);
            }
        }
        
        public static string WebSourceImageFolder_s {
            get {
                return ResourceManager.GetString("WebSourceImageFolder_s", resourceCulture);
            }
        }
        
        public static string WelcomeToConversionWizard_s {
            get {
                return ResourceManager.GetString("WelcomeToConversionWizard_s", resourceCulture);
            }
        }
        
        public static string Wide_s {
            get {
                return ResourceManager.GetString("Wide_s", resourceCulture);
            }
        }
        
        public static string WideClose_s {
            get {
                return ResourceManager.GetString("WideClose_s", resourceCulture);
            }
        }
        
        public static string WideDesc_s {
            get {
                return ResourceManager.GetString("WideDesc_s", resourceCulture);
            }
        }
        
        public static string WindowHitDesc_s {
            get {
                return ResourceManager.GetString("WindowHitDesc_s", resourceCulture);
            }
        }
        
        public static string WindowList_s {
            get {
                return ResourceManager.GetString("WindowList_s", resourceCulture);
            }
        }
        
        public static string WindowRepositionDesc_s {
            get {
                return ResourceManager.GetString("WindowRepositionDesc_s", resourceCulture);
            }
        }
        
        public static string WindowResizeDesc_s {
            get {
                return ResourceManager.GetString("WindowResizeDesc_s", resourceCulture);
            }
        }
        
        public static string Windows_s {
            get {
                return ResourceManager.GetString("Windows_s", resourceCulture);
            }
        }
        
        public static string Windows3d_s {
            get {
                return ResourceManager.GetString("Windows3d_s", resourceCulture);
            }
        }
        
        public static string WindowsArng_s {
            get {
                return ResourceManager.GetString("WindowsArng_s", resourceCulture);
            }
        }
        
        public static string WinMoreDlg_s {
            get {
                return ResourceManager.GetString("WinMoreDlg_s", resourceCulture);
            }
        }
        
        public static string Winmove_s {
            get {
                return ResourceManager.GetString("Winmove_s", resourceCulture);
            }
        }
        
        public static string WinRefresh_s {
            get {
                return ResourceManager.GetString("WinRefresh_s", resourceCulture);
            }
        }
        
        public static string Winsize_s {
            get {
                return ResourceManager.GetString("Winsize_s", resourceCulture);
            }
        }
        
        public static string With_s {
            get {
                return ResourceManager.GetString("With_s", resourceCulture);
            }
        }

        public static System.Drawing.Bitmap WizardBottom {
            get {
                object obj = ResourceManager.GetObject("WizardBottom", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap WizardLeft {
            get {
                object obj = ResourceManager.GetObject("WizardLeft", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap WizardTop {
            get {
                object obj = ResourceManager.GetObject("WizardTop", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap wordwrap {
            get {
                object obj = ResourceManager.GetObject("wordwrap", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static string WordWrap_s {
            get {
                return ResourceManager.GetString("WordWrap_s", resourceCulture);
            }
        }
        
        public static string WorkspaceName_s {
            get {
                return ResourceManager.GetString("WorkspaceName_s", resourceCulture);
            }
        }
        
        public static string WorkspaceNameMissing_s {
            get {
                return ResourceManager.GetString("WorkspaceNameMissing_s", resourceCulture);
            }
        }
        
        public static string Write_s {
            get {
                return ResourceManager.GetString("Write_s", resourceCulture);
            }
        }
        
        public static string WrongFormat_s {
            get {
                return ResourceManager.GetString("WrongFormat_s", resourceCulture);
            }
        }

        public static string WsdlAssist_s {
            get {
                return ResourceManager.GetString("WsdlAssist_s", resourceCulture);
            }
        }

        public static string WsdlAssistLite_s {
            get {
                return ResourceManager.GetString("WsdlAssistLite_s", resourceCulture);
            }
        }
        
        public static string WsdlHistory_s {
            get {
                return ResourceManager.GetString("WsdlHistory_s", resourceCulture);
            }
        }

        public static System.Drawing.Bitmap XML_IMAGE_LIST {
            get {
                object obj = ResourceManager.GetObject("XML_IMAGE_LIST", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string XMLDirect_s {
            get {
                return ResourceManager.GetString("XMLDirect_s", resourceCulture);
            }
        }
        
        public static string XmlFiles_s {
            get {
                return ResourceManager.GetString("XmlFiles_s", resourceCulture);
            }
        }
        
        public static string XMLViewReloading_s {
            get {
                return ResourceManager.GetString("XMLViewReloading_s", resourceCulture);
            }
        }
        
        public static string XSDSchemaFile_s {
            get {
                return ResourceManager.GetString("XSDSchemaFile_s", resourceCulture);
            }
        }
        
        public static string Yes_s {
            get {
                return ResourceManager.GetString("Yes_s", resourceCulture);
            }
        }
        
        public static string YesNo_s {
            get {
                return ResourceManager.GetString("YesNo_s", resourceCulture);
            }
        }
        
        public static string YesNoCancel_s {
            get {
                return ResourceManager.GetString("YesNoCancel_s", resourceCulture);
            }
        }
        
        public static string Zero_fill_s {
            get {
                return ResourceManager.GetString("Zero_fill_s", resourceCulture);
            }
        }

        public static System.Drawing.Bitmap Zoom {
            get {
                object obj = ResourceManager.GetObject("Zoom", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static string Zoom_s {
            get {
                return ResourceManager.GetString("Zoom_s", resourceCulture);
            }
        }
        
        public static string ZoomButton_s {
            get {
                return ResourceManager.GetString("ZoomButton_s", resourceCulture);
            }
        }
        
        public static string ZoomDesc_s {
            get {
                return ResourceManager.GetString("ZoomDesc_s", resourceCulture);
            }
        }
    }
}
