namespace TorriMex.Studio.Properties {
    public partial class Resources {
        
        public static string PropHlpStrLength_s {
            get {
                return ResourceManager.GetString("PropHlpStrLength_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrLineDivider_s {
            get {
                return ResourceManager.GetString("PropHlpStrLineDivider_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrLinesAtRoot_s {
            get {
                return ResourceManager.GetString("PropHlpStrLinesAtRoot_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrLinesInTable_s {
            get {
                return ResourceManager.GetString("PropHlpStrLinesInTable_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrLineStyle_s {
            get {
                return ResourceManager.GetString("PropHlpStrLineStyle_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrLineWidth_s {
            get {
                return ResourceManager.GetString("PropHlpStrLineWidth_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrLinkField_s {
            get {
                return ResourceManager.GetString("PropHlpStrLinkField_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrLoadImageFrom_s {
            get {
                return ResourceManager.GetString("PropHlpStrLoadImageFrom_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrMarkingColumn_s {
            get {
                return ResourceManager.GetString("PropHlpStrMarkingColumn_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrMaxBox_s {
            get {
                return ResourceManager.GetString("PropHlpStrMaxBox_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrMergeFields_s {
            get {
                return ResourceManager.GetString("PropHlpStrMergeFields_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrMergeTags_s {
            get {
                return ResourceManager.GetString("PropHlpStrMergeTags_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrMinBox_s {
            get {
                return ResourceManager.GetString("PropHlpStrMinBox_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrModal_s {
            get {
                return ResourceManager.GetString("PropHlpStrModal_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrModalWindow_s {
            get {
                return ResourceManager.GetString("PropHlpStrModalWindow_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrModel_s {
            get {
                return ResourceManager.GetString("PropHlpStrModel_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrModifiable_s {
            get {
                return ResourceManager.GetString("PropHlpStrModifiable_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrModifyInQuery_s {
            get {
                return ResourceManager.GetString("PropHlpStrModifyInQuery_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrMousedownClass_s {
            get {
                return ResourceManager.GetString("PropHlpStrMousedownClass_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrMousedownStyle_s {
            get {
                return ResourceManager.GetString("PropHlpStrMousedownStyle_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrMouseoverClass_s {
            get {
                return ResourceManager.GetString("PropHlpStrMouseoverClass_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrMouseoverStyle_s {
            get {
                return ResourceManager.GetString("PropHlpStrMouseoverStyle_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrMultiline_s {
            get {
                return ResourceManager.GetString("PropHlpStrMultiline_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrMultilineAllowCr_s {
            get {
                return ResourceManager.GetString("PropHlpStrMultilineAllowCr_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrMultilineGeneral_s {
            get {
                return ResourceManager.GetString("PropHlpStrMultilineGeneral_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrMultilineHorzScroll_s {
            get {
                return ResourceManager.GetString("PropHlpStrMultilineHorzScroll_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrMultilineVertScroll_s {
            get {
                return ResourceManager.GetString("PropHlpStrMultilineVertScroll_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrMultimarkingForTreeandtable_s {
            get {
                return ResourceManager.GetString("PropHlpStrMultimarkingForTreeandtable_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrMustInput_s {
            get {
                return ResourceManager.GetString("PropHlpStrMustInput_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrName_s {
            get {
                return ResourceManager.GetString("PropHlpStrName_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrNodeId_s {
            get {
                return ResourceManager.GetString("PropHlpStrNodeId_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrNodeParentid_s {
            get {
                return ResourceManager.GetString("PropHlpStrNodeParentid_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrNoSelectRows_s {
            get {
                return ResourceManager.GetString("PropHlpStrNoSelectRows_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrNullDsp_s {
            get {
                return ResourceManager.GetString("PropHlpStrNullDsp_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrNullVal_s {
            get {
                return ResourceManager.GetString("PropHlpStrNullVal_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrObjectType_s {
            get {
                return ResourceManager.GetString("PropHlpStrObjectType_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrObjStoredAs_s {
            get {
                return ResourceManager.GetString("PropHlpStrObjStoredAs_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrObjSubName_s {
            get {
                return ResourceManager.GetString("PropHlpStrObjSubName_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrOleAutoLinkUpdate_s {
            get {
                return ResourceManager.GetString("PropHlpStrOleAutoLinkUpdate_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrOleClass_s {
            get {
                return ResourceManager.GetString("PropHlpStrOleClass_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrOleDisplayAs_s {
            get {
                return ResourceManager.GetString("PropHlpStrOleDisplayAs_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrOleStoredAs_s {
            get {
                return ResourceManager.GetString("PropHlpStrOleStoredAs_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrOleUseFrameType_s {
            get {
                return ResourceManager.GetString("PropHlpStrOleUseFrameType_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrParameters_s {
            get {
                return ResourceManager.GetString("PropHlpStrParameters_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrParkedCollapsedImageidx_s {
            get {
                return ResourceManager.GetString("PropHlpStrParkedCollapsedImageidx_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrParkedExpandedImageidx_s {
            get {
                return ResourceManager.GetString("PropHlpStrParkedExpandedImageidx_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrPassword_s {
            get {
                return ResourceManager.GetString("PropHlpStrPassword_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrPath_s {
            get {
                return ResourceManager.GetString("PropHlpStrPath_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrPersistentFormState_s {
            get {
                return ResourceManager.GetString("PropHlpStrPersistentFormState_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrPicture_s {
            get {
                return ResourceManager.GetString("PropHlpStrPicture_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrPreload_s {
            get {
                return ResourceManager.GetString("PropHlpStrPreload_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrPrintAttributeControl_s {
            get {
                return ResourceManager.GetString("PropHlpStrPrintAttributeControl_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrPrintAttributeForm_s {
            get {
                return ResourceManager.GetString("PropHlpStrPrintAttributeForm_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrPrompt_s {
            get {
                return ResourceManager.GetString("PropHlpStrPrompt_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrPulldownMenu_s {
            get {
                return ResourceManager.GetString("PropHlpStrPulldownMenu_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrRaiseAt_s {
            get {
                return ResourceManager.GetString("PropHlpStrRaiseAt_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrRange_s {
            get {
                return ResourceManager.GetString("PropHlpStrRange_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrRbAppearance_s {
            get {
                return ResourceManager.GetString("PropHlpStrRbAppearance_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrRefreshWhenHidden_s {
            get {
                return ResourceManager.GetString("PropHlpStrRefreshWhenHidden_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrRelative_s {
            get {
                return ResourceManager.GetString("PropHlpStrRelative_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrRepeatLine_s {
            get {
                return ResourceManager.GetString("PropHlpStrRepeatLine_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrReturnAction_s {
            get {
                return ResourceManager.GetString("PropHlpStrReturnAction_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrRichClient_s {
            get {
                return ResourceManager.GetString("PropHlpStrRichClient_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrRichClientTbl_s {
            get {
                return ResourceManager.GetString("PropHlpStrRichClientTbl_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrRightBorder_s {
            get {
                return ResourceManager.GetString("PropHlpStrRightBorder_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrRightleft_s {
            get {
                return ResourceManager.GetString("PropHlpStrRightleft_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrRootValue_s {
            get {
                return ResourceManager.GetString("PropHlpStrRootValue_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrRowBgColor_s {
            get {
                return ResourceManager.GetString("PropHlpStrRowBgColor_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrRowHeight_s {
            get {
                return ResourceManager.GetString("PropHlpStrRowHeight_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrRowPlacement_s {
            get {
                return ResourceManager.GetString("PropHlpStrRowPlacement_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrScroll_s {
            get {
                return ResourceManager.GetString("PropHlpStrScroll_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrScrollBar_s {
            get {
                return ResourceManager.GetString("PropHlpStrScrollBar_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrSelectionMode_s {
            get {
                return ResourceManager.GetString("PropHlpStrSelectionMode_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrSelectMode_s {
            get {
                return ResourceManager.GetString("PropHlpStrSelectMode_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrSelectProgram_s {
            get {
                return ResourceManager.GetString("PropHlpStrSelectProgram_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrShowButtons_s {
            get {
                return ResourceManager.GetString("PropHlpStrShowButtons_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrShowFullRow_s {
            get {
                return ResourceManager.GetString("PropHlpStrShowFullRow_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrShowFullRowRichClient_s {
            get {
                return ResourceManager.GetString("PropHlpStrShowFullRowRichClient_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrShowGrid_s {
            get {
                return ResourceManager.GetString("PropHlpStrShowGrid_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrShowLastDivider_s {
            get {
                return ResourceManager.GetString("PropHlpStrShowLastDivider_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrShowLines_s {
            get {
                return ResourceManager.GetString("PropHlpStrShowLines_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrShowRoot_s {
            get {
                return ResourceManager.GetString("PropHlpStrShowRoot_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrShowScrollsBar_s {
            get {
                return ResourceManager.GetString("PropHlpStrShowScrollsBar_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrSliderStep_s {
            get {
                return ResourceManager.GetString("PropHlpStrSliderStep_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrSliderStyle_s {
            get {
                return ResourceManager.GetString("PropHlpStrSliderStyle_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrSort_s {
            get {
                return ResourceManager.GetString("PropHlpStrSort_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrSortColumn_s {
            get {
                return ResourceManager.GetString("PropHlpStrSortColumn_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrSoundFilename_s {
            get {
                return ResourceManager.GetString("PropHlpStrSoundFilename_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrSourceTable_s {
            get {
                return ResourceManager.GetString("PropHlpStrSourceTable_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrSplitOffsetPercent_s {
            get {
                return ResourceManager.GetString("PropHlpStrSplitOffsetPercent_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrSplitPlacement_s {
            get {
                return ResourceManager.GetString("PropHlpStrSplitPlacement_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrSplitPrimaryDisplay_s {
            get {
                return ResourceManager.GetString("PropHlpStrSplitPrimaryDisplay_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrSplitPrimaryMinSize_s {
            get {
                return ResourceManager.GetString("PropHlpStrSplitPrimaryMinSize_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrSplitSecondayMinSize_s {
            get {
                return ResourceManager.GetString("PropHlpStrSplitSecondayMinSize_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrSplitStyle_s {
            get {
                return ResourceManager.GetString("PropHlpStrSplitStyle_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrSplitWindow_s {
            get {
                return ResourceManager.GetString("PropHlpStrSplitWindow_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrSplitWindowChild_s {
            get {
                return ResourceManager.GetString("PropHlpStrSplitWindowChild_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrStartupMode_s {
            get {
                return ResourceManager.GetString("PropHlpStrStartupMode_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrStartupPosition_s {
            get {
                return ResourceManager.GetString("PropHlpStrStartupPosition_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrStaticColumns_s {
            get {
                return ResourceManager.GetString("PropHlpStrStaticColumns_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrStaticHspace_s {
            get {
                return ResourceManager.GetString("PropHlpStrStaticHspace_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrStaticRows_s {
            get {
                return ResourceManager.GetString("PropHlpStrStaticRows_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrStaticType_s {
            get {
                return ResourceManager.GetString("PropHlpStrStaticType_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrStaticVspace_s {
            get {
                return ResourceManager.GetString("PropHlpStrStaticVspace_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrStorage_s {
            get {
                return ResourceManager.GetString("PropHlpStrStorage_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrStudioImageFilename_s {
            get {
                return ResourceManager.GetString("PropHlpStrStudioImageFilename_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrStyle3d_s {
            get {
                return ResourceManager.GetString("PropHlpStrStyle3d_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrSubformPrgtsk_s {
            get {
                return ResourceManager.GetString("PropHlpStrSubformPrgtsk_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrSubformType_s {
            get {
                return ResourceManager.GetString("PropHlpStrSubformType_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrSwipeRefresh_s {
            get {
                return ResourceManager.GetString("PropHlpStrSwipeRefresh_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrSystemMenu_s {
            get {
                return ResourceManager.GetString("PropHlpStrSystemMenu_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTabControlImageListIndexes_s {
            get {
                return ResourceManager.GetString("PropHlpStrTabControlImageListIndexes_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTabControlMultiline_s {
            get {
                return ResourceManager.GetString("PropHlpStrTabControlMultiline_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTabControlSide_s {
            get {
                return ResourceManager.GetString("PropHlpStrTabControlSide_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTabControlSideRc_s {
            get {
                return ResourceManager.GetString("PropHlpStrTabControlSideRc_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTabControlTabsWidth_s {
            get {
                return ResourceManager.GetString("PropHlpStrTabControlTabsWidth_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTableInWindow_s {
            get {
                return ResourceManager.GetString("PropHlpStrTableInWindow_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeAccessMode_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeAccessMode_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeArguments_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeArguments_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeCabinetFilename_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeCabinetFilename_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeCallForm_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeCallForm_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeCallRemoteService_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeCallRemoteService_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeCharacter_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeCharacter_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeComElement_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeComElement_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeComObject_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeComObject_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeComOption_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeComOption_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeComValue_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeComValue_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeControlName_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeControlName_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeConvention_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeConvention_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeDatasrcDesc_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeDatasrcDesc_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeDatasrcNum_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeDatasrcNum_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeDelimiter_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeDelimiter_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeDestCtxName_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeDestCtxName_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeDestFrame_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeDestFrame_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeDirection_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeDirection_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeDirective_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeDirective_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeDotnetCode_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeDotnetCode_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeErrDesc_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeErrDesc_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeEvent_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeEvent_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeExpression_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeExpression_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeFlowDirection_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeFlowDirection_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeFlowmode_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeFlowmode_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeForceUpdate_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeForceUpdate_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeForm_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeForm_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeFormIo_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeFormIo_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeFunctionName_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeFunctionName_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeFunctionReturns_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeFunctionReturns_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeIdentifyModRow_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeIdentifyModRow_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeIncremental_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeIncremental_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeLevel_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeLevel_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeLnkCache_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeLnkCache_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeLnkCondition_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeLnkCondition_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeLnkEvalCondition_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeLnkEvalCondition_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeLocate_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeLocate_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeLock_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeLock_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeLogicCondition_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeLogicCondition_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeLogicUnitExecOn_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeLogicUnitExecOn_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeMessage_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeMessage_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeMessageId_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeMessageId_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTemplateFile_s {
            get {
                return ResourceManager.GetString("PropHlpStrTemplateFile_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeNameExp_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeNameExp_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeOpenMode_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeOpenMode_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeOperationExecOn_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeOperationExecOn_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeOperCondition_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeOperCondition_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeOsCommand_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeOsCommand_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeOsShow_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeOsShow_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTePage_s {
            get {
                return ResourceManager.GetString("PropHlpStrTePage_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTePrgPublicName_s {
            get {
                return ResourceManager.GetString("PropHlpStrTePrgPublicName_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTePriority_s {
            get {
                return ResourceManager.GetString("PropHlpStrTePriority_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeProgName_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeProgName_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeProgramId_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeProgramId_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTePropagate_s {
            get {
                return ResourceManager.GetString("PropHlpStrTePropagate_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeRaiseEvent_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeRaiseEvent_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeRange_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeRange_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeReasonCode_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeReasonCode_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeRemark_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeRemark_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeResult_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeResult_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeResultFile_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeResultFile_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeRetainFocus_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeRetainFocus_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeRetCtxId_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeRetCtxId_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeReturnCode_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeReturnCode_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeScope_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeScope_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeShareMode_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeShareMode_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeSoapAction_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeSoapAction_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeSuccess_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeSuccess_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeSyncData_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeSyncData_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeTaskId_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeTaskId_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeUdp_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeUdp_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeUnit_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeUnit_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeUpdateVar_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeUpdateVar_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeUpdateWith_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeUpdateWith_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrTeValue_s {
            get {
                return ResourceManager.GetString("PropHlpStrTeValue_s", resourceCulture);
            }
        }
    }
}
