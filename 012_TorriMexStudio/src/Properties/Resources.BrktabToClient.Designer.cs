namespace TorriMex.Studio.Properties {
    public partial class Resources {
        
        public static string BrktabStrErrDupControlCng_s {
            get {
                return ResourceManager.GetString("BrktabStrErrDupControlCng_s", resourceCulture);
            }
        }
        
        public static string BrktabStrErrDupControlPre_s {
            get {
                return ResourceManager.GetString("BrktabStrErrDupControlPre_s", resourceCulture);
            }
        }
        
        public static string BrktabStrErrDupControlSuf_s {
            get {
                return ResourceManager.GetString("BrktabStrErrDupControlSuf_s", resourceCulture);
            }
        }
        
        public static string BrktabStrErrDupControlVer_s {
            get {
                return ResourceManager.GetString("BrktabStrErrDupControlVer_s", resourceCulture);
            }
        }
        
        public static string BrktabStrErrEndBlock_s {
            get {
                return ResourceManager.GetString("BrktabStrErrEndBlock_s", resourceCulture);
            }
        }
        
        public static string BrktabStrErrEndLink_s {
            get {
                return ResourceManager.GetString("BrktabStrErrEndLink_s", resourceCulture);
            }
        }
        
        public static string BrktabStrErrEvalExp_s {
            get {
                return ResourceManager.GetString("BrktabStrErrEvalExp_s", resourceCulture);
            }
        }
        
        public static string BrktabStrErrEventBadAttr_s {
            get {
                return ResourceManager.GetString("BrktabStrErrEventBadAttr_s", resourceCulture);
            }
        }
        
        public static string BrktabStrErrEventMissingExp_s {
            get {
                return ResourceManager.GetString("BrktabStrErrEventMissingExp_s", resourceCulture);
            }
        }
        
        public static string BrktabStrErrExp_s {
            get {
                return ResourceManager.GetString("BrktabStrErrExp_s", resourceCulture);
            }
        }
        
        public static string BrktabStrErrForm_s {
            get {
                return ResourceManager.GetString("BrktabStrErrForm_s", resourceCulture);
            }
        }
        
        public static string BrktabStrErrFormBig_s {
            get {
                return ResourceManager.GetString("BrktabStrErrFormBig_s", resourceCulture);
            }
        }
        
        public static string BrktabStrErrFormInput_s {
            get {
                return ResourceManager.GetString("BrktabStrErrFormInput_s", resourceCulture);
            }
        }
        
        public static string BrktabStrErrFormWrite_s {
            get {
                return ResourceManager.GetString("BrktabStrErrFormWrite_s", resourceCulture);
            }
        }
        
        public static string BrktabStrErrIoFile_s {
            get {
                return ResourceManager.GetString("BrktabStrErrIoFile_s", resourceCulture);
            }
        }
        
        public static string BrktabStrErrMissBlock_s {
            get {
                return ResourceManager.GetString("BrktabStrErrMissBlock_s", resourceCulture);
            }
        }
        
        public static string BrktabStrErrMissLink_s {
            get {
                return ResourceManager.GetString("BrktabStrErrMissLink_s", resourceCulture);
            }
        }
        
        public static string BrktabStrErrNestedLink_s {
            get {
                return ResourceManager.GetString("BrktabStrErrNestedLink_s", resourceCulture);
            }
        }
        
        public static string BrktabStrErrNoControl_s {
            get {
                return ResourceManager.GetString("BrktabStrErrNoControl_s", resourceCulture);
            }
        }
        
        public static string BrktabStrErrNomodeBlob_s {
            get {
                return ResourceManager.GetString("BrktabStrErrNomodeBlob_s", resourceCulture);
            }
        }
        
        public static string BrktabStrErrNoTrigger_s {
            get {
                return ResourceManager.GetString("BrktabStrErrNoTrigger_s", resourceCulture);
            }
        }
        
        public static string BrktabStrErrNoVarToCtrl_s {
            get {
                return ResourceManager.GetString("BrktabStrErrNoVarToCtrl_s", resourceCulture);
            }
        }
        
        public static string BrktabStrErrPrg_s {
            get {
                return ResourceManager.GetString("BrktabStrErrPrg_s", resourceCulture);
            }
        }
        
        public static string BrktabStrErrRichclientNoninteractive_s {
            get {
                return ResourceManager.GetString("BrktabStrErrRichclientNoninteractive_s", resourceCulture);
            }
        }
        
        public static string BrktabStrErrRtcodeAttr_s {
            get {
                return ResourceManager.GetString("BrktabStrErrRtcodeAttr_s", resourceCulture);
            }
        }
        
        public static string BrktabStrErrTable_s {
            get {
                return ResourceManager.GetString("BrktabStrErrTable_s", resourceCulture);
            }
        }
        
        public static string BrktabStrErrVar_s {
            get {
                return ResourceManager.GetString("BrktabStrErrVar_s", resourceCulture);
            }
        }
        
        public static string BrktabStrEvent_s {
            get {
                return ResourceManager.GetString("BrktabStrEvent_s", resourceCulture);
            }
        }
        
        public static string BrktabStrExpression_s {
            get {
                return ResourceManager.GetString("BrktabStrExpression_s", resourceCulture);
            }
        }
        
        public static string BrktabStrFormClassErr_s {
            get {
                return ResourceManager.GetString("BrktabStrFormClassErr_s", resourceCulture);
            }
        }
        
        public static string BrktabStrGrpBatchTask_s {
            get {
                return ResourceManager.GetString("BrktabStrGrpBatchTask_s", resourceCulture);
            }
        }
        
        public static string BrktabStrHandlerErr_s {
            get {
                return ResourceManager.GetString("BrktabStrHandlerErr_s", resourceCulture);
            }
        }
        
        public static string BrktabStrLinkMainPrgErr_s {
            get {
                return ResourceManager.GetString("BrktabStrLinkMainPrgErr_s", resourceCulture);
            }
        }
        
        public static string BrktabStrLockTransErr_s {
            get {
                return ResourceManager.GetString("BrktabStrLockTransErr_s", resourceCulture);
            }
        }
        
        public static string BrktabStrLockTransModeErr_s {
            get {
                return ResourceManager.GetString("BrktabStrLockTransModeErr_s", resourceCulture);
            }
        }
        
        public static string BrktabStrRngLocBlobErr_s {
            get {
                return ResourceManager.GetString("BrktabStrRngLocBlobErr_s", resourceCulture);
            }
        }
        
        public static string BrktabStrRngMainPrgErr_s {
            get {
                return ResourceManager.GetString("BrktabStrRngMainPrgErr_s", resourceCulture);
            }
        }
        
        public static string BrktabStrTransGroupErr_s {
            get {
                return ResourceManager.GetString("BrktabStrTransGroupErr_s", resourceCulture);
            }
        }
        
        public static string BroswerControlDefaultInfoText_s {
            get {
                return ResourceManager.GetString("BroswerControlDefaultInfoText_s", resourceCulture);
            }
        }
        
        public static string BroswerControlInfoTextFromExpression_s {
            get {
                return ResourceManager.GetString("BroswerControlInfoTextFromExpression_s", resourceCulture);
            }
        }
        
        public static string BroswerControlInfoTextFromVariable_s {
            get {
                return ResourceManager.GetString("BroswerControlInfoTextFromVariable_s", resourceCulture);
            }
        }
        
        public static string BrowerOptInfo_s {
            get {
                return ResourceManager.GetString("BrowerOptInfo_s", resourceCulture);
            }
        }
        
        public static string Browse_s {
            get {
                return ResourceManager.GetString("Browse_s", resourceCulture);
            }
        }
        
        public static string BrowseButton_s {
            get {
                return ResourceManager.GetString("BrowseButton_s", resourceCulture);
            }
        }
        
        public static string Browser_s {
            get {
                return ResourceManager.GetString("Browser_s", resourceCulture);
            }
        }
        
        public static string BrowserClient_s {
            get {
                return ResourceManager.GetString("BrowserClient_s", resourceCulture);
            }
        }
        
        public static string BrowserStatusTextChangeDesc_s {
            get {
                return ResourceManager.GetString("BrowserStatusTextChangeDesc_s", resourceCulture);
            }
        }
        
        public static string BrowserStsTextChange_s {
            get {
                return ResourceManager.GetString("BrowserStsTextChange_s", resourceCulture);
            }
        }
        
        public static string BrwNoVarErr_s {
            get {
                return ResourceManager.GetString("BrwNoVarErr_s", resourceCulture);
            }
        }
        
        public static string BtrieveFiles_s {
            get {
                return ResourceManager.GetString("BtrieveFiles_s", resourceCulture);
            }
        }
        
        public static string BulletDesc_s {
            get {
                return ResourceManager.GetString("BulletDesc_s", resourceCulture);
            }
        }
        
        public static string Button_s {
            get {
                return ResourceManager.GetString("Button_s", resourceCulture);
            }
        }
        
        public static string ButtonPressDesc_s {
            get {
                return ResourceManager.GetString("ButtonPressDesc_s", resourceCulture);
            }
        }
        
        public static string ByEntry_s {
            get {
                return ResourceManager.GetString("ByEntry_s", resourceCulture);
            }
        }
        
        public static string ByExp_s {
            get {
                return ResourceManager.GetString("ByExp_s", resourceCulture);
            }
        }
        
        public static string C_s {
            get {
                return ResourceManager.GetString("C_s", resourceCulture);
            }
        }
        
        public static string C5_s {
            get {
                return ResourceManager.GetString("C5_s", resourceCulture);
            }
        }
        
        public static string Cabinet_s {
            get {
                return ResourceManager.GetString("Cabinet_s", resourceCulture);
            }
        }
        
        public static string CabinetFile_s {
            get {
                return ResourceManager.GetString("CabinetFile_s", resourceCulture);
            }
        }
        
        public static string CacheAlways_s {
            get {
                return ResourceManager.GetString("CacheAlways_s", resourceCulture);
            }
        }
        
        public static string CacheSometimes_s {
            get {
                return ResourceManager.GetString("CacheSometimes_s", resourceCulture);
            }
        }
        
        public static string CacheStrategy_AsTable_s {
            get {
                return ResourceManager.GetString("CacheStrategy_AsTable_s", resourceCulture);
            }
        }
        
        public static string CacheStrategy_None_s {
            get {
                return ResourceManager.GetString("CacheStrategy_None_s", resourceCulture);
            }
        }
        
        public static string CacheStrategy_PosData_s {
            get {
                return ResourceManager.GetString("CacheStrategy_PosData_s", resourceCulture);
            }
        }
        
        public static string CacheStrategy_Position_s {
            get {
                return ResourceManager.GetString("CacheStrategy_Position_s", resourceCulture);
            }
        }
        
        public static string CacheStrategy_s {
            get {
                return ResourceManager.GetString("CacheStrategy_s", resourceCulture);
            }
        }
        
        public static string CalcResAttr_s {
            get {
                return ResourceManager.GetString("CalcResAttr_s", resourceCulture);
            }
        }
        
        public static string Call_s {
            get {
                return ResourceManager.GetString("Call_s", resourceCulture);
            }
        }
        
        public static string CallByExp_s {
            get {
                return ResourceManager.GetString("CallByExp_s", resourceCulture);
            }
        }
        
        public static string CallByName_s {
            get {
                return ResourceManager.GetString("CallByName_s", resourceCulture);
            }
        }
        
        public static string CallMainProgramNotAllowed_s {
            get {
                return ResourceManager.GetString("CallMainProgramNotAllowed_s", resourceCulture);
            }
        }
        
        public static string CallPubNoCabinetNameExp_s {
            get {
                return ResourceManager.GetString("CallPubNoCabinetNameExp_s", resourceCulture);
            }
        }
        
        public static string CallPubNoProgNameExp_s {
            get {
                return ResourceManager.GetString("CallPubNoProgNameExp_s", resourceCulture);
            }
        }
        
        public static string CallwebOperationNotBlank_s {
            get {
                return ResourceManager.GetString("CallwebOperationNotBlank_s", resourceCulture);
            }
        }
        
        public static string Cancel_s {
            get {
                return ResourceManager.GetString("Cancel_s", resourceCulture);
            }
        }
        
        public static string CancelDesc_s {
            get {
                return ResourceManager.GetString("CancelDesc_s", resourceCulture);
            }
        }
        
        public static string CancelEvent_s {
            get {
                return ResourceManager.GetString("CancelEvent_s", resourceCulture);
            }
        }
        
        public static string CancleMigration_s {
            get {
                return ResourceManager.GetString("CancleMigration_s", resourceCulture);
            }
        }
        
        public static string CanNotStartANewGenerate_s {
            get {
                return ResourceManager.GetString("CanNotStartANewGenerate_s", resourceCulture);
            }
        }
        
        public static string CanotCopy_s {
            get {
                return ResourceManager.GetString("CanotCopy_s", resourceCulture);
            }
        }
        
        public static string CanotRemove_s {
            get {
                return ResourceManager.GetString("CanotRemove_s", resourceCulture);
            }
        }
        
        public static string CantOpenProjectPath_s {
            get {
                return ResourceManager.GetString("CantOpenProjectPath_s", resourceCulture);
            }
        }
        
        public static string CaptionError_s {
            get {
                return ResourceManager.GetString("CaptionError_s", resourceCulture);
            }
        }
        
        public static string Center_s {
            get {
                return ResourceManager.GetString("Center_s", resourceCulture);
            }
        }
        
        public static string CenterDesc_s {
            get {
                return ResourceManager.GetString("CenterDesc_s", resourceCulture);
            }
        }
        
        public static string CenteredToDesktop_s {
            get {
                return ResourceManager.GetString("CenteredToDesktop_s", resourceCulture);
            }
        }
        
        public static string CenteredToMagic_s {
            get {
                return ResourceManager.GetString("CenteredToMagic_s", resourceCulture);
            }
        }
        
        public static string CenteredToParent_s {
            get {
                return ResourceManager.GetString("CenteredToParent_s", resourceCulture);
            }
        }
        
        public static string CenteredToWindow_s {
            get {
                return ResourceManager.GetString("CenteredToWindow_s", resourceCulture);
            }
        }
        
        public static string Centimeters_s {
            get {
                return ResourceManager.GetString("Centimeters_s", resourceCulture);
            }
        }
        
        public static string Change_s {
            get {
                return ResourceManager.GetString("Change_s", resourceCulture);
            }
        }
        
        public static string ChangeColorDesc_s {
            get {
                return ResourceManager.GetString("ChangeColorDesc_s", resourceCulture);
            }
        }
        
        public static string ChangeDateTimeConnection_s {
            get {
                return ResourceManager.GetString("ChangeDateTimeConnection_s", resourceCulture);
            }
        }
        
        public static string ChangeFontDesc_s {
            get {
                return ResourceManager.GetString("ChangeFontDesc_s", resourceCulture);
            }
        }
        
        public static string ChangePermissionPassword_s {
            get {
                return ResourceManager.GetString("ChangePermissionPassword_s", resourceCulture);
            }
        }
        
        public static string ChangePermissionPasswordHelp_s {
            get {
                return ResourceManager.GetString("ChangePermissionPasswordHelp_s", resourceCulture);
            }
        }
        
        public static string ChangeTaskType_s {
            get {
                return ResourceManager.GetString("ChangeTaskType_s", resourceCulture);
            }
        }
        
        public static string ChangeTaskTypeIo_s {
            get {
                return ResourceManager.GetString("ChangeTaskTypeIo_s", resourceCulture);
            }
        }
        
        public static string Character_s {
            get {
                return ResourceManager.GetString("Character_s", resourceCulture);
            }
        }
        
        public static string Character_with_colon_s {
            get {
                return ResourceManager.GetString("Character_with_colon_s", resourceCulture);
            }
        }
        
        public static string CharacterSet_s {
            get {
                return ResourceManager.GetString("CharacterSet_s", resourceCulture);
            }
        }
        
        public static string CharacterSetHelp_s {
            get {
                return ResourceManager.GetString("CharacterSetHelp_s", resourceCulture);
            }
        }
        
        public static string Check_s {
            get {
                return ResourceManager.GetString("Check_s", resourceCulture);
            }
        }
        
        public static string CheckBox_s {
            get {
                return ResourceManager.GetString("CheckBox_s", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap CheckerPreviewPane {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("CheckerPreviewPane", resourceCulture)));
            }
        }
        
        public static string CheckerResult_s {
            get {
                return ResourceManager.GetString("CheckerResult_s", resourceCulture);
            }
        }
        
        public static string CheckExistence_s {
            get {
                return ResourceManager.GetString("CheckExistence_s", resourceCulture);
            }
        }
        
        public static string Checkin_s {
            get {
                return ResourceManager.GetString("Checkin_s", resourceCulture);
            }
        }
        
        public static string CheckInCommentWindowTitle_s {
            get {
                return ResourceManager.GetString("CheckInCommentWindowTitle_s", resourceCulture);
            }
        }
        
        public static string Checkout_s {
            get {
                return ResourceManager.GetString("Checkout_s", resourceCulture);
            }
        }
        
        public static string CheckOutCommentWindowTitle_s {
            get {
                return ResourceManager.GetString("CheckOutCommentWindowTitle_s", resourceCulture);
            }
        }
        
        public static string ChildWindow_s {
            get {
                return ResourceManager.GetString("ChildWindow_s", resourceCulture);
            }
        }
        
        public static string ChkDbhRcmndXml2_s {
            get {
                return ResourceManager.GetString("ChkDbhRcmndXml2_s", resourceCulture);
            }
        }
        
        public static string ChkDbStrWrnShareMode_s {
            get {
                return ResourceManager.GetString("ChkDbStrWrnShareMode_s", resourceCulture);
            }
        }
        
        public static string ChkErrActivexEventNotAllowed_s {
            get {
                return ResourceManager.GetString("ChkErrActivexEventNotAllowed_s", resourceCulture);
            }
        }
        
        public static string ChkErrBrowserUnderOnline_s {
            get {
                return ResourceManager.GetString("ChkErrBrowserUnderOnline_s", resourceCulture);
            }
        }
        
        public static string ChkErrCallFromRichClient_s {
            get {
                return ResourceManager.GetString("ChkErrCallFromRichClient_s", resourceCulture);
            }
        }
        
        public static string ChkErrCallToBrowser_s {
            get {
                return ResourceManager.GetString("ChkErrCallToBrowser_s", resourceCulture);
            }
        }
        
        public static string ChkErrCallToOnline_s {
            get {
                return ResourceManager.GetString("ChkErrCallToOnline_s", resourceCulture);
            }
        }
        
        public static string ChkErrCallToRichClient_s {
            get {
                return ResourceManager.GetString("ChkErrCallToRichClient_s", resourceCulture);
            }
        }
        
        public static string ChkErrCallToWC_s {
            get {
                return ResourceManager.GetString("ChkErrCallToWC_s", resourceCulture);
            }
        }
        
        public static string ChkErrClientExpNotAllowed_s {
            get {
                return ResourceManager.GetString("ChkErrClientExpNotAllowed_s", resourceCulture);
            }
        }
        
        public static string ChkErrClientOnlyExpNotAllowed_s {
            get {
                return ResourceManager.GetString("ChkErrClientOnlyExpNotAllowed_s", resourceCulture);
            }
        }
        
        public static string ChkErrClientServerExpNotAllowed_s {
            get {
                return ResourceManager.GetString("ChkErrClientServerExpNotAllowed_s", resourceCulture);
            }
        }
        
        public static string ChkErrControlNotSupported_s {
            get {
                return ResourceManager.GetString("ChkErrControlNotSupported_s", resourceCulture);
            }
        }
        
        public static string ChkErrCtrlUnsupported_s {
            get {
                return ResourceManager.GetString("ChkErrCtrlUnsupported_s", resourceCulture);
            }
        }
        
        public static string ChkErrDecltblAlreadyUsed_s {
            get {
                return ResourceManager.GetString("ChkErrDecltblAlreadyUsed_s", resourceCulture);
            }
        }
        
        public static string ChkErrDestSubformRc_s {
            get {
                return ResourceManager.GetString("ChkErrDestSubformRc_s", resourceCulture);
            }
        }
        
        public static string ChkErrEventNotAllowed_s {
            get {
                return ResourceManager.GetString("ChkErrEventNotAllowed_s", resourceCulture);
            }
        }
        
        public static string ChkErrFramesUnsupported_s {
            get {
                return ResourceManager.GetString("ChkErrFramesUnsupported_s", resourceCulture);
            }
        }
        
        public static string ChkErrFrmTyp_s {
            get {
                return ResourceManager.GetString("ChkErrFrmTyp_s", resourceCulture);
            }
        }
        
        public static string ChkErrIllegalBrowserExp_s {
            get {
                return ResourceManager.GetString("ChkErrIllegalBrowserExp_s", resourceCulture);
            }
        }
        
        public static string ChkErrIllegalClientServerExp_s {
            get {
                return ResourceManager.GetString("ChkErrIllegalClientServerExp_s", resourceCulture);
            }
        }
        
        public static string ChkErrIllegalExpTskPrefix_s {
            get {
                return ResourceManager.GetString("ChkErrIllegalExpTskPrefix_s", resourceCulture);
            }
        }
        
        public static string ChkErrIllegalOnlineExp_s {
            get {
                return ResourceManager.GetString("ChkErrIllegalOnlineExp_s", resourceCulture);
            }
        }
        
        public static string ChkErrIllegalRichClientExp_s {
            get {
                return ResourceManager.GetString("ChkErrIllegalRichClientExp_s", resourceCulture);
            }
        }
        
        public static string ChkErrIncrUpdUnsupported_s {
            get {
                return ResourceManager.GetString("ChkErrIncrUpdUnsupported_s", resourceCulture);
            }
        }
        
        public static string ChkErrMixedOperNotAllowed_s {
            get {
                return ResourceManager.GetString("ChkErrMixedOperNotAllowed_s", resourceCulture);
            }
        }
        
        public static string ChkErrMixedRecompForVarNotAllowed_s {
            get {
                return ResourceManager.GetString("ChkErrMixedRecompForVarNotAllowed_s", resourceCulture);
            }
        }
        
        public static string ChkErrNoActivexOle_s {
            get {
                return ResourceManager.GetString("ChkErrNoActivexOle_s", resourceCulture);
            }
        }
        
        public static string ChkErrNoClientSideOpr_s {
            get {
                return ResourceManager.GetString("ChkErrNoClientSideOpr_s", resourceCulture);
            }
        }
        
        public static string ChkErrNoClientSideRaiseOpr_s {
            get {
                return ResourceManager.GetString("ChkErrNoClientSideRaiseOpr_s", resourceCulture);
            }
        }
        
        public static string ChkErrNoVarInRc_s {
            get {
                return ResourceManager.GetString("ChkErrNoVarInRc_s", resourceCulture);
            }
        }
        
        public static string ChkErrOlsubformInRm_s {
            get {
                return ResourceManager.GetString("ChkErrOlsubformInRm_s", resourceCulture);
            }
        }
        
        public static string ChkErrOnlineUnderBrowser_s {
            get {
                return ResourceManager.GetString("ChkErrOnlineUnderBrowser_s", resourceCulture);
            }
        }
        
        public static string ChkErrOperAllowedInRichClientOnly_s {
            get {
                return ResourceManager.GetString("ChkErrOperAllowedInRichClientOnly_s", resourceCulture);
            }
        }
        
        public static string ChkErrServerExpNotAllowed_s {
            get {
                return ResourceManager.GetString("ChkErrServerExpNotAllowed_s", resourceCulture);
            }
        }
        
        public static string ChkErrServerOnlyExpNotAllowed_s {
            get {
                return ResourceManager.GetString("ChkErrServerOnlyExpNotAllowed_s", resourceCulture);
            }
        }
        
        public static string ChkErrSoapLiteNotLoaded_s {
            get {
                return ResourceManager.GetString("ChkErrSoapLiteNotLoaded_s", resourceCulture);
            }
        }
        
        public static string ChkErrSqlCmdMissing_s {
            get {
                return ResourceManager.GetString("ChkErrSqlCmdMissing_s", resourceCulture);
            }
        }
        
        public static string ChkErrSubformBrForm_s {
            get {
                return ResourceManager.GetString("ChkErrSubformBrForm_s", resourceCulture);
            }
        }
        
        public static string ChkErrSubformBrModel_s {
            get {
                return ResourceManager.GetString("ChkErrSubformBrModel_s", resourceCulture);
            }
        }
        
        public static string ChkErrSubformGuiForm_s {
            get {
                return ResourceManager.GetString("ChkErrSubformGuiForm_s", resourceCulture);
            }
        }
        
        public static string ChkErrSubformGuiModel_s {
            get {
                return ResourceManager.GetString("ChkErrSubformGuiModel_s", resourceCulture);
            }
        }
        
        public static string ChkErrSubformNotTobeHandled_s {
            get {
                return ResourceManager.GetString("ChkErrSubformNotTobeHandled_s", resourceCulture);
            }
        }
        
        public static string ChkErrSubformRcForm_s {
            get {
                return ResourceManager.GetString("ChkErrSubformRcForm_s", resourceCulture);
            }
        }
        
        public static string ChkErrSubformRcModel_s {
            get {
                return ResourceManager.GetString("ChkErrSubformRcModel_s", resourceCulture);
            }
        }
        
        public static string ChkErrTskTyp_s {
            get {
                return ResourceManager.GetString("ChkErrTskTyp_s", resourceCulture);
            }
        }
        
        public static string ChkErrUnicodeFldNotAllowed_s {
            get {
                return ResourceManager.GetString("ChkErrUnicodeFldNotAllowed_s", resourceCulture);
            }
        }
        
        public static string ChkErrUnicodeKeyNotAllowed_s {
            get {
                return ResourceManager.GetString("ChkErrUnicodeKeyNotAllowed_s", resourceCulture);
            }
        }
        
        public static string ChkErrXmlBadLocateIndex_s {
            get {
                return ResourceManager.GetString("ChkErrXmlBadLocateIndex_s", resourceCulture);
            }
        }
        
        public static string ChkErrXmlTblNoView_s {
            get {
                return ResourceManager.GetString("ChkErrXmlTblNoView_s", resourceCulture);
            }
        }
        
        public static string ChkExpAttrErr_s {
            get {
                return ResourceManager.GetString("ChkExpAttrErr_s", resourceCulture);
            }
        }
        
        public static string ChkFlwCallFrameErr_s {
            get {
                return ResourceManager.GetString("ChkFlwCallFrameErr_s", resourceCulture);
            }
        }
        
        public static string ChkHdrWrnCloseWin_s {
            get {
                return ResourceManager.GetString("ChkHdrWrnCloseWin_s", resourceCulture);
            }
        }
        
        public static string ChkHdrWrnInitMode_s {
            get {
                return ResourceManager.GetString("ChkHdrWrnInitMode_s", resourceCulture);
            }
        }
        
        public static string ChkHdrWrnRetValue_s {
            get {
                return ResourceManager.GetString("ChkHdrWrnRetValue_s", resourceCulture);
            }
        }
        
        public static string ChkLnkCacheColWithRngExp_s {
            get {
                return ResourceManager.GetString("ChkLnkCacheColWithRngExp_s", resourceCulture);
            }
        }
        
        public static string ChkLnkCacheVirWithRngLocExp_s {
            get {
                return ResourceManager.GetString("ChkLnkCacheVirWithRngLocExp_s", resourceCulture);
            }
        }
        
        public static string ChkLnkCacheWithExpOnRngLocWin_s {
            get {
                return ResourceManager.GetString("ChkLnkCacheWithExpOnRngLocWin_s", resourceCulture);
            }
        }
        
        public static string ChkLnkCacheWithNonQueryMode_s {
            get {
                return ResourceManager.GetString("ChkLnkCacheWithNonQueryMode_s", resourceCulture);
            }
        }
        
        public static string ChkLnkCacheWithSrvrSideExp_s {
            get {
                return ResourceManager.GetString("ChkLnkCacheWithSrvrSideExp_s", resourceCulture);
            }
        }
        
        public static string ChkLnkCacheWithSrvrSideRet_s {
            get {
                return ResourceManager.GetString("ChkLnkCacheWithSrvrSideRet_s", resourceCulture);
            }
        }
        
        public static string ChkLnkCacheWithSrvrSideVee_s {
            get {
                return ResourceManager.GetString("ChkLnkCacheWithSrvrSideVee_s", resourceCulture);
            }
        }
        
        public static string ChkRsevntDestCtxUserEventErr_s {
            get {
                return ResourceManager.GetString("ChkRsevntDestCtxUserEventErr_s", resourceCulture);
            }
        }
        
        public static string ChkRsevntDestCtxWaitYesErr_s {
            get {
                return ResourceManager.GetString("ChkRsevntDestCtxWaitYesErr_s", resourceCulture);
            }
        }
        
        public static string ChkStrMixedAccessNotAllowed_s {
            get {
                return ResourceManager.GetString("ChkStrMixedAccessNotAllowed_s", resourceCulture);
            }
        }
        
        public static string ChkStrMultiSrvrAccFlwSeq_s {
            get {
                return ResourceManager.GetString("ChkStrMultiSrvrAccFlwSeq_s", resourceCulture);
            }
        }
        
        public static string ChkStrMultiSrvrAccLoop_s {
            get {
                return ResourceManager.GetString("ChkStrMultiSrvrAccLoop_s", resourceCulture);
            }
        }
        
        public static string ChkStrRecommendationLimit_s {
            get {
                return ResourceManager.GetString("ChkStrRecommendationLimit_s", resourceCulture);
            }
        }
        
        public static string ChkStrSelprgWithNoParkOnClk_s {
            get {
                return ResourceManager.GetString("ChkStrSelprgWithNoParkOnClk_s", resourceCulture);
            }
        }
        
        public static string ChkStrSrvrAccWhileScreenBrowsing_s {
            get {
                return ResourceManager.GetString("ChkStrSrvrAccWhileScreenBrowsing_s", resourceCulture);
            }
        }
        
        public static string ChkStrUnknownOprInTp_s {
            get {
                return ResourceManager.GetString("ChkStrUnknownOprInTp_s", resourceCulture);
            }
        }
        
        public static string ChkWarnBadRetRefName_s {
            get {
                return ResourceManager.GetString("ChkWarnBadRetRefName_s", resourceCulture);
            }
        }
        
        public static string ChkWarnForLargeProg_s {
            get {
                return ResourceManager.GetString("ChkWarnForLargeProg_s", resourceCulture);
            }
        }
        
        public static string ChkWarnFormNameIsBlank_s {
            get {
                return ResourceManager.GetString("ChkWarnFormNameIsBlank_s", resourceCulture);
            }
        }
        
        public static string ChkWarnFormTypeIsNotSuported_s {
            get {
                return ResourceManager.GetString("ChkWarnFormTypeIsNotSuported_s", resourceCulture);
            }
        }
        
        public static string ChkWebsErrArgModified_s {
            get {
                return ResourceManager.GetString("ChkWebsErrArgModified_s", resourceCulture);
            }
        }
        
        public static string ChkWebsErrRcClientMUnknown_s {
            get {
                return ResourceManager.GetString("ChkWebsErrRcClientMUnknown_s", resourceCulture);
            }
        }
        
        public static string ChkWebsErrRcInvalidMethod_s {
            get {
                return ResourceManager.GetString("ChkWebsErrRcInvalidMethod_s", resourceCulture);
            }
        }
        
        public static string ChkWebsErrRcModeMismatch_s {
            get {
                return ResourceManager.GetString("ChkWebsErrRcModeMismatch_s", resourceCulture);
            }
        }
        
        public static string ChkWebsWarningRcTypeMismatch_s {
            get {
                return ResourceManager.GetString("ChkWebsWarningRcTypeMismatch_s", resourceCulture);
            }
        }
        
        public static string ChkWebsWarningUnequalArgs_s {
            get {
                return ResourceManager.GetString("ChkWebsWarningUnequalArgs_s", resourceCulture);
            }
        }
        
        public static string ChoiceControlDatasource_s {
            get {
                return ResourceManager.GetString("ChoiceControlDatasource_s", resourceCulture);
            }
        }
        
        public static string ChooseAncestorForm_s {
            get {
                return ResourceManager.GetString("ChooseAncestorForm_s", resourceCulture);
            }
        }
        
        public static string Class_s {
            get {
                return ResourceManager.GetString("Class_s", resourceCulture);
            }
        }
        
        public static string Clear_Selected_Value_s {
            get {
                return ResourceManager.GetString("Clear_Selected_Value_s", resourceCulture);
            }
        }
        
        public static string ClickDesc_s {
            get {
                return ResourceManager.GetString("ClickDesc_s", resourceCulture);
            }
        }
        
        public static string ClickOnNextToProceede_s {
            get {
                return ResourceManager.GetString("ClickOnNextToProceede_s", resourceCulture);
            }
        }
        
        public static string Client_s {
            get {
                return ResourceManager.GetString("Client_s", resourceCulture);
            }
        }
        
        public static string ClientAndServer_s {
            get {
                return ResourceManager.GetString("ClientAndServer_s", resourceCulture);
            }
        }
    }
}
