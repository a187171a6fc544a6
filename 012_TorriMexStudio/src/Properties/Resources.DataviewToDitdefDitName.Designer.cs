namespace TorriMex.Studio.Properties {
    public partial class Resources {

        public static string DataviewStrLocateTo_s {
            get {
                return ResourceManager.GetString("DataviewStrLocateTo_s", resourceCulture);
            }
        }
        
        public static string DataviewStrOpen_s {
            get {
                return ResourceManager.GetString("DataviewStrOpen_s", resourceCulture);
            }
        }
        
        public static string DataviewStrRangeFrom_s {
            get {
                return ResourceManager.GetString("DataviewStrRangeFrom_s", resourceCulture);
            }
        }
        
        public static string DataviewStrRangeTo_s {
            get {
                return ResourceManager.GetString("DataviewStrRangeTo_s", resourceCulture);
            }
        }
        
        public static string DataviewStrShare_s {
            get {
                return ResourceManager.GetString("DataviewStrShare_s", resourceCulture);
            }
        }
        
        public static string DataviewStrSuccessIndication_s {
            get {
                return ResourceManager.GetString("DataviewStrSuccessIndication_s", resourceCulture);
            }
        }
        
        public static string DataviewStrUpdateStyle_s {
            get {
                return ResourceManager.GetString("DataviewStrUpdateStyle_s", resourceCulture);
            }
        }
        
        public static string DataviewStrXmlSrcVar_s {
            get {
                return ResourceManager.GetString("DataviewStrXmlSrcVar_s", resourceCulture);
            }
        }
        
        public static string DatcntStrDspTypeMixup_s {
            get {
                return ResourceManager.GetString("DatcntStrDspTypeMixup_s", resourceCulture);
            }
        }
        
        public static string DatcntStrLnkTypeMixup_s {
            get {
                return ResourceManager.GetString("DatcntStrLnkTypeMixup_s", resourceCulture);
            }
        }
        
        public static string DatcntStrNoDisplayFld_s {
            get {
                return ResourceManager.GetString("DatcntStrNoDisplayFld_s", resourceCulture);
            }
        }
        
        public static string DatcntStrNoExp_s {
            get {
                return ResourceManager.GetString("DatcntStrNoExp_s", resourceCulture);
            }
        }
        
        public static string DatcntStrNoLinkFld_s {
            get {
                return ResourceManager.GetString("DatcntStrNoLinkFld_s", resourceCulture);
            }
        }
        
        public static string DatcntStrNoRngFld_s {
            get {
                return ResourceManager.GetString("DatcntStrNoRngFld_s", resourceCulture);
            }
        }
        
        public static string DatcntStrNoVar_s {
            get {
                return ResourceManager.GetString("DatcntStrNoVar_s", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap date {
            get {
                object obj = ResourceManager.GetObject("date", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string Date_Options_s {
            get {
                return ResourceManager.GetString("Date_Options_s", resourceCulture);
            }
        }
        
        public static string Date_Picture_s {
            get {
                return ResourceManager.GetString("Date_Picture_s", resourceCulture);
            }
        }
        
        public static string Date_s {
            get {
                return ResourceManager.GetString("Date_s", resourceCulture);
            }
        }
        
        public static string DateInteger_s {
            get {
                return ResourceManager.GetString("DateInteger_s", resourceCulture);
            }
        }
        
        public static string DateInteger1901_s {
            get {
                return ResourceManager.GetString("DateInteger1901_s", resourceCulture);
            }
        }
        
        public static string DateMagic_s {
            get {
                return ResourceManager.GetString("DateMagic_s", resourceCulture);
            }
        }
        
        public static string DateMagic1901_s {
            get {
                return ResourceManager.GetString("DateMagic1901_s", resourceCulture);
            }
        }
        
        public static string DateString_s {
            get {
                return ResourceManager.GetString("DateString_s", resourceCulture);
            }
        }
        
        public static string DateYymd_s {
            get {
                return ResourceManager.GetString("DateYymd_s", resourceCulture);
            }
        }
        
        public static string DbColumnsInvalidModelTypeError_s {
            get {
                return ResourceManager.GetString("DbColumnsInvalidModelTypeError_s", resourceCulture);
            }
        }
        
        public static string DbColumnsModelWithInvalidAttributeError_s {
            get {
                return ResourceManager.GetString("DbColumnsModelWithInvalidAttributeError_s", resourceCulture);
            }
        }
        
        public static string DbgAdd2watch_s {
            get {
                return ResourceManager.GetString("DbgAdd2watch_s", resourceCulture);
            }
        }
        
        public static string DbgApp2log_s {
            get {
                return ResourceManager.GetString("DbgApp2log_s", resourceCulture);
            }
        }
        
        public static string DbhErrKeyCannnotBeNonUnique_s {
            get {
                return ResourceManager.GetString("DbhErrKeyCannnotBeNonUnique_s", resourceCulture);
            }
        }
        
        public static string DbhErrTimeWitPartOfDateTimeBotAllowed_s {
            get {
                return ResourceManager.GetString("DbhErrTimeWitPartOfDateTimeBotAllowed_s", resourceCulture);
            }
        }
        
        public static string DbhSegmentErrColumnNotAllowed_s {
            get {
                return ResourceManager.GetString("DbhSegmentErrColumnNotAllowed_s", resourceCulture);
            }
        }
        
        public static string DbhtabStrEmptyDbname_s {
            get {
                return ResourceManager.GetString("DbhtabStrEmptyDbname_s", resourceCulture);
            }
        }
        
        public static string DbhtabStrErrConvertDatabase_s {
            get {
                return ResourceManager.GetString("DbhtabStrErrConvertDatabase_s", resourceCulture);
            }
        }
        
        public static string DbhtabStrErrNoDbSourcename_s {
            get {
                return ResourceManager.GetString("DbhtabStrErrNoDbSourcename_s", resourceCulture);
            }
        }
        
        public static string DbhtabStrExecuteConvert_s {
            get {
                return ResourceManager.GetString("DbhtabStrExecuteConvert_s", resourceCulture);
            }
        }
        
        public static string DbhtabStrFldCnt_s {
            get {
                return ResourceManager.GetString("DbhtabStrFldCnt_s", resourceCulture);
            }
        }
        
        public static string DbhtabStrKeyCnt_s {
            get {
                return ResourceManager.GetString("DbhtabStrKeyCnt_s", resourceCulture);
            }
        }
        
        public static string DbhtabStrLongRec_s {
            get {
                return ResourceManager.GetString("DbhtabStrLongRec_s", resourceCulture);
            }
        }
        
        public static string DbhtabStrNoblobmemo_s {
            get {
                return ResourceManager.GetString("DbhtabStrNoblobmemo_s", resourceCulture);
            }
        }
        
        public static string DbhtabStrNoDatabase_s {
            get {
                return ResourceManager.GetString("DbhtabStrNoDatabase_s", resourceCulture);
            }
        }
        
        public static string DbhtabStrNoDb_s {
            get {
                return ResourceManager.GetString("DbhtabStrNoDb_s", resourceCulture);
            }
        }
        
        public static string DbhtabStrNoKey_s {
            get {
                return ResourceManager.GetString("DbhtabStrNoKey_s", resourceCulture);
            }
        }
        
        public static string DbhtabStrNoKeyForDefault_s {
            get {
                return ResourceManager.GetString("DbhtabStrNoKeyForDefault_s", resourceCulture);
            }
        }
        
        public static string DbhtabStrNoKeyForUnique_s {
            get {
                return ResourceManager.GetString("DbhtabStrNoKeyForUnique_s", resourceCulture);
            }
        }
        
        public static string DbhtabStrNoKeyForVarlen_s {
            get {
                return ResourceManager.GetString("DbhtabStrNoKeyForVarlen_s", resourceCulture);
            }
        }
        
        public static string DbhtabStrNonuniPos_s {
            get {
                return ResourceManager.GetString("DbhtabStrNonuniPos_s", resourceCulture);
            }
        }
        
        public static string DbhtabStrNoTempDatabase_s {
            get {
                return ResourceManager.GetString("DbhtabStrNoTempDatabase_s", resourceCulture);
            }
        }
        
        public static string DbhtabStrOnlyBlobs_s {
            get {
                return ResourceManager.GetString("DbhtabStrOnlyBlobs_s", resourceCulture);
            }
        }
        
        public static string DbhtabStrSegCnt_s {
            get {
                return ResourceManager.GetString("DbhtabStrSegCnt_s", resourceCulture);
            }
        }
        
        public static string DbhtabStrTooLongDbname_s {
            get {
                return ResourceManager.GetString("DbhtabStrTooLongDbname_s", resourceCulture);
            }
        }
        
        public static string DbhtabStrTooLongXmlname_s {
            get {
                return ResourceManager.GetString("DbhtabStrTooLongXmlname_s", resourceCulture);
            }
        }
        
        public static string DbhtabStrTooManyBlobs_s {
            get {
                return ResourceManager.GetString("DbhtabStrTooManyBlobs_s", resourceCulture);
            }
        }
        
        public static string DbhtabStrTooManyMemos_s {
            get {
                return ResourceManager.GetString("DbhtabStrTooManyMemos_s", resourceCulture);
            }
        }
        
        public static string DbhtabStrZeroRec_s {
            get {
                return ResourceManager.GetString("DbhtabStrZeroRec_s", resourceCulture);
            }
        }
        
        public static string DBIndexName_s {
            get {
                return ResourceManager.GetString("DBIndexName_s", resourceCulture);
            }
        }
        
        public static string DBInfo_s {
            get {
                return ResourceManager.GetString("DBInfo_s", resourceCulture);
            }
        }
        
        public static string DBInfoHelp_s {
            get {
                return ResourceManager.GetString("DBInfoHelp_s", resourceCulture);
            }
        }
        
        public static string DblClickDesc_s {
            get {
                return ResourceManager.GetString("DblClickDesc_s", resourceCulture);
            }
        }
        
        public static string DBName_s {
            get {
                return ResourceManager.GetString("DBName_s", resourceCulture);
            }
        }
        
        public static string DBNameHelp_s {
            get {
                return ResourceManager.GetString("DBNameHelp_s", resourceCulture);
            }
        }
        
        public static string DbtabErrOpenModeCnflct_s {
            get {
                return ResourceManager.GetString("DbtabErrOpenModeCnflct_s", resourceCulture);
            }
        }
        
        public static string DbtabErrShrCnflct_s {
            get {
                return ResourceManager.GetString("DbtabErrShrCnflct_s", resourceCulture);
            }
        }
        
        public static string DbtabStrErrBlob_s {
            get {
                return ResourceManager.GetString("DbtabStrErrBlob_s", resourceCulture);
            }
        }
        
        public static string DbtabStrErrNoBlobNoExp_s {
            get {
                return ResourceManager.GetString("DbtabStrErrNoBlobNoExp_s", resourceCulture);
            }
        }
        
        public static string Deadlock_s {
            get {
                return ResourceManager.GetString("Deadlock_s", resourceCulture);
            }
        }
        
        public static string DebuggerBreakNow_s {
            get {
                return ResourceManager.GetString("DebuggerBreakNow_s", resourceCulture);
            }
        }
        
        public static string DebuggerContinue_s {
            get {
                return ResourceManager.GetString("DebuggerContinue_s", resourceCulture);
            }
        }
        
        public static string DebuggerOpenComponent_s {
            get {
                return ResourceManager.GetString("DebuggerOpenComponent_s", resourceCulture);
            }
        }
        
        public static string DebuggerStep_s {
            get {
                return ResourceManager.GetString("DebuggerStep_s", resourceCulture);
            }
        }
        
        public static string DebuggerStepInto_s {
            get {
                return ResourceManager.GetString("DebuggerStepInto_s", resourceCulture);
            }
        }
        
        public static string DebuggerStepOut_s {
            get {
                return ResourceManager.GetString("DebuggerStepOut_s", resourceCulture);
            }
        }
        
        public static string Declare_s {
            get {
                return ResourceManager.GetString("Declare_s", resourceCulture);
            }
        }
        
        public static string Default_s {
            get {
                return ResourceManager.GetString("Default_s", resourceCulture);
            }
        }
        
        public static string DefaultBounds_s {
            get {
                return ResourceManager.GetString("DefaultBounds_s", resourceCulture);
            }
        }
        
        public static string DefaultLocation_s {
            get {
                return ResourceManager.GetString("DefaultLocation_s", resourceCulture);
            }
        }
        
        public static string DefaultPosition_s {
            get {
                return ResourceManager.GetString("DefaultPosition_s", resourceCulture);
            }
        }
        
        public static string DelCurrentCharDesc_s {
            get {
                return ResourceManager.GetString("DelCurrentCharDesc_s", resourceCulture);
            }
        }
        
        public static string Delete_s {
            get {
                return ResourceManager.GetString("Delete_s", resourceCulture);
            }
        }
        
        public static string DeleteAll_s {
            get {
                return ResourceManager.GetString("DeleteAll_s", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap DeleteLine {
            get {
                object obj = ResourceManager.GetObject("DeleteLine", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string DeleteLineDesc_s {
            get {
                return ResourceManager.GetString("DeleteLineDesc_s", resourceCulture);
            }
        }
        
        public static string Delline_s {
            get {
                return ResourceManager.GetString("Delline_s", resourceCulture);
            }
        }
        
        public static string DelPreviousCharDesc_s {
            get {
                return ResourceManager.GetString("DelPreviousCharDesc_s", resourceCulture);
            }
        }
        
        public static string Descending_s {
            get {
                return ResourceManager.GetString("Descending_s", resourceCulture);
            }
        }
        
        public static string Description_s {
            get {
                return ResourceManager.GetString("Description_s", resourceCulture);
            }
        }
        
        public static string Destination_s {
            get {
                return ResourceManager.GetString("Destination_s", resourceCulture);
            }
        }
        
        public static string Detail_s {
            get {
                return ResourceManager.GetString("Detail_s", resourceCulture);
            }
        }
        
        public static string Details_s {
            get {
                return ResourceManager.GetString("Details_s", resourceCulture);
            }
        }
        
        public static string DiagonalLeft_s {
            get {
                return ResourceManager.GetString("DiagonalLeft_s", resourceCulture);
            }
        }
        
        public static string DiagonalLeftSymmetric_s {
            get {
                return ResourceManager.GetString("DiagonalLeftSymmetric_s", resourceCulture);
            }
        }
        
        public static string DiagonalRight_s {
            get {
                return ResourceManager.GetString("DiagonalRight_s", resourceCulture);
            }
        }
        
        public static string DiagonalRightSymmetric_s {
            get {
                return ResourceManager.GetString("DiagonalRightSymmetric_s", resourceCulture);
            }
        }
        
        public static string DialogUnits_s {
            get {
                return ResourceManager.GetString("DialogUnits_s", resourceCulture);
            }
        }
        
        public static string Differential_s {
            get {
                return ResourceManager.GetString("Differential_s", resourceCulture);
            }
        }
        
        public static string Dir_s {
            get {
                return ResourceManager.GetString("Dir_s", resourceCulture);
            }
        }
        
        public static string Direction_s {
            get {
                return ResourceManager.GetString("Direction_s", resourceCulture);
            }
        }
        
        public static string Direction_with_colon_s {
            get {
                return ResourceManager.GetString("Direction_with_colon_s", resourceCulture);
            }
        }
        
        public static string DirectionHelp_s {
            get {
                return ResourceManager.GetString("DirectionHelp_s", resourceCulture);
            }
        }
        
        public static string DirectSQL_s {
            get {
                return ResourceManager.GetString("DirectSQL_s", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap Disable {
            get {
                object obj = ResourceManager.GetObject("Disable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string DisableLine_s {
            get {
                return ResourceManager.GetString("DisableLine_s", resourceCulture);
            }
        }
        
        public static string DisplayForms_s {
            get {
                return ResourceManager.GetString("DisplayForms_s", resourceCulture);
            }
        }
        
        public static string DisplayIn_s {
            get {
                return ResourceManager.GetString("DisplayIn_s", resourceCulture);
            }
        }
        
        public static string DisplayLog_s {
            get {
                return ResourceManager.GetString("DisplayLog_s", resourceCulture);
            }
        }
        
        public static string DisplayLogCheckBoxString_s {
            get {
                return ResourceManager.GetString("DisplayLogCheckBoxString_s", resourceCulture);
            }
        }
        
        public static string DisplayMode_s {
            get {
                return ResourceManager.GetString("DisplayMode_s", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap DisplayZorder {
            get {
                object obj = ResourceManager.GetObject("DisplayZorder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string Distorted_s {
            get {
                return ResourceManager.GetString("Distorted_s", resourceCulture);
            }
        }
        
        public static string DITDEF_STR_CTRL_TREE_s {
            get {
                return ResourceManager.GetString("DITDEF_STR_CTRL_TREE_s", resourceCulture);
            }
        }
        
        public static string DitdefErrNotAllowDrag_s {
            get {
                return ResourceManager.GetString("DitdefErrNotAllowDrag_s", resourceCulture);
            }
        }
        
        public static string DitdefErrNotAllowDrop_s {
            get {
                return ResourceManager.GetString("DitdefErrNotAllowDrop_s", resourceCulture);
            }
        }
        
        public static string DitDefErrorNoTagsInHtmlForm_s {
            get {
                return ResourceManager.GetString("DitDefErrorNoTagsInHtmlForm_s", resourceCulture);
            }
        }
        
        public static string DitdefPropAutoWide_s {
            get {
                return ResourceManager.GetString("DitdefPropAutoWide_s", resourceCulture);
            }
        }
        
        public static string DitdefPropAutoWideHlp_s {
            get {
                return ResourceManager.GetString("DitdefPropAutoWideHlp_s", resourceCulture);
            }
        }
        
        public static string DitdefPropNavWithNoMarking_s {
            get {
                return ResourceManager.GetString("DitdefPropNavWithNoMarking_s", resourceCulture);
            }
        }
        
        public static string DitdefStr3defect_s {
            get {
                return ResourceManager.GetString("DitdefStr3defect_s", resourceCulture);
            }
        }
        
        public static string DitdefStr3States_s {
            get {
                return ResourceManager.GetString("DitdefStr3States_s", resourceCulture);
            }
        }
        
        public static string DitdefStrAction_s {
            get {
                return ResourceManager.GetString("DitdefStrAction_s", resourceCulture);
            }
        }
        
        public static string DitdefStrActivexClass_s {
            get {
                return ResourceManager.GetString("DitdefStrActivexClass_s", resourceCulture);
            }
        }
        
        public static string DitdefStrAlign_s {
            get {
                return ResourceManager.GetString("DitdefStrAlign_s", resourceCulture);
            }
        }
        
        public static string DitdefStrAlign3_s {
            get {
                return ResourceManager.GetString("DitdefStrAlign3_s", resourceCulture);
            }
        }
        
        public static string DitdefStrAlign4_s {
            get {
                return ResourceManager.GetString("DitdefStrAlign4_s", resourceCulture);
            }
        }
        
        public static string DitdefStrAlignFlwText_s {
            get {
                return ResourceManager.GetString("DitdefStrAlignFlwText_s", resourceCulture);
            }
        }
        
        public static string DitdefStrAlignFollowText_s {
            get {
                return ResourceManager.GetString("DitdefStrAlignFollowText_s", resourceCulture);
            }
        }
        
        public static string DitdefStrAlignment_s {
            get {
                return ResourceManager.GetString("DitdefStrAlignment_s", resourceCulture);
            }
        }
        
        public static string DitdefStrAlignmentv_s {
            get {
                return ResourceManager.GetString("DitdefStrAlignmentv_s", resourceCulture);
            }
        }
        
        public static string DitdefStrAlignv_s {
            get {
                return ResourceManager.GetString("DitdefStrAlignv_s", resourceCulture);
            }
        }
        
        public static string DitdefStrAllowDragging_s {
            get {
                return ResourceManager.GetString("DitdefStrAllowDragging_s", resourceCulture);
            }
        }
        
        public static string DitdefStrAllowDropping_s {
            get {
                return ResourceManager.GetString("DitdefStrAllowDropping_s", resourceCulture);
            }
        }
        
        public static string DitdefStrAllowedDir_s {
            get {
                return ResourceManager.GetString("DitdefStrAllowedDir_s", resourceCulture);
            }
        }
        
        public static string DitdefStrAllowedDirOpt_s {
            get {
                return ResourceManager.GetString("DitdefStrAllowedDirOpt_s", resourceCulture);
            }
        }
        
        public static string DitdefStrAllowFreezingColumns_s {
            get {
                return ResourceManager.GetString("DitdefStrAllowFreezingColumns_s", resourceCulture);
            }
        }
        
        public static string DitdefStrAllowNull_s {
            get {
                return ResourceManager.GetString("DitdefStrAllowNull_s", resourceCulture);
            }
        }
        
        public static string DitdefStrAllowPark_s {
            get {
                return ResourceManager.GetString("DitdefStrAllowPark_s", resourceCulture);
            }
        }
        
        public static string DitdefStrAllowReorder_s {
            get {
                return ResourceManager.GetString("DitdefStrAllowReorder_s", resourceCulture);
            }
        }
        
        public static string DitdefStrAllowResize_s {
            get {
                return ResourceManager.GetString("DitdefStrAllowResize_s", resourceCulture);
            }
        }
        
        public static string DitdefStrAllowZoom_s {
            get {
                return ResourceManager.GetString("DitdefStrAllowZoom_s", resourceCulture);
            }
        }
        
        public static string DitdefStrAlternateText_s {
            get {
                return ResourceManager.GetString("DitdefStrAlternateText_s", resourceCulture);
            }
        }
        
        public static string DitdefStrAlternatingBgColor_s {
            get {
                return ResourceManager.GetString("DitdefStrAlternatingBgColor_s", resourceCulture);
            }
        }
        
        public static string DitdefStrAppearance_s {
            get {
                return ResourceManager.GetString("DitdefStrAppearance_s", resourceCulture);
            }
        }
        
        public static string DitdefStrAttr_s {
            get {
                return ResourceManager.GetString("DitdefStrAttr_s", resourceCulture);
            }
        }
        
        public static string DitdefStrAttrVal_s {
            get {
                return ResourceManager.GetString("DitdefStrAttrVal_s", resourceCulture);
            }
        }
        
        public static string DitdefStrAutoDropDown_s {
            get {
                return ResourceManager.GetString("DitdefStrAutoDropDown_s", resourceCulture);
            }
        }
        
        public static string DitdefStrAutoExpand_s {
            get {
                return ResourceManager.GetString("DitdefStrAutoExpand_s", resourceCulture);
            }
        }
        
        public static string DitdefStrAutoFitTitle_s {
            get {
                return ResourceManager.GetString("DitdefStrAutoFitTitle_s", resourceCulture);
            }
        }
        
        public static string DitdefStrAutoRefresh_s {
            get {
                return ResourceManager.GetString("DitdefStrAutoRefresh_s", resourceCulture);
            }
        }
        
        public static string DitdefStrBgColor_s {
            get {
                return ResourceManager.GetString("DitdefStrBgColor_s", resourceCulture);
            }
        }
        
        public static string DitdefStrBindingLevel_s {
            get {
                return ResourceManager.GetString("DitdefStrBindingLevel_s", resourceCulture);
            }
        }
        
        public static string DitdefStrBorderStyle_s {
            get {
                return ResourceManager.GetString("DitdefStrBorderStyle_s", resourceCulture);
            }
        }
        
        public static string DitdefStrBorderWidth_s {
            get {
                return ResourceManager.GetString("DitdefStrBorderWidth_s", resourceCulture);
            }
        }
        
        public static string DitdefStrBrowser_s {
            get {
                return ResourceManager.GetString("DitdefStrBrowser_s", resourceCulture);
            }
        }
        
        public static string DitdefStrBrowserTbl_s {
            get {
                return ResourceManager.GetString("DitdefStrBrowserTbl_s", resourceCulture);
            }
        }
        
        public static string DitdefStrButtomPosInterval_s {
            get {
                return ResourceManager.GetString("DitdefStrButtomPosInterval_s", resourceCulture);
            }
        }
        
        public static string DitdefStrButtomPosIntervalOptions_s {
            get {
                return ResourceManager.GetString("DitdefStrButtomPosIntervalOptions_s", resourceCulture);
            }
        }
        
        public static string DitdefStrButtonCode_s {
            get {
                return ResourceManager.GetString("DitdefStrButtonCode_s", resourceCulture);
            }
        }
        
        public static string DitdefStrButtonStyle_s {
            get {
                return ResourceManager.GetString("DitdefStrButtonStyle_s", resourceCulture);
            }
        }
        
        public static string DitdefStrButtonTitle_s {
            get {
                return ResourceManager.GetString("DitdefStrButtonTitle_s", resourceCulture);
            }
        }
        
        public static string DitdefStrButtonType_s {
            get {
                return ResourceManager.GetString("DitdefStrButtonType_s", resourceCulture);
            }
        }
        
        public static string DitdefStrCellModel_s {
            get {
                return ResourceManager.GetString("DitdefStrCellModel_s", resourceCulture);
            }
        }
        
        public static string DitdefStrCellPadding_s {
            get {
                return ResourceManager.GetString("DitdefStrCellPadding_s", resourceCulture);
            }
        }
        
        public static string DitdefStrCellSpacing_s {
            get {
                return ResourceManager.GetString("DitdefStrCellSpacing_s", resourceCulture);
            }
        }
        
        public static string DitdefStrChcols_s {
            get {
                return ResourceManager.GetString("DitdefStrChcols_s", resourceCulture);
            }
        }
        
        public static string DitdefStrCheckboxStyles_s {
            get {
                return ResourceManager.GetString("DitdefStrCheckboxStyles_s", resourceCulture);
            }
        }
        
        public static string DitdefStrChild_s {
            get {
                return ResourceManager.GetString("DitdefStrChild_s", resourceCulture);
            }
        }
        
        public static string DitdefStrChkFilenameNotavailable_s {
            get {
                return ResourceManager.GetString("DitdefStrChkFilenameNotavailable_s", resourceCulture);
            }
        }
        
        public static string DitdefStrChkNodeFromTable_s {
            get {
                return ResourceManager.GetString("DitdefStrChkNodeFromTable_s", resourceCulture);
            }
        }
        
        public static string DitdefStrChkNodeidParentidCurrtask_s {
            get {
                return ResourceManager.GetString("DitdefStrChkNodeidParentidCurrtask_s", resourceCulture);
            }
        }
        
        public static string DitdefStrChkNodeidParentidSameVar_s {
            get {
                return ResourceManager.GetString("DitdefStrChkNodeidParentidSameVar_s", resourceCulture);
            }
        }
        
        public static string DitdefStrChkNodeImageIdx_s {
            get {
                return ResourceManager.GetString("DitdefStrChkNodeImageIdx_s", resourceCulture);
            }
        }
        
        public static string DitdefStrChkNodeSameDatatype_s {
            get {
                return ResourceManager.GetString("DitdefStrChkNodeSameDatatype_s", resourceCulture);
            }
        }
        
        public static string DitdefStrChkNodeSupportDatatype_s {
            get {
                return ResourceManager.GetString("DitdefStrChkNodeSupportDatatype_s", resourceCulture);
            }
        }
        
        public static string DitdefStrColAllowFiltering_s {
            get {
                return ResourceManager.GetString("DitdefStrColAllowFiltering_s", resourceCulture);
            }
        }
        
        public static string DitdefStrCollapsedImageidx_s {
            get {
                return ResourceManager.GetString("DitdefStrCollapsedImageidx_s", resourceCulture);
            }
        }
        
        public static string DitdefStrColNum_s {
            get {
                return ResourceManager.GetString("DitdefStrColNum_s", resourceCulture);
            }
        }
        
        public static string DitdefStrColor_s {
            get {
                return ResourceManager.GetString("DitdefStrColor_s", resourceCulture);
            }
        }
        
        public static string DitdefStrColSortable_s {
            get {
                return ResourceManager.GetString("DitdefStrColSortable_s", resourceCulture);
            }
        }
        
        public static string DitdefStrColumns_s {
            get {
                return ResourceManager.GetString("DitdefStrColumns_s", resourceCulture);
            }
        }
        
        public static string DitdefStrColumnsDivider_s {
            get {
                return ResourceManager.GetString("DitdefStrColumnsDivider_s", resourceCulture);
            }
        }
        
        public static string DitdefStrColumnTitle_s {
            get {
                return ResourceManager.GetString("DitdefStrColumnTitle_s", resourceCulture);
            }
        }
        
        public static string DitdefStrComboAsEdit_s {
            get {
                return ResourceManager.GetString("DitdefStrComboAsEdit_s", resourceCulture);
            }
        }
        
        public static string DitdefStrComboLines_s {
            get {
                return ResourceManager.GetString("DitdefStrComboLines_s", resourceCulture);
            }
        }
        
        public static string DitdefStrCommand_s {
            get {
                return ResourceManager.GetString("DitdefStrCommand_s", resourceCulture);
            }
        }
        
        public static string DitdefStrComment_s {
            get {
                return ResourceManager.GetString("DitdefStrComment_s", resourceCulture);
            }
        }
        
        public static string DitdefStrComRemoteHost_s {
            get {
                return ResourceManager.GetString("DitdefStrComRemoteHost_s", resourceCulture);
            }
        }
        
        public static string DitdefStrContextMenu_s {
            get {
                return ResourceManager.GetString("DitdefStrContextMenu_s", resourceCulture);
            }
        }
        
        public static string DitdefStrContextVars_s {
            get {
                return ResourceManager.GetString("DitdefStrContextVars_s", resourceCulture);
            }
        }
        
        public static string DitdefStrCtrlTree_s {
            get {
                return ResourceManager.GetString("DitdefStrCtrlTree_s", resourceCulture);
            }
        }
        
        public static string DitdefStrDatabaseDef_s {
            get {
                return ResourceManager.GetString("DitdefStrDatabaseDef_s", resourceCulture);
            }
        }
        
        public static string DitdefStrDbDefaultVal_s {
            get {
                return ResourceManager.GetString("DitdefStrDbDefaultVal_s", resourceCulture);
            }
        }
        
        public static string DitdefStrDbInfo_s {
            get {
                return ResourceManager.GetString("DitdefStrDbInfo_s", resourceCulture);
            }
        }
        
        public static string DitdefStrDbName_s {
            get {
                return ResourceManager.GetString("DitdefStrDbName_s", resourceCulture);
            }
        }
        
        public static string DitdefStrDbType_s {
            get {
                return ResourceManager.GetString("DitdefStrDbType_s", resourceCulture);
            }
        }
        
        public static string DitdefStrDefaultButton_s {
            get {
                return ResourceManager.GetString("DitdefStrDefaultButton_s", resourceCulture);
            }
        }
        
        public static string DitdefStrDefaultClass_s {
            get {
                return ResourceManager.GetString("DitdefStrDefaultClass_s", resourceCulture);
            }
        }
        
        public static string DitdefStrDefaultNull_s {
            get {
                return ResourceManager.GetString("DitdefStrDefaultNull_s", resourceCulture);
            }
        }
        
        public static string DitdefStrDefaultOutlet_s {
            get {
                return ResourceManager.GetString("DitdefStrDefaultOutlet_s", resourceCulture);
            }
        }
        
        public static string DitdefStrDefaultStyle_s {
            get {
                return ResourceManager.GetString("DitdefStrDefaultStyle_s", resourceCulture);
            }
        }
        
        public static string DitdefStrDefaultVal_s {
            get {
                return ResourceManager.GetString("DitdefStrDefaultVal_s", resourceCulture);
            }
        }
        
        public static string DitdefStrDiffUpdate_s {
            get {
                return ResourceManager.GetString("DitdefStrDiffUpdate_s", resourceCulture);
            }
        }
        
        public static string DitdefStrDisabledColor_s {
            get {
                return ResourceManager.GetString("DitdefStrDisabledColor_s", resourceCulture);
            }
        }
        
        public static string DitdefStrDispEditAsCombo_s {
            get {
                return ResourceManager.GetString("DitdefStrDispEditAsCombo_s", resourceCulture);
            }
        }
        
        public static string DitdefStrDisplayList_s {
            get {
                return ResourceManager.GetString("DitdefStrDisplayList_s", resourceCulture);
            }
        }
        
        public static string DitdefStrDisplayName_s {
            get {
                return ResourceManager.GetString("DitdefStrDisplayName_s", resourceCulture);
            }
        }
        
        public static string DitdefStrDitName_s {
            get {
                return ResourceManager.GetString("DitdefStrDitName_s", resourceCulture);
            }
        }
        
        public static string DitdefStrDitNameTk_s {
            get {
                return ResourceManager.GetString("DitdefStrDitNameTk_s", resourceCulture);
            }
        }
    }
}
