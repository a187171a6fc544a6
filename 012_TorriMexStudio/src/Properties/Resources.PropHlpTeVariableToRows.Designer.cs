namespace TorriMex.Studio.Properties {
    public partial class Resources {
        
        public static string PropHlpStrTeVariableValue_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeVariableValue_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeVariableVar_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeVariableVar_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeVarName_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeVarName_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeVarNum_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeVarNum_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeVerifyButtons_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeVerifyButtons_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeVerifyDefaultButton_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeVerifyDefaultButton_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeVerifyDisplay_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeVerifyDisplay_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeVerifyErrorLogAppend_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeVerifyErrorLogAppend_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeVerifyImage_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeVerifyImage_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeVerifyMode_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeVerifyMode_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeVerifyReturnValue_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeVerifyReturnValue_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeVerifyText_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeVerifyText_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeVerifyTitle_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeVerifyTitle_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeWait_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeWait_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeWsInputXsd_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeWsInputXsd_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeWsNamespace_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeWsNamespace_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeWsOperation_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeWsOperation_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeWsOutputXsd_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeWsOutputXsd_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeWsStyle_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeWsStyle_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeXmlSrcVar_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeXmlSrcVar_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrText_s {
            get {
                return ResourceManager.GetString("PropHlpStrText_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTextbase_s {
            get {
                return ResourceManager.GetString("PropHlpStrTextbase_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTextType_s {
            get {
                return ResourceManager.GetString("PropHlpStrTextType_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTitleBar_s {
            get {
                return ResourceManager.GetString("PropHlpStrTitleBar_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTitleHeight_s {
            get {
                return ResourceManager.GetString("PropHlpStrTitleHeight_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTitleOnEveryPage_s {
            get {
                return ResourceManager.GetString("PropHlpStrTitleOnEveryPage_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTitlePadding_s {
            get {
                return ResourceManager.GetString("PropHlpStrTitlePadding_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTokenPrefix_s {
            get {
                return ResourceManager.GetString("PropHlpStrTokenPrefix_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTokenSuffix_s {
            get {
                return ResourceManager.GetString("PropHlpStrTokenSuffix_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTooltip_s {
            get {
                return ResourceManager.GetString("PropHlpStrTooltip_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTopBorder_s {
            get {
                return ResourceManager.GetString("PropHlpStrTopBorder_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTopBorderMargin_s {
            get {
                return ResourceManager.GetString("PropHlpStrTopBorderMargin_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTrackSelection_s {
            get {
                return ResourceManager.GetString("PropHlpStrTrackSelection_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTranslation_s {
            get {
                return ResourceManager.GetString("PropHlpStrTranslation_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTranslator_s {
            get {
                return ResourceManager.GetString("PropHlpStrTranslator_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTrigger_s {
            get {
                return ResourceManager.GetString("PropHlpStrTrigger_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTypeLibrary_s {
            get {
                return ResourceManager.GetString("PropHlpStrTypeLibrary_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrUdpType_s {
            get {
                return ResourceManager.GetString("PropHlpStrUdpType_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrUom_s {
            get {
                return ResourceManager.GetString("PropHlpStrUom_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrUserstateid_s {
            get {
                return ResourceManager.GetString("PropHlpStrUserstateid_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrUserType_s {
            get {
                return ResourceManager.GetString("PropHlpStrUserType_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrVariableName_s {
            get {
                return ResourceManager.GetString("PropHlpStrVariableName_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrVerticalAlignment_s {
            get {
                return ResourceManager.GetString("PropHlpStrVerticalAlignment_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrVerticalFactor_s {
            get {
                return ResourceManager.GetString("PropHlpStrVerticalFactor_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrVerticalSpacing_s {
            get {
                return ResourceManager.GetString("PropHlpStrVerticalSpacing_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrViewedCurrency_s {
            get {
                return ResourceManager.GetString("PropHlpStrViewedCurrency_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrVisible_s {
            get {
                return ResourceManager.GetString("PropHlpStrVisible_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrVisibleLayersList_s {
            get {
                return ResourceManager.GetString("PropHlpStrVisibleLayersList_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrVisibleLines_s {
            get {
                return ResourceManager.GetString("PropHlpStrVisibleLines_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrVisitedColor_s {
            get {
                return ResourceManager.GetString("PropHlpStrVisitedColor_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrWallpaper_s {
            get {
                return ResourceManager.GetString("PropHlpStrWallpaper_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrWallpaperStyle_s {
            get {
                return ResourceManager.GetString("PropHlpStrWallpaperStyle_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrWebClientWindowType_s {
            get {
                return ResourceManager.GetString("PropHlpStrWebClientWindowType_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrWidthPercent_s {
            get {
                return ResourceManager.GetString("PropHlpStrWidthPercent_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrWindowMenu_s {
            get {
                return ResourceManager.GetString("PropHlpStrWindowMenu_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrWindowMinimumHeight_s {
            get {
                return ResourceManager.GetString("PropHlpStrWindowMinimumHeight_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrWindowMinimumWidth_s {
            get {
                return ResourceManager.GetString("PropHlpStrWindowMinimumWidth_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrWindowType_s {
            get {
                return ResourceManager.GetString("PropHlpStrWindowType_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrXmlOutput_s {
            get {
                return ResourceManager.GetString("PropHlpStrXmlOutput_s", resourceCulture);
            }
        }
        
        public static string PropHlpTabbingOrder_s {
            get {
                return ResourceManager.GetString("PropHlpTabbingOrder_s", resourceCulture);
            }
        }
        
        public static string PropHlpTabInto_s {
            get {
                return ResourceManager.GetString("PropHlpTabInto_s", resourceCulture);
            }
        }
        
        public static string PropHlpTabOrder_s {
            get {
                return ResourceManager.GetString("PropHlpTabOrder_s", resourceCulture);
            }
        }
        
        public static string PropHlpTitleColor_s {
            get {
                return ResourceManager.GetString("PropHlpTitleColor_s", resourceCulture);
            }
        }
        
        public static string PropHlpWebStyle_s {
            get {
                return ResourceManager.GetString("PropHlpWebStyle_s", resourceCulture);
            }
        }
        
        public static string PropSearchWindowTk_s {
            get {
                return ResourceManager.GetString("PropSearchWindowTk_s", resourceCulture);
            }
        }
        
        public static string PropStrBorder_s {
            get {
                return ResourceManager.GetString("PropStrBorder_s", resourceCulture);
            }
        }
        
        public static string PropStrContentTitle_s {
            get {
                return ResourceManager.GetString("PropStrContentTitle_s", resourceCulture);
            }
        }
        
        public static string PropStrDefaultStorage_s {
            get {
                return ResourceManager.GetString("PropStrDefaultStorage_s", resourceCulture);
            }
        }
        
        public static string PropStrDisplaStatusBar_s {
            get {
                return ResourceManager.GetString("PropStrDisplaStatusBar_s", resourceCulture);
            }
        }
        
        public static string PropStrDisplaToolbar_s {
            get {
                return ResourceManager.GetString("PropStrDisplaToolbar_s", resourceCulture);
            }
        }
        
        public static string PropStrDisplayMenu_s {
            get {
                return ResourceManager.GetString("PropStrDisplayMenu_s", resourceCulture);
            }
        }
        
        public static string PropStrHorizontalPlacement_s {
            get {
                return ResourceManager.GetString("PropStrHorizontalPlacement_s", resourceCulture);
            }
        }
        
        public static string PropStrMinimumHeight_s {
            get {
                return ResourceManager.GetString("PropStrMinimumHeight_s", resourceCulture);
            }
        }
        
        public static string PropStrMinimumWidth_s {
            get {
                return ResourceManager.GetString("PropStrMinimumWidth_s", resourceCulture);
            }
        }
        
        public static string PropStrPath_s {
            get {
                return ResourceManager.GetString("PropStrPath_s", resourceCulture);
            }
        }
        
        public static string PropStrPersistentFormState_s {
            get {
                return ResourceManager.GetString("PropStrPersistentFormState_s", resourceCulture);
            }
        }
        
        public static string PropStrPulldownMenu_s {
            get {
                return ResourceManager.GetString("PropStrPulldownMenu_s", resourceCulture);
            }
        }
        
        public static string PropStrRefreshWhenHidden_s {
            get {
                return ResourceManager.GetString("PropStrRefreshWhenHidden_s", resourceCulture);
            }
        }
        
        public static string PropStrRequired_s {
            get {
                return ResourceManager.GetString("PropStrRequired_s", resourceCulture);
            }
        }
        
        public static string PropStrShowInWindowMenu_s {
            get {
                return ResourceManager.GetString("PropStrShowInWindowMenu_s", resourceCulture);
            }
        }
        
        public static string PropStrShowScrollbar_s {
            get {
                return ResourceManager.GetString("PropStrShowScrollbar_s", resourceCulture);
            }
        }
        
        public static string PropStrShowTitle_s {
            get {
                return ResourceManager.GetString("PropStrShowTitle_s", resourceCulture);
            }
        }
        
        public static string PropStrSplitOffset_s {
            get {
                return ResourceManager.GetString("PropStrSplitOffset_s", resourceCulture);
            }
        }
        
        public static string PropStrSplitPlacemet_s {
            get {
                return ResourceManager.GetString("PropStrSplitPlacemet_s", resourceCulture);
            }
        }
        
        public static string PropStrSplitPrimaryDisplay_s {
            get {
                return ResourceManager.GetString("PropStrSplitPrimaryDisplay_s", resourceCulture);
            }
        }
        
        public static string PropStrSplitPrimaryMinSize_s {
            get {
                return ResourceManager.GetString("PropStrSplitPrimaryMinSize_s", resourceCulture);
            }
        }
        
        public static string PropStrSplitSecondayMinSize_s {
            get {
                return ResourceManager.GetString("PropStrSplitSecondayMinSize_s", resourceCulture);
            }
        }
        
        public static string PropStrSplitStyle_s {
            get {
                return ResourceManager.GetString("PropStrSplitStyle_s", resourceCulture);
            }
        }
        
        public static string PropStrSplitWindow_s {
            get {
                return ResourceManager.GetString("PropStrSplitWindow_s", resourceCulture);
            }
        }
        
        public static string PropStrSplitWindowChild_s {
            get {
                return ResourceManager.GetString("PropStrSplitWindowChild_s", resourceCulture);
            }
        }
        
        public static string PropStrStartupMode_s {
            get {
                return ResourceManager.GetString("PropStrStartupMode_s", resourceCulture);
            }
        }
        
        public static string PropStrUserstateid_s {
            get {
                return ResourceManager.GetString("PropStrUserstateid_s", resourceCulture);
            }
        }
        
        public static string PropStrVerticalPlacement_s {
            get {
                return ResourceManager.GetString("PropStrVerticalPlacement_s", resourceCulture);
            }
        }
        
        public static string PropStrWindowType_s {
            get {
                return ResourceManager.GetString("PropStrWindowType_s", resourceCulture);
            }
        }
        
        public static string PrpsheetStrCustomPropertiesTitle_s {
            get {
                return ResourceManager.GetString("PrpsheetStrCustomPropertiesTitle_s", resourceCulture);
            }
        }
        
        public static string PrpsheetStrCustomValidatorsTitle_s {
            get {
                return ResourceManager.GetString("PrpsheetStrCustomValidatorsTitle_s", resourceCulture);
            }
        }
        
        public static string Public_s {
            get {
                return ResourceManager.GetString("Public_s", resourceCulture);
            }
        }
        
        public static string PublicName_s {
            get {
                return ResourceManager.GetString("PublicName_s", resourceCulture);
            }
        }
        
        public static string PublicRightsAccessKey_s {
            get {
                return ResourceManager.GetString("PublicRightsAccessKey_s", resourceCulture);
            }
        }
        
        public static string PublicUserEvent_s {
            get {
                return ResourceManager.GetString("PublicUserEvent_s", resourceCulture);
            }
        }
        
        public static string Push_s {
            get {
                return ResourceManager.GetString("Push_s", resourceCulture);
            }
        }
        
        public static string PushButton_s {
            get {
                return ResourceManager.GetString("PushButton_s", resourceCulture);
            }
        }
        
        public static string Quarto_s {
            get {
                return ResourceManager.GetString("Quarto_s", resourceCulture);
            }
        }
        
        public static string Query_s {
            get {
                return ResourceManager.GetString("Query_s", resourceCulture);
            }
        }
        
        public static string QueryRecordsDesc_s {
            get {
                return ResourceManager.GetString("QueryRecordsDesc_s", resourceCulture);
            }
        }
        
        public static string Question_s {
            get {
                return ResourceManager.GetString("Question_s", resourceCulture);
            }
        }
        
        public static string Quick_s {
            get {
                return ResourceManager.GetString("Quick_s", resourceCulture);
            }
        }
        
        public static string Quit_s {
            get {
                return ResourceManager.GetString("Quit_s", resourceCulture);
            }
        }
        
        public static string QuitDesc_s {
            get {
                return ResourceManager.GetString("QuitDesc_s", resourceCulture);
            }
        }
        
        public static string Radio_s {
            get {
                return ResourceManager.GetString("Radio_s", resourceCulture);
            }
        }
        
        public static string Radiobutton_s {
            get {
                return ResourceManager.GetString("Radiobutton_s", resourceCulture);
            }
        }
        
        public static string RaiseEvent_s {
            get {
                return ResourceManager.GetString("RaiseEvent_s", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap range {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("range", resourceCulture)));
            }
        }
        
        public static string Range_s {
            get {
                return ResourceManager.GetString("Range_s", resourceCulture);
            }
        }
        
        public static string Range_with_colon_s {
            get {
                return ResourceManager.GetString("Range_with_colon_s", resourceCulture);
            }
        }
        
        public static string RangeMode_s {
            get {
                return ResourceManager.GetString("RangeMode_s", resourceCulture);
            }
        }
        
        public static string RangeModeErrorEqualMode_s {
            get {
                return ResourceManager.GetString("RangeModeErrorEqualMode_s", resourceCulture);
            }
        }
        
        public static string RangeModeErrorTwoRange_s {
            get {
                return ResourceManager.GetString("RangeModeErrorTwoRange_s", resourceCulture);
            }
        }
        
        public static string RangeModeHelp_s {
            get {
                return ResourceManager.GetString("RangeModeHelp_s", resourceCulture);
            }
        }
        
        public static string RangeofRecordsDesc_s {
            get {
                return ResourceManager.GetString("RangeofRecordsDesc_s", resourceCulture);
            }
        }
        
        public static string RangeSelection_s {
            get {
                return ResourceManager.GetString("RangeSelection_s", resourceCulture);
            }
        }
        
        public static string RangeStrErrNoVar_s {
            get {
                return ResourceManager.GetString("RangeStrErrNoVar_s", resourceCulture);
            }
        }
        
        public static string RangeVariableErrorEqualMode_s {
            get {
                return ResourceManager.GetString("RangeVariableErrorEqualMode_s", resourceCulture);
            }
        }
        
        public static string RangeVariableErrorTwoRange_s {
            get {
                return ResourceManager.GetString("RangeVariableErrorTwoRange_s", resourceCulture);
            }
        }
        
        public static string RangeVariableSelectionError_s {
            get {
                return ResourceManager.GetString("RangeVariableSelectionError_s", resourceCulture);
            }
        }
        
        public static string RbStrBadDisplay_s {
            get {
                return ResourceManager.GetString("RbStrBadDisplay_s", resourceCulture);
            }
        }
        
        public static string RbStrBadRng_s {
            get {
                return ResourceManager.GetString("RbStrBadRng_s", resourceCulture);
            }
        }
        
        public static string RbStrDisplstExpNotAlpha_s {
            get {
                return ResourceManager.GetString("RbStrDisplstExpNotAlpha_s", resourceCulture);
            }
        }
        
        public static string RbStrDupLabel_s {
            get {
                return ResourceManager.GetString("RbStrDupLabel_s", resourceCulture);
            }
        }
        
        public static string RbStrDupRng_s {
            get {
                return ResourceManager.GetString("RbStrDupRng_s", resourceCulture);
            }
        }
        
        public static string RbStrNoItemslst_s {
            get {
                return ResourceManager.GetString("RbStrNoItemslst_s", resourceCulture);
            }
        }
        
        public static string RbStrNoLabel_s {
            get {
                return ResourceManager.GetString("RbStrNoLabel_s", resourceCulture);
            }
        }
        
        public static string RbStrNoRng_s {
            get {
                return ResourceManager.GetString("RbStrNoRng_s", resourceCulture);
            }
        }
        
        public static string RCDisplay_s {
            get {
                return ResourceManager.GetString("RCDisplay_s", resourceCulture);
            }
        }
        
        public static string RCFrame_s {
            get {
                return ResourceManager.GetString("RCFrame_s", resourceCulture);
            }
        }
        
        public static string RcPrgFontNotSupportInDotnet_s {
            get {
                return ResourceManager.GetString("RcPrgFontNotSupportInDotnet_s", resourceCulture);
            }
        }
        
        public static string RcPrgFontNotSupportOrientation_s {
            get {
                return ResourceManager.GetString("RcPrgFontNotSupportOrientation_s", resourceCulture);
            }
        }
        
        public static string Read_s {
            get {
                return ResourceManager.GetString("Read_s", resourceCulture);
            }
        }
        
        public static string ReadOnly_s {
            get {
                return ResourceManager.GetString("ReadOnly_s", resourceCulture);
            }
        }
        
        public static string Real_s {
            get {
                return ResourceManager.GetString("Real_s", resourceCulture);
            }
        }
        
        public static string ReapeatIndex_s {
            get {
                return ResourceManager.GetString("ReapeatIndex_s", resourceCulture);
            }
        }
        
        public static string RecLocked_s {
            get {
                return ResourceManager.GetString("RecLocked_s", resourceCulture);
            }
        }
        
        public static string Record_s {
            get {
                return ResourceManager.GetString("Record_s", resourceCulture);
            }
        }
        
        public static string RecordFlushDesc_s {
            get {
                return ResourceManager.GetString("RecordFlushDesc_s", resourceCulture);
            }
        }
        
        public static string Rect_s {
            get {
                return ResourceManager.GetString("Rect_s", resourceCulture);
            }
        }
        
        public static System.Drawing.Icon RectEllipse16x16 {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("RectEllipse16x16", resourceCulture)));
            }
        }
        
        public static string RecUpdated_s {
            get {
                return ResourceManager.GetString("RecUpdated_s", resourceCulture);
            }
        }
        
        public static string Redit_s {
            get {
                return ResourceManager.GetString("Redit_s", resourceCulture);
            }
        }
        
        public static string Ref_s {
            get {
                return ResourceManager.GetString("Ref_s", resourceCulture);
            }
        }
        
        public static string ReferencedTable_s {
            get {
                return ResourceManager.GetString("ReferencedTable_s", resourceCulture);
            }
        }
        
        public static string ReferencedTableHelp_s {
            get {
                return ResourceManager.GetString("ReferencedTableHelp_s", resourceCulture);
            }
        }
        
        public static string ReferenceTablesColumn_s {
            get {
                return ResourceManager.GetString("ReferenceTablesColumn_s", resourceCulture);
            }
        }
        
        public static string RegularLine_s {
            get {
                return ResourceManager.GetString("RegularLine_s", resourceCulture);
            }
        }
        
        public static string Reindex_s {
            get {
                return ResourceManager.GetString("Reindex_s", resourceCulture);
            }
        }
        
        public static string RemainInCurrentRecord_s {
            get {
                return ResourceManager.GetString("RemainInCurrentRecord_s", resourceCulture);
            }
        }
        
        public static string Remark_s {
            get {
                return ResourceManager.GetString("Remark_s", resourceCulture);
            }
        }
        
        public static string Remote_s {
            get {
                return ResourceManager.GetString("Remote_s", resourceCulture);
            }
        }
        
        public static string RemoteDebuggerRight_s {
            get {
                return ResourceManager.GetString("RemoteDebuggerRight_s", resourceCulture);
            }
        }
        
        public static string RenameFolder_s {
            get {
                return ResourceManager.GetString("RenameFolder_s", resourceCulture);
            }
        }
        
        public static string RepCopydsp_s {
            get {
                return ResourceManager.GetString("RepCopydsp_s", resourceCulture);
            }
        }
        
        public static string RepCredsp_s {
            get {
                return ResourceManager.GetString("RepCredsp_s", resourceCulture);
            }
        }
        
        public static string RepCreprg_s {
            get {
                return ResourceManager.GetString("RepCreprg_s", resourceCulture);
            }
        }
        
        public static string RepCrestddsp_s {
            get {
                return ResourceManager.GetString("RepCrestddsp_s", resourceCulture);
            }
        }
        
        public static string RepeatableItems_s {
            get {
                return ResourceManager.GetString("RepeatableItems_s", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap RepeatEntries {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("RepeatEntries", resourceCulture)));
            }
        }
        
        public static string RepeatEntries_s {
            get {
                return ResourceManager.GetString("RepeatEntries_s", resourceCulture);
            }
        }
        
        public static string RepEditdsp_s {
            get {
                return ResourceManager.GetString("RepEditdsp_s", resourceCulture);
            }
        }
        
        public static string Replace_s {
            get {
                return ResourceManager.GetString("Replace_s", resourceCulture);
            }
        }
        
        public static string ReplaceAll_s {
            get {
                return ResourceManager.GetString("ReplaceAll_s", resourceCulture);
            }
        }
        
        public static string ReplaceSelectedText_s {
            get {
                return ResourceManager.GetString("ReplaceSelectedText_s", resourceCulture);
            }
        }
        
        public static string RepNxttab_s {
            get {
                return ResourceManager.GetString("RepNxttab_s", resourceCulture);
            }
        }
        
        public static string ReportNumber_s {
            get {
                return ResourceManager.GetString("ReportNumber_s", resourceCulture);
            }
        }
        
        public static string Repository_s {
            get {
                return ResourceManager.GetString("Repository_s", resourceCulture);
            }
        }
        
        public static string RepositoryFileDescription_s {
            get {
                return ResourceManager.GetString("RepositoryFileDescription_s", resourceCulture);
            }
        }
        
        public static string RepositoryFolderDescription_s {
            get {
                return ResourceManager.GetString("RepositoryFolderDescription_s", resourceCulture);
            }
        }
        
        public static string RepPrvtab_s {
            get {
                return ResourceManager.GetString("RepPrvtab_s", resourceCulture);
            }
        }
        
        public static string Requester_s {
            get {
                return ResourceManager.GetString("Requester_s", resourceCulture);
            }
        }
        
        public static string Reset_s {
            get {
                return ResourceManager.GetString("Reset_s", resourceCulture);
            }
        }
        
        public static string ResetRuntime_s {
            get {
                return ResourceManager.GetString("ResetRuntime_s", resourceCulture);
            }
        }
        
        public static string Resident_s {
            get {
                return ResourceManager.GetString("Resident_s", resourceCulture);
            }
        }
        
        public static string Resolution_s {
            get {
                return ResourceManager.GetString("Resolution_s", resourceCulture);
            }
        }
        
        public static string Result_s {
            get {
                return ResourceManager.GetString("Result_s", resourceCulture);
            }
        }
        
        public static string RetryCancel_s {
            get {
                return ResourceManager.GetString("RetryCancel_s", resourceCulture);
            }
        }
        
        public static string ReturnAttributeDescription_s {
            get {
                return ResourceManager.GetString("ReturnAttributeDescription_s", resourceCulture);
            }
        }
        
        public static string ReturnFromObject_s {
            get {
                return ResourceManager.GetString("ReturnFromObject_s", resourceCulture);
            }
        }
        
        public static string Returns_s {
            get {
                return ResourceManager.GetString("Returns_s", resourceCulture);
            }
        }
        
        public static string ReturntoObject_s {
            get {
                return ResourceManager.GetString("ReturntoObject_s", resourceCulture);
            }
        }
        
        public static string Reverse_s {
            get {
                return ResourceManager.GetString("Reverse_s", resourceCulture);
            }
        }
        
        public static string Reversed_s {
            get {
                return ResourceManager.GetString("Reversed_s", resourceCulture);
            }
        }
        
        public static string Revert_s {
            get {
                return ResourceManager.GetString("Revert_s", resourceCulture);
            }
        }
        
        public static string RichClient_s {
            get {
                return ResourceManager.GetString("RichClient_s", resourceCulture);
            }
        }
        
        public static string RichClientMdi_s {
            get {
                return ResourceManager.GetString("RichClientMdi_s", resourceCulture);
            }
        }
        
        public static string RichclientOptInfo_s {
            get {
                return ResourceManager.GetString("RichclientOptInfo_s", resourceCulture);
            }
        }
        
        public static string RichEdit_s {
            get {
                return ResourceManager.GetString("RichEdit_s", resourceCulture);
            }
        }
        
        public static string RichText_s {
            get {
                return ResourceManager.GetString("RichText_s", resourceCulture);
            }
        }
        
        public static System.Drawing.Icon RichText16x16 {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("RichText16x16", resourceCulture)));
            }
        }
        
        public static string RichTextDialogDefaultString_s {
            get {
                return ResourceManager.GetString("RichTextDialogDefaultString_s", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap right {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("right", resourceCulture)));
            }
        }
        
        public static string Right_s {
            get {
                return ResourceManager.GetString("Right_s", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap rights {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("rights", resourceCulture)));
            }
        }
        
        public static string Rights_s {
            get {
                return ResourceManager.GetString("Rights_s", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap rightsToolbarButton {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("rightsToolbarButton", resourceCulture)));
            }
        }
        
        public static string RmcStrDisabledForJ2ee_s {
            get {
                return ResourceManager.GetString("RmcStrDisabledForJ2ee_s", resourceCulture);
            }
        }
        
        public static string RngtabWarnSqlwhereDeferredTmode_s {
            get {
                return ResourceManager.GetString("RngtabWarnSqlwhereDeferredTmode_s", resourceCulture);
            }
        }
        
        public static string RngtabWarnSqlwhereIgnoredInRcbcTask_s {
            get {
                return ResourceManager.GetString("RngtabWarnSqlwhereIgnoredInRcbcTask_s", resourceCulture);
            }
        }
        
        public static string RootElementName_s {
            get {
                return ResourceManager.GetString("RootElementName_s", resourceCulture);
            }
        }
        
        public static string RootFolderDialogDescription_s {
            get {
                return ResourceManager.GetString("RootFolderDialogDescription_s", resourceCulture);
            }
        }
        
        public static string RoundRect_s {
            get {
                return ResourceManager.GetString("RoundRect_s", resourceCulture);
            }
        }
        
        public static string RouteName_s {
            get {
                return ResourceManager.GetString("RouteName_s", resourceCulture);
            }
        }
        
        public static string Row_s {
            get {
                return ResourceManager.GetString("Row_s", resourceCulture);
            }
        }
        
        public static string RowHeight_s {
            get {
                return ResourceManager.GetString("RowHeight_s", resourceCulture);
            }
        }
        
        public static string RowId_s {
            get {
                return ResourceManager.GetString("RowId_s", resourceCulture);
            }
        }
        
        public static string Rows_s {
            get {
                return ResourceManager.GetString("Rows_s", resourceCulture);
            }
        }
    }
}
