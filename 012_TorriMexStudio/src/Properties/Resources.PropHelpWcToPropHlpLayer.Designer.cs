namespace TorriMex.Studio.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Resources {
        
        public static string PropHelpStrWcParkFirstOn_s {
            get {
                return ResourceManager.GetString("PropHelpStrWcParkFirstOn_s", resourceCulture);
            }
        }
        
        public static string PropHelpStrWrapText_s {
            get {
                return ResourceManager.GetString("PropHelpStrWrapText_s", resourceCulture);
            }
        }
        
        public static string PropHelpStrZoomButtonColor_s {
            get {
                return ResourceManager.GetString("PropHelpStrZoomButtonColor_s", resourceCulture);
            }
        }
        
        public static string PropHelpStrZoomButtonImageFile_s {
            get {
                return ResourceManager.GetString("PropHelpStrZoomButtonImageFile_s", resourceCulture);
            }
        }
        
        public static string PropHelpStrZoomButtonRtl_s {
            get {
                return ResourceManager.GetString("PropHelpStrZoomButtonRtl_s", resourceCulture);
            }
        }
        
        public static string PropHelpStrZoomButtonStyle_s {
            get {
                return ResourceManager.GetString("PropHelpStrZoomButtonStyle_s", resourceCulture);
            }
        }
        
        public static string PropHelpStrZoomButtonTooltip_s {
            get {
                return ResourceManager.GetString("PropHelpStrZoomButtonTooltip_s", resourceCulture);
            }
        }
        
        public static string PropHlpAccessibilityText_s {
            get {
                return ResourceManager.GetString("PropHlpAccessibilityText_s", resourceCulture);
            }
        }
        
        public static string PropHlpActionBarMenu_s {
            get {
                return ResourceManager.GetString("PropHlpActionBarMenu_s", resourceCulture);
            }
        }
        
        public static string PropHlpAdditionalInformation_s {
            get {
                return ResourceManager.GetString("PropHlpAdditionalInformation_s", resourceCulture);
            }
        }
        
        public static string PropHlpAllowedDir_s {
            get {
                return ResourceManager.GetString("PropHlpAllowedDir_s", resourceCulture);
            }
        }
        
        public static string PropHlpAllowFreezingColumns_s {
            get {
                return ResourceManager.GetString("PropHlpAllowFreezingColumns_s", resourceCulture);
            }
        }
        
        public static string PropHlpAllowPark_s {
            get {
                return ResourceManager.GetString("PropHlpAllowPark_s", resourceCulture);
            }
        }
        
        public static string PropHlpAllowSuggestions_s {
            get {
                return ResourceManager.GetString("PropHlpAllowSuggestions_s", resourceCulture);
            }
        }
        
        public static string PropHlpAllowZoom_s {
            get {
                return ResourceManager.GetString("PropHlpAllowZoom_s", resourceCulture);
            }
        }
        
        public static string PropHlpAutoDropDown_s {
            get {
                return ResourceManager.GetString("PropHlpAutoDropDown_s", resourceCulture);
            }
        }
        
        public static string PropHlpAutoZOrder_s {
            get {
                return ResourceManager.GetString("PropHlpAutoZOrder_s", resourceCulture);
            }
        }
        
        public static string PropHlpBorderColor_s {
            get {
                return ResourceManager.GetString("PropHlpBorderColor_s", resourceCulture);
            }
        }
        
        public static string PropHlpBorderFocusColor_s {
            get {
                return ResourceManager.GetString("PropHlpBorderFocusColor_s", resourceCulture);
            }
        }
        
        public static string PropHlpBorderFocusWidth_s {
            get {
                return ResourceManager.GetString("PropHlpBorderFocusWidth_s", resourceCulture);
            }
        }
        
        public static string PropHlpBorderWidth_s {
            get {
                return ResourceManager.GetString("PropHlpBorderWidth_s", resourceCulture);
            }
        }
        
        public static string PropHlpCallSubform_s {
            get {
                return ResourceManager.GetString("PropHlpCallSubform_s", resourceCulture);
            }
        }
        
        public static string PropHlpColorOfTitleBar_s {
            get {
                return ResourceManager.GetString("PropHlpColorOfTitleBar_s", resourceCulture);
            }
        }
        
        public static string PropHlpCornerRadius_s {
            get {
                return ResourceManager.GetString("PropHlpCornerRadius_s", resourceCulture);
            }
        }
        
        public static string PropHlpDefaultAlignment_s {
            get {
                return ResourceManager.GetString("PropHlpDefaultAlignment_s", resourceCulture);
            }
        }
        
        public static string PropHlpDividerColor_s {
            get {
                return ResourceManager.GetString("PropHlpDividerColor_s", resourceCulture);
            }
        }
        
        public static string PropHlpEnterAnimation_s {
            get {
                return ResourceManager.GetString("PropHlpEnterAnimation_s", resourceCulture);
            }
        }
        
        public static string PropHlpExitAnimation_s {
            get {
                return ResourceManager.GetString("PropHlpExitAnimation_s", resourceCulture);
            }
        }
        
        public static string PropHlpFrozenColumnsDivColor_s {
            get {
                return ResourceManager.GetString("PropHlpFrozenColumnsDivColor_s", resourceCulture);
            }
        }
        
        public static string PropHlpHint_s {
            get {
                return ResourceManager.GetString("PropHlpHint_s", resourceCulture);
            }
        }
        
        public static string PropHlpHintColor_s {
            get {
                return ResourceManager.GetString("PropHlpHintColor_s", resourceCulture);
            }
        }
        
        public static string PropHlpHotTrackColor_s {
            get {
                return ResourceManager.GetString("PropHlpHotTrackColor_s", resourceCulture);
            }
        }
        
        public static string PropHlpInactiveRowHighlightColor_s {
            get {
                return ResourceManager.GetString("PropHlpInactiveRowHighlightColor_s", resourceCulture);
            }
        }
        
        public static string PropHlpKeepAwake_s {
            get {
                return ResourceManager.GetString("PropHlpKeepAwake_s", resourceCulture);
            }
        }
        
        public static string PropHlpKeyboardReturnKey_s {
            get {
                return ResourceManager.GetString("PropHlpKeyboardReturnKey_s", resourceCulture);
            }
        }
        
        public static string PropHlpKeyboardType_s {
            get {
                return ResourceManager.GetString("PropHlpKeyboardType_s", resourceCulture);
            }
        }
        
        public static string PropHlpMultiColumnDisplay_s {
            get {
                return ResourceManager.GetString("PropHlpMultiColumnDisplay_s", resourceCulture);
            }
        }
        
        public static string PropHlpNavigationDrawerMenu_s {
            get {
                return ResourceManager.GetString("PropHlpNavigationDrawerMenu_s", resourceCulture);
            }
        }
        
        public static string PropHlpNumberFrozenColumns_s {
            get {
                return ResourceManager.GetString("PropHlpNumberFrozenColumns_s", resourceCulture);
            }
        }
        
        public static string PropHlpOpenEditDialog_s {
            get {
                return ResourceManager.GetString("PropHlpOpenEditDialog_s", resourceCulture);
            }
        }
        
        public static string PropHlpOpenPicker_s {
            get {
                return ResourceManager.GetString("PropHlpOpenPicker_s", resourceCulture);
            }
        }
        
        public static string PropHlpOrientationLock_s {
            get {
                return ResourceManager.GetString("PropHlpOrientationLock_s", resourceCulture);
            }
        }
        
        public static string PropHlpPartOfDataview_s {
            get {
                return ResourceManager.GetString("PropHlpPartOfDataview_s", resourceCulture);
            }
        }
        
        public static string PropHlpPersistentFormStateVersion_s {
            get {
                return ResourceManager.GetString("PropHlpPersistentFormStateVersion_s", resourceCulture);
            }
        }
        
        public static string PropHlpPopUp_s {
            get {
                return ResourceManager.GetString("PropHlpPopUp_s", resourceCulture);
            }
        }
        
        public static string PropHlpScrollBarThumb_s {
            get {
                return ResourceManager.GetString("PropHlpScrollBarThumb_s", resourceCulture);
            }
        }
        
        public static string PropHlpSelectedTabColor_s {
            get {
                return ResourceManager.GetString("PropHlpSelectedTabColor_s", resourceCulture);
            }
        }
        
        public static string PropHlpShowEllipsis_s {
            get {
                return ResourceManager.GetString("PropHlpShowEllipsis_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrActivexClass_s {
            get {
                return ResourceManager.GetString("PropHlpStrActivexClass_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrActivexDefault_s {
            get {
                return ResourceManager.GetString("PropHlpStrActivexDefault_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrActivexFilename_s {
            get {
                return ResourceManager.GetString("PropHlpStrActivexFilename_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrAlignFollowText_s {
            get {
                return ResourceManager.GetString("PropHlpStrAlignFollowText_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrAllowColumnResize_s {
            get {
                return ResourceManager.GetString("PropHlpStrAllowColumnResize_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrAllowDragging_s {
            get {
                return ResourceManager.GetString("PropHlpStrAllowDragging_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrAllowDropping_s {
            get {
                return ResourceManager.GetString("PropHlpStrAllowDropping_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrAllowDroppingForm_s {
            get {
                return ResourceManager.GetString("PropHlpStrAllowDroppingForm_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrAllowNull_s {
            get {
                return ResourceManager.GetString("PropHlpStrAllowNull_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrAllowReorder_s {
            get {
                return ResourceManager.GetString("PropHlpStrAllowReorder_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrAlternateText_s {
            get {
                return ResourceManager.GetString("PropHlpStrAlternateText_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrArea_s {
            get {
                return ResourceManager.GetString("PropHlpStrArea_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrAttribute_s {
            get {
                return ResourceManager.GetString("PropHlpStrAttribute_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrAutocompleteMode_s {
            get {
                return ResourceManager.GetString("PropHlpStrAutocompleteMode_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrAutoExpand_s {
            get {
                return ResourceManager.GetString("PropHlpStrAutoExpand_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrAutoFit_s {
            get {
                return ResourceManager.GetString("PropHlpStrAutoFit_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrAutoRefresh_s {
            get {
                return ResourceManager.GetString("PropHlpStrAutoRefresh_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrAvgPaltte_s {
            get {
                return ResourceManager.GetString("PropHlpStrAvgPaltte_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrBorder_s {
            get {
                return ResourceManager.GetString("PropHlpStrBorder_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrBorderStyle_s {
            get {
                return ResourceManager.GetString("PropHlpStrBorderStyle_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrBorderWidth_s {
            get {
                return ResourceManager.GetString("PropHlpStrBorderWidth_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrBrowser_s {
            get {
                return ResourceManager.GetString("PropHlpStrBrowser_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrBrowserTbl_s {
            get {
                return ResourceManager.GetString("PropHlpStrBrowserTbl_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrButtonStyle_s {
            get {
                return ResourceManager.GetString("PropHlpStrButtonStyle_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrCellModel_s {
            get {
                return ResourceManager.GetString("PropHlpStrCellModel_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrCheckbox3States_s {
            get {
                return ResourceManager.GetString("PropHlpStrCheckbox3States_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrCheckboxAppearance_s {
            get {
                return ResourceManager.GetString("PropHlpStrCheckboxAppearance_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrChildWin_s {
            get {
                return ResourceManager.GetString("PropHlpStrChildWin_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrChoiceColumns_s {
            get {
                return ResourceManager.GetString("PropHlpStrChoiceColumns_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrCollapsedImageidx_s {
            get {
                return ResourceManager.GetString("PropHlpStrCollapsedImageidx_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrColor_s {
            get {
                return ResourceManager.GetString("PropHlpStrColor_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrColorw_s {
            get {
                return ResourceManager.GetString("PropHlpStrColorw_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrColumnDivider_s {
            get {
                return ResourceManager.GetString("PropHlpStrColumnDivider_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrColumnPlacment_s {
            get {
                return ResourceManager.GetString("PropHlpStrColumnPlacment_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrColumnsInTable_s {
            get {
                return ResourceManager.GetString("PropHlpStrColumnsInTable_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrColumnTitle_s {
            get {
                return ResourceManager.GetString("PropHlpStrColumnTitle_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrComRemoteHost_s {
            get {
                return ResourceManager.GetString("PropHlpStrComRemoteHost_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrContent_s {
            get {
                return ResourceManager.GetString("PropHlpStrContent_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrContextMenu_s {
            get {
                return ResourceManager.GetString("PropHlpStrContextMenu_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrContextMenuForm_s {
            get {
                return ResourceManager.GetString("PropHlpStrContextMenuForm_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrContextVars_s {
            get {
                return ResourceManager.GetString("PropHlpStrContextVars_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrControlborderStyle_s {
            get {
                return ResourceManager.GetString("PropHlpStrControlborderStyle_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrControlName_s {
            get {
                return ResourceManager.GetString("PropHlpStrControlName_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrCtrlHeight_s {
            get {
                return ResourceManager.GetString("PropHlpStrCtrlHeight_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrCtrlLeft_s {
            get {
                return ResourceManager.GetString("PropHlpStrCtrlLeft_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrCtrlPlacement_s {
            get {
                return ResourceManager.GetString("PropHlpStrCtrlPlacement_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrCtrlTop_s {
            get {
                return ResourceManager.GetString("PropHlpStrCtrlTop_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrCtrlWidth_s {
            get {
                return ResourceManager.GetString("PropHlpStrCtrlWidth_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrCustomProperties_s {
            get {
                return ResourceManager.GetString("PropHlpStrCustomProperties_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrCustomValidators_s {
            get {
                return ResourceManager.GetString("PropHlpStrCustomValidators_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrData_s {
            get {
                return ResourceManager.GetString("PropHlpStrData_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrDatabaseDef_s {
            get {
                return ResourceManager.GetString("PropHlpStrDatabaseDef_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrDbDefaultVal_s {
            get {
                return ResourceManager.GetString("PropHlpStrDbDefaultVal_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrDbInfo_s {
            get {
                return ResourceManager.GetString("PropHlpStrDbInfo_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrDbName_s {
            get {
                return ResourceManager.GetString("PropHlpStrDbName_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrDbType_s {
            get {
                return ResourceManager.GetString("PropHlpStrDbType_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrDefaultButton_s {
            get {
                return ResourceManager.GetString("PropHlpStrDefaultButton_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrDefaultClass_s {
            get {
                return ResourceManager.GetString("PropHlpStrDefaultClass_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrDefaultNull_s {
            get {
                return ResourceManager.GetString("PropHlpStrDefaultNull_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrDefaultStorage_s {
            get {
                return ResourceManager.GetString("PropHlpStrDefaultStorage_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrDefaultStyle_s {
            get {
                return ResourceManager.GetString("PropHlpStrDefaultStyle_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrDefaultVal_s {
            get {
                return ResourceManager.GetString("PropHlpStrDefaultVal_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrDiffUpdate_s {
            get {
                return ResourceManager.GetString("PropHlpStrDiffUpdate_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrDisplayField_s {
            get {
                return ResourceManager.GetString("PropHlpStrDisplayField_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrDisplayMenu_s {
            get {
                return ResourceManager.GetString("PropHlpStrDisplayMenu_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrDisplayName_s {
            get {
                return ResourceManager.GetString("PropHlpStrDisplayName_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrDisplayStatusBar_s {
            get {
                return ResourceManager.GetString("PropHlpStrDisplayStatusBar_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrDisplayToolbar_s {
            get {
                return ResourceManager.GetString("PropHlpStrDisplayToolbar_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrDispList_s {
            get {
                return ResourceManager.GetString("PropHlpStrDispList_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrDotnetObject_s {
            get {
                return ResourceManager.GetString("PropHlpStrDotnetObject_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrDotnetObjectProperties_s {
            get {
                return ResourceManager.GetString("PropHlpStrDotnetObjectProperties_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrDotnetObjectType_s {
            get {
                return ResourceManager.GetString("PropHlpStrDotnetObjectType_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrDotnetValueChangedEvtNam_s {
            get {
                return ResourceManager.GetString("PropHlpStrDotnetValueChangedEvtNam_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrDotnetValuePropName_s {
            get {
                return ResourceManager.GetString("PropHlpStrDotnetValuePropName_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrEnabled_s {
            get {
                return ResourceManager.GetString("PropHlpStrEnabled_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrEnableRich_s {
            get {
                return ResourceManager.GetString("PropHlpStrEnableRich_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrExpandedImageidx_s {
            get {
                return ResourceManager.GetString("PropHlpStrExpandedImageidx_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrExpandWindow_s {
            get {
                return ResourceManager.GetString("PropHlpStrExpandWindow_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrFile_s {
            get {
                return ResourceManager.GetString("PropHlpStrFile_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrFillWidth_s {
            get {
                return ResourceManager.GetString("PropHlpStrFillWidth_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrFilterColumn_s {
            get {
                return ResourceManager.GetString("PropHlpStrFilterColumn_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrFitToMdi_s {
            get {
                return ResourceManager.GetString("PropHlpStrFitToMdi_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrFixSizedTable_s {
            get {
                return ResourceManager.GetString("PropHlpStrFixSizedTable_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrFixWidth_s {
            get {
                return ResourceManager.GetString("PropHlpStrFixWidth_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrFldRanges_s {
            get {
                return ResourceManager.GetString("PropHlpStrFldRanges_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrFloatingWindow_s {
            get {
                return ResourceManager.GetString("PropHlpStrFloatingWindow_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrFocusColor_s {
            get {
                return ResourceManager.GetString("PropHlpStrFocusColor_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrFont_s {
            get {
                return ResourceManager.GetString("PropHlpStrFont_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrFontw_s {
            get {
                return ResourceManager.GetString("PropHlpStrFontw_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrFormat_s {
            get {
                return ResourceManager.GetString("PropHlpStrFormat_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrFormBorderStyle_s {
            get {
                return ResourceManager.GetString("PropHlpStrFormBorderStyle_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrFormExpand_s {
            get {
                return ResourceManager.GetString("PropHlpStrFormExpand_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrFrameName_s {
            get {
                return ResourceManager.GetString("PropHlpStrFrameName_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrFrameScrollable_s {
            get {
                return ResourceManager.GetString("PropHlpStrFrameScrollable_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrFramesetAutoRefresh_s {
            get {
                return ResourceManager.GetString("PropHlpStrFramesetAutoRefresh_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrFramesetBorder_s {
            get {
                return ResourceManager.GetString("PropHlpStrFramesetBorder_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrFramesetSpacing_s {
            get {
                return ResourceManager.GetString("PropHlpStrFramesetSpacing_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrFramesetSubformPrgtsk_s {
            get {
                return ResourceManager.GetString("PropHlpStrFramesetSubformPrgtsk_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrFramesetSubformType_s {
            get {
                return ResourceManager.GetString("PropHlpStrFramesetSubformType_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrFrameSizeable_s {
            get {
                return ResourceManager.GetString("PropHlpStrFrameSizeable_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrFramesLayout_s {
            get {
                return ResourceManager.GetString("PropHlpStrFramesLayout_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrGridX_s {
            get {
                return ResourceManager.GetString("PropHlpStrGridX_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrGridY_s {
            get {
                return ResourceManager.GetString("PropHlpStrGridY_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrGroup3dLine_s {
            get {
                return ResourceManager.GetString("PropHlpStrGroup3dLine_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrGuiInt_s {
            get {
                return ResourceManager.GetString("PropHlpStrGuiInt_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrGuiIntTbl_s {
            get {
                return ResourceManager.GetString("PropHlpStrGuiIntTbl_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrGuiNi_s {
            get {
                return ResourceManager.GetString("PropHlpStrGuiNi_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrGuiNiTbl_s {
            get {
                return ResourceManager.GetString("PropHlpStrGuiNiTbl_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrHeaderFile_s {
            get {
                return ResourceManager.GetString("PropHlpStrHeaderFile_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrHeaders_s {
            get {
                return ResourceManager.GetString("PropHlpStrHeaders_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrHebrew_s {
            get {
                return ResourceManager.GetString("PropHlpStrHebrew_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrHelpCommand_s {
            get {
                return ResourceManager.GetString("PropHlpStrHelpCommand_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrHelpKey_s {
            get {
                return ResourceManager.GetString("PropHlpStrHelpKey_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrHelpScr_s {
            get {
                return ResourceManager.GetString("PropHlpStrHelpScr_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrHiddenVariable_s {
            get {
                return ResourceManager.GetString("PropHlpStrHiddenVariable_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrHighlighting_s {
            get {
                return ResourceManager.GetString("PropHlpStrHighlighting_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrHorizontalAlignment_s {
            get {
                return ResourceManager.GetString("PropHlpStrHorizontalAlignment_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrHorizontalFactor_s {
            get {
                return ResourceManager.GetString("PropHlpStrHorizontalFactor_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrHorizontalSpacing_s {
            get {
                return ResourceManager.GetString("PropHlpStrHorizontalSpacing_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrHorzParaAlign_s {
            get {
                return ResourceManager.GetString("PropHlpStrHorzParaAlign_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrHotspotType_s {
            get {
                return ResourceManager.GetString("PropHlpStrHotspotType_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrHotTrack_s {
            get {
                return ResourceManager.GetString("PropHlpStrHotTrack_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrHoveringColor_s {
            get {
                return ResourceManager.GetString("PropHlpStrHoveringColor_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrHtml_s {
            get {
                return ResourceManager.GetString("PropHlpStrHtml_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrHtmlButtonType_s {
            get {
                return ResourceManager.GetString("PropHlpStrHtmlButtonType_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrHtmlExternalAttrib_s {
            get {
                return ResourceManager.GetString("PropHlpStrHtmlExternalAttrib_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrHtmlFile_s {
            get {
                return ResourceManager.GetString("PropHlpStrHtmlFile_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrHtmlInternalAttrib_s {
            get {
                return ResourceManager.GetString("PropHlpStrHtmlInternalAttrib_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrHyperlink_s {
            get {
                return ResourceManager.GetString("PropHlpStrHyperlink_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrIconDisplay_s {
            get {
                return ResourceManager.GetString("PropHlpStrIconDisplay_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrImageEffect_s {
            get {
                return ResourceManager.GetString("PropHlpStrImageEffect_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrImageFilename2_s {
            get {
                return ResourceManager.GetString("PropHlpStrImageFilename2_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrImageFilenameRadio_s {
            get {
                return ResourceManager.GetString("PropHlpStrImageFilenameRadio_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrImageListFile_s {
            get {
                return ResourceManager.GetString("PropHlpStrImageListFile_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrImageStyle_s {
            get {
                return ResourceManager.GetString("PropHlpStrImageStyle_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrIndentLevel_s {
            get {
                return ResourceManager.GetString("PropHlpStrIndentLevel_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrIndex_s {
            get {
                return ResourceManager.GetString("PropHlpStrIndex_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrInputForm_s {
            get {
                return ResourceManager.GetString("PropHlpStrInputForm_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrInstantiation_s {
            get {
                return ResourceManager.GetString("PropHlpStrInstantiation_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrIsSubformCached_s {
            get {
                return ResourceManager.GetString("PropHlpStrIsSubformCached_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrJavaFilename_s {
            get {
                return ResourceManager.GetString("PropHlpStrJavaFilename_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrKeepTreeView_s {
            get {
                return ResourceManager.GetString("PropHlpStrKeepTreeView_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrKeepWidth_s {
            get {
                return ResourceManager.GetString("PropHlpStrKeepWidth_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrLabel_s {
            get {
                return ResourceManager.GetString("PropHlpStrLabel_s", resourceCulture);
            }
        }
        
        public static string PropHlpStrLayer_s {
            get {
                return ResourceManager.GetString("PropHlpStrLayer_s", resourceCulture);
            }
        }
    }
}
