namespace TorriMex.Studio.Properties
{
	public partial class Resources {

		public static string DitdefStrMultiMarking_s {
			get { return ResourceManager.GetString("DitdefStrMultiMarking_s", resourceCulture);}
		}

		public static string DitdefStrMust_s {
			get { return ResourceManager.GetString("DitdefStrMust_s", resourceCulture);}
		}

		public static string DitdefStrNoActivexClass_s {
			get { return ResourceManager.GetString("DitdefStrNoActivexClass_s", resourceCulture);}
		}

		public static string DitdefStrNodeId_s {
			get { return ResourceManager.GetString("DitdefStrNodeId_s", resourceCulture);}
		}

		public static string DitdefStrNodeParent_s {
			get { return ResourceManager.GetString("DitdefStrNodeParent_s", resourceCulture);}
		}

		public static string DitdefStrNodePreload_s {
			get { return ResourceManager.GetString("DitdefStrNodePreload_s", resourceCulture);}
		}

		public static string DitdefStrNoHtmlFile_s {
			get { return ResourceManager.GetString("DitdefStrNoHtmlFile_s", resourceCulture);}
		}

		public static string DitdefStrNoJavaFile_s {
			get { return ResourceManager.GetString("DitdefStrNoJavaFile_s", resourceCulture);}
		}

		public static string DitdefStrNullDsp_s {
			get { return ResourceManager.GetString("DitdefStrNullDsp_s", resourceCulture);}
		}

		public static string DitdefStrNullVal_s {
			get { return ResourceManager.GetString("DitdefStrNullVal_s", resourceCulture);}
		}

		public static string DitdefStrNumberFrozenColumns_s {
			get { return ResourceManager.GetString("DitdefStrNumberFrozenColumns_s", resourceCulture);}
		}

		public static string DitdefStrObjDefault_s {
			get { return ResourceManager.GetString("DitdefStrObjDefault_s", resourceCulture);}
		}

		public static string DitdefStrObjInstance_s {
			get { return ResourceManager.GetString("DitdefStrObjInstance_s", resourceCulture);}
		}

		public static string DitdefStrObjInstanceOpt_s {
			get { return ResourceManager.GetString("DitdefStrObjInstanceOpt_s", resourceCulture);}
		}

		public static string DitdefStrObjName_s {
			get { return ResourceManager.GetString("DitdefStrObjName_s", resourceCulture);}
		}

		public static string DitdefStrObjStoreAs_s {
			get { return ResourceManager.GetString("DitdefStrObjStoreAs_s", resourceCulture);}
		}

		public static string DitdefStrObjStoreAsOpt_s {
			get { return ResourceManager.GetString("DitdefStrObjStoreAsOpt_s", resourceCulture);}
		}

		public static string DitdefStrOle2Class_s {
			get { return ResourceManager.GetString("DitdefStrOle2Class_s", resourceCulture);}
		}

		public static string DitdefStrOle2DispAs_s {
			get { return ResourceManager.GetString("DitdefStrOle2DispAs_s", resourceCulture);}
		}

		public static string DitdefStrOle2Frame_s {
			get { return ResourceManager.GetString("DitdefStrOle2Frame_s", resourceCulture);}
		}

		public static string DitdefStrOle2Link_s {
			get { return ResourceManager.GetString("DitdefStrOle2Link_s", resourceCulture);}
		}

		public static string DitdefStrOle2Stor_s {
			get { return ResourceManager.GetString("DitdefStrOle2Stor_s", resourceCulture);}
		}

		public static string DitdefStrOleDisplay_s {
			get { return ResourceManager.GetString("DitdefStrOleDisplay_s", resourceCulture);}
		}

		public static string DitdefStrOleStore_s {
			get { return ResourceManager.GetString("DitdefStrOleStore_s", resourceCulture);}
		}

		public static string DitdefStrOwnerDrawn_s {
			get { return ResourceManager.GetString("DitdefStrOwnerDrawn_s", resourceCulture);}
		}

		public static string DitdefStrPalette_s {
			get { return ResourceManager.GetString("DitdefStrPalette_s", resourceCulture);}
		}

		public static string DitdefStrParaAlign_s {
			get { return ResourceManager.GetString("DitdefStrParaAlign_s", resourceCulture);}
		}

		public static string DitdefStrParkedCollapsedImageidx_s {
			get { return ResourceManager.GetString("DitdefStrParkedCollapsedImageidx_s", resourceCulture);}
		}

		public static string DitdefStrParkedExpandedImageidx_s {
			get { return ResourceManager.GetString("DitdefStrParkedExpandedImageidx_s", resourceCulture);}
		}

		public static string DitdefStrParkOnClick_s {
			get { return ResourceManager.GetString("DitdefStrParkOnClick_s", resourceCulture);}
		}

		public static string DitdefStrPartOfDataview_s {
			get { return ResourceManager.GetString("DitdefStrPartOfDataview_s", resourceCulture);}
		}

		public static string DitdefStrPartOfDatetime_s {
			get { return ResourceManager.GetString("DitdefStrPartOfDatetime_s", resourceCulture);}
		}

		public static string DitdefStrPassword_s {
			get { return ResourceManager.GetString("DitdefStrPassword_s", resourceCulture);}
		}

		public static string DitdefStrPersistentFormStateVersion_s {
			get { return ResourceManager.GetString("DitdefStrPersistentFormStateVersion_s", resourceCulture);}
		}

		public static string DitdefStrPicture_s {
			get { return ResourceManager.GetString("DitdefStrPicture_s", resourceCulture);}
		}

		public static string DitdefStrPlacement_s {
			get { return ResourceManager.GetString("DitdefStrPlacement_s", resourceCulture);}
		}

		public static string DitdefStrPrintAttribute_s {
			get { return ResourceManager.GetString("DitdefStrPrintAttribute_s", resourceCulture);}
		}

		public static string DitdefStrPrompt_s {
			get { return ResourceManager.GetString("DitdefStrPrompt_s", resourceCulture);}
		}

		public static string DitdefStrPushAcceptActChar_s {
			get { return ResourceManager.GetString("DitdefStrPushAcceptActChar_s", resourceCulture);}
		}

		public static string DitdefStrQuery_s {
			get { return ResourceManager.GetString("DitdefStrQuery_s", resourceCulture);}
		}

		public static string DitdefStrRadiobuttonStyles_s {
			get { return ResourceManager.GetString("DitdefStrRadiobuttonStyles_s", resourceCulture);}
		}

		public static string DitdefStrRaiseAtTitle_s {
			get { return ResourceManager.GetString("DitdefStrRaiseAtTitle_s", resourceCulture);}
		}

		public static string DitdefStrRaiseAtWarning_s {
			get { return ResourceManager.GetString("DitdefStrRaiseAtWarning_s", resourceCulture);}
		}

		public static string DitdefStrRichClient_s {
			get { return ResourceManager.GetString("DitdefStrRichClient_s", resourceCulture);}
		}

		public static string DitdefStrRichClientTbl_s {
			get { return ResourceManager.GetString("DitdefStrRichClientTbl_s", resourceCulture);}
		}

		public static string DitdefStrRightBorder_s {
			get { return ResourceManager.GetString("DitdefStrRightBorder_s", resourceCulture);}
		}

		public static string DitdefStrRightToLeft_s {
			get { return ResourceManager.GetString("DitdefStrRightToLeft_s", resourceCulture);}
		}

		public static string DitdefStrRootValue_s {
			get { return ResourceManager.GetString("DitdefStrRootValue_s", resourceCulture);}
		}

		public static string DitdefStrRowBgColor_s {
			get { return ResourceManager.GetString("DitdefStrRowBgColor_s", resourceCulture);}
		}

		public static string DitdefStrRowHighlightColor_s {
			get { return ResourceManager.GetString("DitdefStrRowHighlightColor_s", resourceCulture);}
		}

		public static string DitdefStrRowHighlightStyle_s {
			get { return ResourceManager.GetString("DitdefStrRowHighlightStyle_s", resourceCulture);}
		}

		public static string DitdefStrRowPlacement_s {
			get { return ResourceManager.GetString("DitdefStrRowPlacement_s", resourceCulture);}
		}

		public static string DitdefStrRows_s {
			get { return ResourceManager.GetString("DitdefStrRows_s", resourceCulture);}
		}

		public static string DitdefStrRtf_s {
			get { return ResourceManager.GetString("DitdefStrRtf_s", resourceCulture);}
		}

		public static string DitdefStrRtol_s {
			get { return ResourceManager.GetString("DitdefStrRtol_s", resourceCulture);}
		}

		public static string DitdefStrScroll_s {
			get { return ResourceManager.GetString("DitdefStrScroll_s", resourceCulture);}
		}

		public static string DitdefStrScrollable_s {
			get { return ResourceManager.GetString("DitdefStrScrollable_s", resourceCulture);}
		}

		public static string DitdefStrScrollBarThumb_s {
			get { return ResourceManager.GetString("DitdefStrScrollBarThumb_s", resourceCulture);}
		}

		public static string DitdefStrSelectionMode_s {
			get { return ResourceManager.GetString("DitdefStrSelectionMode_s", resourceCulture);}
		}

		public static string DitdefStrSelectRows_s {
			get { return ResourceManager.GetString("DitdefStrSelectRows_s", resourceCulture);}
		}

		public static string DitdefStrSelmod_s {
			get { return ResourceManager.GetString("DitdefStrSelmod_s", resourceCulture);}
		}

		public static string DitdefStrSelmode_s {
			get { return ResourceManager.GetString("DitdefStrSelmode_s", resourceCulture);}
		}

		public static string DitdefStrSelprog_s {
			get { return ResourceManager.GetString("DitdefStrSelprog_s", resourceCulture);}
		}

		public static string DitdefStrServerReadAhead_s {
			get { return ResourceManager.GetString("DitdefStrServerReadAhead_s", resourceCulture);}
		}

		public static string DitdefStrSetTableColor_s {
			get { return ResourceManager.GetString("DitdefStrSetTableColor_s", resourceCulture);}
		}

		public static string DitdefStrShowButtons_s {
			get { return ResourceManager.GetString("DitdefStrShowButtons_s", resourceCulture);}
		}

		public static string DitdefStrShowEllipsis_s {
			get { return ResourceManager.GetString("DitdefStrShowEllipsis_s", resourceCulture);}
		}

		public static string DitdefStrShowLastDivider_s {
			get { return ResourceManager.GetString("DitdefStrShowLastDivider_s", resourceCulture);}
		}

		public static string DitdefStrShowLines_s {
			get { return ResourceManager.GetString("DitdefStrShowLines_s", resourceCulture);}
		}

		public static string DitdefStrShowRoot_s {
			get { return ResourceManager.GetString("DitdefStrShowRoot_s", resourceCulture);}
		}

		public static string DitdefStrShowTitle_s {
			get { return ResourceManager.GetString("DitdefStrShowTitle_s", resourceCulture);}
		}

		public static string DitdefStrShowZoomButton_s {
			get { return ResourceManager.GetString("DitdefStrShowZoomButton_s", resourceCulture);}
		}

		public static string DitdefStrSingleExpand_s {
			get { return ResourceManager.GetString("DitdefStrSingleExpand_s", resourceCulture);}
		}

		public static string DitdefStrSizeable_s {
			get { return ResourceManager.GetString("DitdefStrSizeable_s", resourceCulture);}
		}

		public static string DitdefStrSizeInPer_s {
			get { return ResourceManager.GetString("DitdefStrSizeInPer_s", resourceCulture);}
		}

		public static string DitdefStrSldstep_s {
			get { return ResourceManager.GetString("DitdefStrSldstep_s", resourceCulture);}
		}

		public static string DitdefStrSlider_s {
			get { return ResourceManager.GetString("DitdefStrSlider_s", resourceCulture);}
		}

		public static string DitdefStrSoundFile_s {
			get { return ResourceManager.GetString("DitdefStrSoundFile_s", resourceCulture);}
		}

		public static string DitdefStrStartupposition_s {
			get { return ResourceManager.GetString("DitdefStrStartupposition_s", resourceCulture);}
		}

		public static string DitdefStrStartuppositionCode_s {
			get { return ResourceManager.GetString("DitdefStrStartuppositionCode_s", resourceCulture);}
		}

		public static string DitdefStrStaticGroup3d_s {
			get { return ResourceManager.GetString("DitdefStrStaticGroup3d_s", resourceCulture);}
		}

		public static string DitdefStrStorage_s {
			get { return ResourceManager.GetString("DitdefStrStorage_s", resourceCulture);}
		}

		public static string DitdefStrStyleBorder_s {
			get { return ResourceManager.GetString("DitdefStrStyleBorder_s", resourceCulture);}
		}

		public static string DitdefStrStyleSlider_s {
			get { return ResourceManager.GetString("DitdefStrStyleSlider_s", resourceCulture);}
		}

		public static string DitdefStrSubObjName_s {
			get { return ResourceManager.GetString("DitdefStrSubObjName_s", resourceCulture);}
		}

		public static string DitdefStrSwipeRefresh_s {
			get { return ResourceManager.GetString("DitdefStrSwipeRefresh_s", resourceCulture);}
		}

		public static string DitdefStrSysmnu_s {
			get { return ResourceManager.GetString("DitdefStrSysmnu_s", resourceCulture);}
		}

		public static string DitdefStrTabbingOrder_s {
			get { return ResourceManager.GetString("DitdefStrTabbingOrder_s", resourceCulture);}
		}

		public static string DitdefStrTabbingOrderOpt_s {
			get { return ResourceManager.GetString("DitdefStrTabbingOrderOpt_s", resourceCulture);}
		}

		public static string DitdefStrTabControlTabWidth_s {
			get { return ResourceManager.GetString("DitdefStrTabControlTabWidth_s", resourceCulture);}
		}

		public static string DitdefStrTabControlTwValues_s {
			get { return ResourceManager.GetString("DitdefStrTabControlTwValues_s", resourceCulture);}
		}

		public static string DitdefStrTabIn_s {
			get { return ResourceManager.GetString("DitdefStrTabIn_s", resourceCulture);}
		}

		public static string DitdefStrTabInto_s {
			get { return ResourceManager.GetString("DitdefStrTabInto_s", resourceCulture);}
		}

		public static string DitdefStrTableInWindow_s {
			get { return ResourceManager.GetString("DitdefStrTableInWindow_s", resourceCulture);}
		}

		public static string DitdefStrTabOrder_s {
			get { return ResourceManager.GetString("DitdefStrTabOrder_s", resourceCulture);}
		}

		public static string DitdefStrTabSide_s {
			get { return ResourceManager.GetString("DitdefStrTabSide_s", resourceCulture);}
		}

		public static string DitdefStrTabTitleColor_s {
			get { return ResourceManager.GetString("DitdefStrTabTitleColor_s", resourceCulture);}
		}

		public static string DitdefStrTadiv_s {
			get { return ResourceManager.GetString("DitdefStrTadiv_s", resourceCulture);}
		}

		public static string DitdefStrTagTable_s {
			get { return ResourceManager.GetString("DitdefStrTagTable_s", resourceCulture);}
		}

		public static string DitdefStrTaline_s {
			get { return ResourceManager.GetString("DitdefStrTaline_s", resourceCulture);}
		}

		public static string DitdefStrTasld_s {
			get { return ResourceManager.GetString("DitdefStrTasld_s", resourceCulture);}
		}

		public static string DitdefStrTatitle_s {
			get { return ResourceManager.GetString("DitdefStrTatitle_s", resourceCulture);}
		}

		public static string DitdefStrText_s {
			get { return ResourceManager.GetString("DitdefStrText_s", resourceCulture);}
		}

		public static string DitdefStrText2_s {
			get { return ResourceManager.GetString("DitdefStrText2_s", resourceCulture);}
		}

		public static string DitdefStrText3_s {
			get { return ResourceManager.GetString("DitdefStrText3_s", resourceCulture);}
		}

		public static string DitdefStrText4_s {
			get { return ResourceManager.GetString("DitdefStrText4_s", resourceCulture);}
		}

		public static string DitdefStrText5_s {
			get { return ResourceManager.GetString("DitdefStrText5_s", resourceCulture);}
		}

		public static string DitdefStrTextActivex_s {
			get { return ResourceManager.GetString("DitdefStrTextActivex_s", resourceCulture);}
		}

		public static string DitdefStrTextbase_s {
			get { return ResourceManager.GetString("DitdefStrTextbase_s", resourceCulture);}
		}

		public static string DitdefStrTextHtml_s {
			get { return ResourceManager.GetString("DitdefStrTextHtml_s", resourceCulture);}
		}

		public static string DitdefStrTextJava_s {
			get { return ResourceManager.GetString("DitdefStrTextJava_s", resourceCulture);}
		}

		public static string DitdefStrTextType_s {
			get { return ResourceManager.GetString("DitdefStrTextType_s", resourceCulture);}
		}

		public static string DitdefStrTextTypeCode_s {
			get { return ResourceManager.GetString("DitdefStrTextTypeCode_s", resourceCulture);}
		}

		public static string DitdefStrTitlePadding_s {
			get { return ResourceManager.GetString("DitdefStrTitlePadding_s", resourceCulture);}
		}

		public static string DitdefStrTkScreenAction_s {
			get { return ResourceManager.GetString("DitdefStrTkScreenAction_s", resourceCulture);}
		}

		public static string DitdefStrTkTabFunction_s {
			get { return ResourceManager.GetString("DitdefStrTkTabFunction_s", resourceCulture);}
		}

		public static string DitdefStrTktooltip_s {
			get { return ResourceManager.GetString("DitdefStrTktooltip_s", resourceCulture);}
		}

		public static string DitdefStrTmplFile_s {
			get { return ResourceManager.GetString("DitdefStrTmplFile_s", resourceCulture);}
		}

		public static string DitdefStrTokPrefix_s {
			get { return ResourceManager.GetString("DitdefStrTokPrefix_s", resourceCulture);}
		}

		public static string DitdefStrTokSuffix_s {
			get { return ResourceManager.GetString("DitdefStrTokSuffix_s", resourceCulture);}
		}

		public static string DitdefStrTooltip_s {
			get { return ResourceManager.GetString("DitdefStrTooltip_s", resourceCulture);}
		}

		public static string DitdefStrTop_s {
			get { return ResourceManager.GetString("DitdefStrTop_s", resourceCulture);}
		}

		public static string DitdefStrTop1_s {
			get { return ResourceManager.GetString("DitdefStrTop1_s", resourceCulture);}
		}

		public static string DitdefStrTopBorder_s {
			get { return ResourceManager.GetString("DitdefStrTopBorder_s", resourceCulture);}
		}

		public static string DitdefStrTopBorderMargin_s {
			get { return ResourceManager.GetString("DitdefStrTopBorderMargin_s", resourceCulture);}
		}

		public static string DitdefStrTranslation_s {
			get { return ResourceManager.GetString("DitdefStrTranslation_s", resourceCulture);}
		}

		public static string DitdefStrTranslator_s {
			get { return ResourceManager.GetString("DitdefStrTranslator_s", resourceCulture);}
		}

		public static string DitdefStrTtlPage_s {
			get { return ResourceManager.GetString("DitdefStrTtlPage_s", resourceCulture);}
		}

		public static string DitdefStrTypelibName_s {
			get { return ResourceManager.GetString("DitdefStrTypelibName_s", resourceCulture);}
		}

		public static string DitdefStrUom_s {
			get { return ResourceManager.GetString("DitdefStrUom_s", resourceCulture);}
		}

		public static string DitdefStrUomType_s {
			get { return ResourceManager.GetString("DitdefStrUomType_s", resourceCulture);}
		}

		public static string DitdefStrUrl_s {
			get { return ResourceManager.GetString("DitdefStrUrl_s", resourceCulture);}
		}

		public static string DitdefStrUseDefaultWidth_s {
			get { return ResourceManager.GetString("DitdefStrUseDefaultWidth_s", resourceCulture);}
		}

		public static string DitdefStrUserType_s {
			get { return ResourceManager.GetString("DitdefStrUserType_s", resourceCulture);}
		}

		public static string DitdefStrVariable_s {
			get { return ResourceManager.GetString("DitdefStrVariable_s", resourceCulture);}
		}

		public static string DitdefStrVarName_s {
			get { return ResourceManager.GetString("DitdefStrVarName_s", resourceCulture);}
		}

		public static string DitdefStrVarTable_s {
			get { return ResourceManager.GetString("DitdefStrVarTable_s", resourceCulture);}
		}

		public static string DitdefStrVerticalFactor_s {
			get { return ResourceManager.GetString("DitdefStrVerticalFactor_s", resourceCulture);}
		}

		public static string DitdefStrViewCurrency_s {
			get { return ResourceManager.GetString("DitdefStrViewCurrency_s", resourceCulture);}
		}

		public static string DitdefStrVisible_s {
			get { return ResourceManager.GetString("DitdefStrVisible_s", resourceCulture);}
		}

		public static string DitdefStrVisibleLayersList_s {
			get { return ResourceManager.GetString("DitdefStrVisibleLayersList_s", resourceCulture);}
		}

		public static string DitdefStrVisitedColor_s {
			get { return ResourceManager.GetString("DitdefStrVisitedColor_s", resourceCulture);}
		}

		public static string DitdefStrVisual_s {
			get { return ResourceManager.GetString("DitdefStrVisual_s", resourceCulture);}
		}

		public static string DitdefStrWallpaper_s {
			get { return ResourceManager.GetString("DitdefStrWallpaper_s", resourceCulture);}
		}

		public static string DitdefStrWallpaperStyle_s {
			get { return ResourceManager.GetString("DitdefStrWallpaperStyle_s", resourceCulture);}
		}

		public static string DitdefStrWallpaperTk_s {
			get { return ResourceManager.GetString("DitdefStrWallpaperTk_s", resourceCulture);}
		}

		public static string DitdefStrWcParkFirstOn_s {
			get { return ResourceManager.GetString("DitdefStrWcParkFirstOn_s", resourceCulture);}
		}

		public static string DitdefStrWebPark_s {
			get { return ResourceManager.GetString("DitdefStrWebPark_s", resourceCulture);}
		}

		public static string DitdefStrWebRepeatable_s {
			get { return ResourceManager.GetString("DitdefStrWebRepeatable_s", resourceCulture);}
		}

		public static string DitdefStrWebStyle_s {
			get { return ResourceManager.GetString("DitdefStrWebStyle_s", resourceCulture);}
		}

		public static string DitdefStrWebSubformPrgtskNum_s {
			get { return ResourceManager.GetString("DitdefStrWebSubformPrgtskNum_s", resourceCulture);}
		}

		public static string DitdefStrWebSubformPrgtskNumRc_s {
			get { return ResourceManager.GetString("DitdefStrWebSubformPrgtskNumRc_s", resourceCulture);}
		}

		public static string DitdefStrWebSubformTypeOptions_s {
			get { return ResourceManager.GetString("DitdefStrWebSubformTypeOptions_s", resourceCulture);}
		}

		public static string DitdefStrWebSubformTypeTitle_s {
			get { return ResourceManager.GetString("DitdefStrWebSubformTypeTitle_s", resourceCulture);}
		}

		public static string DitdefStrWebTblRptl_s {
			get { return ResourceManager.GetString("DitdefStrWebTblRptl_s", resourceCulture);}
		}

		public static string DitdefStrWide_s {
			get { return ResourceManager.GetString("DitdefStrWide_s", resourceCulture);}
		}

		public static string DitdefStrWidth_s {
			get { return ResourceManager.GetString("DitdefStrWidth_s", resourceCulture);}
		}

		public static string DitdefStrWidth1_s {
			get { return ResourceManager.GetString("DitdefStrWidth1_s", resourceCulture);}
		}

		public static string DitdefStrWinStyle_s {
			get { return ResourceManager.GetString("DitdefStrWinStyle_s", resourceCulture);}
		}

		public static string DitdefStrWithBorder_s {
			get { return ResourceManager.GetString("DitdefStrWithBorder_s", resourceCulture);}
		}

		public static string DitdefStrWrapText_s {
			get { return ResourceManager.GetString("DitdefStrWrapText_s", resourceCulture);}
		}

		public static string DitdefStrWrn3StatesWithoutAllowNull_s {
			get { return ResourceManager.GetString("DitdefStrWrn3StatesWithoutAllowNull_s", resourceCulture);}
		}

		public static string DitdefStrWrnFillInLine_s {
			get { return ResourceManager.GetString("DitdefStrWrnFillInLine_s", resourceCulture);}
		}

		public static string DitdefStrWrnImgIdxsWithoutFile_s {
			get { return ResourceManager.GetString("DitdefStrWrnImgIdxsWithoutFile_s", resourceCulture);}
		}

		public static string DitdefStrWrnRlMultilineTab_s {
			get { return ResourceManager.GetString("DitdefStrWrnRlMultilineTab_s", resourceCulture);}
		}

		public static string DitdefStrX_s {
			get { return ResourceManager.GetString("DitdefStrX_s", resourceCulture);}
		}

		public static string DitdefStrXmlOutput_s {
			get { return ResourceManager.GetString("DitdefStrXmlOutput_s", resourceCulture);}
		}

		public static string DitdefStrY_s {
			get { return ResourceManager.GetString("DitdefStrY_s", resourceCulture);}
		}

		public static string DitdefStrYesnoexp_s {
			get { return ResourceManager.GetString("DitdefStrYesnoexp_s", resourceCulture);}
		}

		public static string DitdefStrZoomButtonColor_s {
			get { return ResourceManager.GetString("DitdefStrZoomButtonColor_s", resourceCulture);}
		}

		public static string DitdefStrZoomButtonImageFile_s {
			get { return ResourceManager.GetString("DitdefStrZoomButtonImageFile_s", resourceCulture);}
		}

		public static string DitdefStrZoomButtonRtl_s {
			get { return ResourceManager.GetString("DitdefStrZoomButtonRtl_s", resourceCulture);}
		}

		public static string DitdefStrZoomButtonStyle_s {
			get { return ResourceManager.GetString("DitdefStrZoomButtonStyle_s", resourceCulture);}
		}

		public static string DitdefStrZoomButtonTooltip_s {
			get { return ResourceManager.GetString("DitdefStrZoomButtonTooltip_s", resourceCulture);}
		}

		public static string DitdefWindowNoSort_s {
			get { return ResourceManager.GetString("DitdefWindowNoSort_s", resourceCulture);}
		}

		public static string DittoDesc_s {
			get { return ResourceManager.GetString("DittoDesc_s", resourceCulture);}
		}

		public static string DnCompilationError_s {
			get { return ResourceManager.GetString("DnCompilationError_s", resourceCulture);}
		}

		public static string DnCompilationWarning_s {
			get { return ResourceManager.GetString("DnCompilationWarning_s", resourceCulture);}
		}

		public static string DnErrAliasDeadlock_s {
			get { return ResourceManager.GetString("DnErrAliasDeadlock_s", resourceCulture);}
		}

		public static string DnErrAmbigiousSignatureMatch_s {
			get { return ResourceManager.GetString("DnErrAmbigiousSignatureMatch_s", resourceCulture);}
		}

		public static string DnErrAmbigiousType_s {
			get { return ResourceManager.GetString("DnErrAmbigiousType_s", resourceCulture);}
		}

		public static string DnErrArgumentTypeMismatch_s {
			get { return ResourceManager.GetString("DnErrArgumentTypeMismatch_s", resourceCulture);}
		}

		public static string DnErrArrayBracketExpected_s {
			get { return ResourceManager.GetString("DnErrArrayBracketExpected_s", resourceCulture);}
		}

		public static string DnErrCannotAccessNonStaticMemberOnType_s {
			get { return ResourceManager.GetString("DnErrCannotAccessNonStaticMemberOnType_s", resourceCulture);}
		}

		public static string DnErrCannotAccessStaticMemberOnObject_s {
			get { return ResourceManager.GetString("DnErrCannotAccessStaticMemberOnObject_s", resourceCulture);}
		}

		public static string DnErrCannotAccessTypeOnVar_s {
			get { return ResourceManager.GetString("DnErrCannotAccessTypeOnVar_s", resourceCulture);}
		}

		public static string DnErrCanNotCast_s {
			get { return ResourceManager.GetString("DnErrCanNotCast_s", resourceCulture);}
		}

		public static string DnErrCannotCreateAbstractClassObject_s {
			get { return ResourceManager.GetString("DnErrCannotCreateAbstractClassObject_s", resourceCulture);}
		}

		public static string DnErrCannotCreateStaticClassObject_s {
			get { return ResourceManager.GetString("DnErrCannotCreateStaticClassObject_s", resourceCulture);}
		}

		public static string DnErrDncastParam2ShouldBeDntype_s {
			get { return ResourceManager.GetString("DnErrDncastParam2ShouldBeDntype_s", resourceCulture);}
		}

		public static string DnErrDnrefNotAllowed_s {
			get { return ResourceManager.GetString("DnErrDnrefNotAllowed_s", resourceCulture);}
		}

		public static string DnErrEventNotFoundForObject_s {
			get { return ResourceManager.GetString("DnErrEventNotFoundForObject_s", resourceCulture);}
		}

		public static string DnErrException_s {
			get { return ResourceManager.GetString("DnErrException_s", resourceCulture);}
		}

		public static string DnErrGenericType_s {
			get { return ResourceManager.GetString("DnErrGenericType_s", resourceCulture);}
		}

		public static string DnErrIllegalParamAsType_s {
			get { return ResourceManager.GetString("DnErrIllegalParamAsType_s", resourceCulture);}
		}

		public static string DnErrIncompleteExpression_s {
			get { return ResourceManager.GetString("DnErrIncompleteExpression_s", resourceCulture);}
		}

		public static string DnErrInvalidAction_s {
			get { return ResourceManager.GetString("DnErrInvalidAction_s", resourceCulture);}
		}

		public static string DnErrInvalidArray_s {
			get { return ResourceManager.GetString("DnErrInvalidArray_s", resourceCulture);}
		}

		public static string DnErrInvalidArrayCtor_s {
			get { return ResourceManager.GetString("DnErrInvalidArrayCtor_s", resourceCulture);}
		}
	}
}
