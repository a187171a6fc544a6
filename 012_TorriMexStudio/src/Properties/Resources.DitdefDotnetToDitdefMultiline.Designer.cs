namespace TorriMex.Studio.Properties {
    public partial class Resources {
        
        public static string DitdefStrDotnetDatasrcPropName_s {
            get {
                return ResourceManager.GetString("DitdefStrDotnetDatasrcPropName_s", resourceCulture);
            }
        }
        
        public static string DitdefStrDotnetDispMemberPropName_s {
            get {
                return ResourceManager.GetString("DitdefStrDotnetDispMemberPropName_s", resourceCulture);
            }
        }
        
        public static string DitdefStrDotnetObject_s {
            get {
                return ResourceManager.GetString("DitdefStrDotnetObject_s", resourceCulture);
            }
        }
        
        public static string DitdefStrDotnetObjectProperties_s {
            get {
                return ResourceManager.GetString("DitdefStrDotnetObjectProperties_s", resourceCulture);
            }
        }
        
        public static string DitdefStrDotnetObjectType_s {
            get {
                return ResourceManager.GetString("DitdefStrDotnetObjectType_s", resourceCulture);
            }
        }
        
        public static string DitdefStrDotnetValueChangedEvtName_s {
            get {
                return ResourceManager.GetString("DitdefStrDotnetValueChangedEvtName_s", resourceCulture);
            }
        }
        
        public static string DitdefStrDotnetValueMemberPropName_s {
            get {
                return ResourceManager.GetString("DitdefStrDotnetValueMemberPropName_s", resourceCulture);
            }
        }
        
        public static string DitdefStrDotnetValuePropName_s {
            get {
                return ResourceManager.GetString("DitdefStrDotnetValuePropName_s", resourceCulture);
            }
        }
        
        public static string DitdefStrDspCaption_s {
            get {
                return ResourceManager.GetString("DitdefStrDspCaption_s", resourceCulture);
            }
        }
        
        public static string DitdefStrDspName_s {
            get {
                return ResourceManager.GetString("DitdefStrDspName_s", resourceCulture);
            }
        }
        
        public static string DitdefStrDtctlDspFld_s {
            get {
                return ResourceManager.GetString("DitdefStrDtctlDspFld_s", resourceCulture);
            }
        }
        
        public static string DitdefStrDtctlFldRng_s {
            get {
                return ResourceManager.GetString("DitdefStrDtctlFldRng_s", resourceCulture);
            }
        }
        
        public static string DitdefStrDtctlIdx_s {
            get {
                return ResourceManager.GetString("DitdefStrDtctlIdx_s", resourceCulture);
            }
        }
        
        public static string DitdefStrDtctlLnkFld_s {
            get {
                return ResourceManager.GetString("DitdefStrDtctlLnkFld_s", resourceCulture);
            }
        }
        
        public static string DitdefStrDtctlSrcTbl_s {
            get {
                return ResourceManager.GetString("DitdefStrDtctlSrcTbl_s", resourceCulture);
            }
        }
        
        public static string DitdefStrEditComboAsEdit_s {
            get {
                return ResourceManager.GetString("DitdefStrEditComboAsEdit_s", resourceCulture);
            }
        }
        
        public static string DitdefStrEnabled_s {
            get {
                return ResourceManager.GetString("DitdefStrEnabled_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErr_s {
            get {
                return ResourceManager.GetString("DitdefStrErr_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrAct_s {
            get {
                return ResourceManager.GetString("DitdefStrErrAct_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrAttr_s {
            get {
                return ResourceManager.GetString("DitdefStrErrAttr_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrBadhigh_s {
            get {
                return ResourceManager.GetString("DitdefStrErrBadhigh_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrBadtithigh_s {
            get {
                return ResourceManager.GetString("DitdefStrErrBadtithigh_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrBlobColSort_s {
            get {
                return ResourceManager.GetString("DitdefStrErrBlobColSort_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrColor_s {
            get {
                return ResourceManager.GetString("DitdefStrErrColor_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrCtrlPos_s {
            get {
                return ResourceManager.GetString("DitdefStrErrCtrlPos_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrData_s {
            get {
                return ResourceManager.GetString("DitdefStrErrData_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrDifferentTable_s {
            get {
                return ResourceManager.GetString("DitdefStrErrDifferentTable_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrDupvar_s {
            get {
                return ResourceManager.GetString("DitdefStrErrDupvar_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrEmptyLine_s {
            get {
                return ResourceManager.GetString("DitdefStrErrEmptyLine_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrExpval_s {
            get {
                return ResourceManager.GetString("DitdefStrErrExpval_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrFont_s {
            get {
                return ResourceManager.GetString("DitdefStrErrFont_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrFramePos_s {
            get {
                return ResourceManager.GetString("DitdefStrErrFramePos_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrFramePos2_s {
            get {
                return ResourceManager.GetString("DitdefStrErrFramePos2_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrFramePrg_s {
            get {
                return ResourceManager.GetString("DitdefStrErrFramePrg_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrHlp_s {
            get {
                return ResourceManager.GetString("DitdefStrErrHlp_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrHtmlStyle_s {
            get {
                return ResourceManager.GetString("DitdefStrErrHtmlStyle_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrIllegalChar_s {
            get {
                return ResourceManager.GetString("DitdefStrErrIllegalChar_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrIllegalClientExp_s {
            get {
                return ResourceManager.GetString("DitdefStrErrIllegalClientExp_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrIllegalEnableExp_s {
            get {
                return ResourceManager.GetString("DitdefStrErrIllegalEnableExp_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrIllegalExp_s {
            get {
                return ResourceManager.GetString("DitdefStrErrIllegalExp_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrIllegalExpDit_s {
            get {
                return ResourceManager.GetString("DitdefStrErrIllegalExpDit_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrIllegalOnlineExp_s {
            get {
                return ResourceManager.GetString("DitdefStrErrIllegalOnlineExp_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrImageColSort_s {
            get {
                return ResourceManager.GetString("DitdefStrErrImageColSort_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrImg_s {
            get {
                return ResourceManager.GetString("DitdefStrErrImg_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrLine_s {
            get {
                return ResourceManager.GetString("DitdefStrErrLine_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrMulLbCellAttr_s {
            get {
                return ResourceManager.GetString("DitdefStrErrMulLbCellAttr_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrMulLbDataAttr_s {
            get {
                return ResourceManager.GetString("DitdefStrErrMulLbDataAttr_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrMulLbLayering_s {
            get {
                return ResourceManager.GetString("DitdefStrErrMulLbLayering_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrMultimarking_s {
            get {
                return ResourceManager.GetString("DitdefStrErrMultimarking_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrMustprom_s {
            get {
                return ResourceManager.GetString("DitdefStrErrMustprom_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrMusttip_s {
            get {
                return ResourceManager.GetString("DitdefStrErrMusttip_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrNames_s {
            get {
                return ResourceManager.GetString("DitdefStrErrNames_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrNeedHyper_s {
            get {
                return ResourceManager.GetString("DitdefStrErrNeedHyper_s", resourceCulture);
            }
        }
        
        public static string DitdefstrErrNoBlob_s {
            get {
                return ResourceManager.GetString("DitdefstrErrNoBlob_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrNoimg_s {
            get {
                return ResourceManager.GetString("DitdefStrErrNoimg_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrNoimgData_s {
            get {
                return ResourceManager.GetString("DitdefStrErrNoimgData_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrNoNewTagsInHtmlFrom_s {
            get {
                return ResourceManager.GetString("DitdefStrErrNoNewTagsInHtmlFrom_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrNoprompt_s {
            get {
                return ResourceManager.GetString("DitdefStrErrNoprompt_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrNopush_s {
            get {
                return ResourceManager.GetString("DitdefStrErrNopush_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrNosound_s {
            get {
                return ResourceManager.GetString("DitdefStrErrNosound_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrNosup_s {
            get {
                return ResourceManager.GetString("DitdefStrErrNosup_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrNoUrl_s {
            get {
                return ResourceManager.GetString("DitdefStrErrNoUrl_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrProg_s {
            get {
                return ResourceManager.GetString("DitdefStrErrProg_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrPushButtonClick_s {
            get {
                return ResourceManager.GetString("DitdefStrErrPushButtonClick_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrPushHandler_s {
            get {
                return ResourceManager.GetString("DitdefStrErrPushHandler_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrPushInvTrgr_s {
            get {
                return ResourceManager.GetString("DitdefStrErrPushInvTrgr_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrRcframesetProgParallel_s {
            get {
                return ResourceManager.GetString("DitdefStrErrRcframesetProgParallel_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrRcframesetProgParallelRc_s {
            get {
                return ResourceManager.GetString("DitdefStrErrRcframesetProgParallelRc_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrRowHighlightColor_s {
            get {
                return ResourceManager.GetString("DitdefStrErrRowHighlightColor_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrSelProgParallel_s {
            get {
                return ResourceManager.GetString("DitdefStrErrSelProgParallel_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrSubformMissingTarget_s {
            get {
                return ResourceManager.GetString("DitdefStrErrSubformMissingTarget_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrSubformProgParallel_s {
            get {
                return ResourceManager.GetString("DitdefStrErrSubformProgParallel_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrSubformProgParallelRc_s {
            get {
                return ResourceManager.GetString("DitdefStrErrSubformProgParallelRc_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrTbl_s {
            get {
                return ResourceManager.GetString("DitdefStrErrTbl_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrTblColSort_s {
            get {
                return ResourceManager.GetString("DitdefStrErrTblColSort_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrTreeImgIdxMissing_s {
            get {
                return ResourceManager.GetString("DitdefStrErrTreeImgIdxMissing_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrUomSize_s {
            get {
                return ResourceManager.GetString("DitdefStrErrUomSize_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrUrlOnly_s {
            get {
                return ResourceManager.GetString("DitdefStrErrUrlOnly_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrVar_s {
            get {
                return ResourceManager.GetString("DitdefStrErrVar_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrVarColSort_s {
            get {
                return ResourceManager.GetString("DitdefStrErrVarColSort_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrVarExists_s {
            get {
                return ResourceManager.GetString("DitdefStrErrVarExists_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrVarExp_s {
            get {
                return ResourceManager.GetString("DitdefStrErrVarExp_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrVarnameUsed_s {
            get {
                return ResourceManager.GetString("DitdefStrErrVarnameUsed_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrWide_s {
            get {
                return ResourceManager.GetString("DitdefStrErrWide_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrWindowType1_s {
            get {
                return ResourceManager.GetString("DitdefStrErrWindowType1_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrWindowType2_s {
            get {
                return ResourceManager.GetString("DitdefStrErrWindowType2_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrWindowType3_s {
            get {
                return ResourceManager.GetString("DitdefStrErrWindowType3_s", resourceCulture);
            }
        }
        
        public static string DitdefStrErrWindowType4_s {
            get {
                return ResourceManager.GetString("DitdefStrErrWindowType4_s", resourceCulture);
            }
        }
        
        public static string DitdefStrExpand_s {
            get {
                return ResourceManager.GetString("DitdefStrExpand_s", resourceCulture);
            }
        }
        
        public static string DitdefStrExpandedImageidx_s {
            get {
                return ResourceManager.GetString("DitdefStrExpandedImageidx_s", resourceCulture);
            }
        }
        
        public static string DitdefStrExpandFormType_s {
            get {
                return ResourceManager.GetString("DitdefStrExpandFormType_s", resourceCulture);
            }
        }
        
        public static string DitdefStrFilename_s {
            get {
                return ResourceManager.GetString("DitdefStrFilename_s", resourceCulture);
            }
        }
        
        public static string DitdefStrFillWidth_s {
            get {
                return ResourceManager.GetString("DitdefStrFillWidth_s", resourceCulture);
            }
        }
        
        public static string DitdefStrFitToMdi_s {
            get {
                return ResourceManager.GetString("DitdefStrFitToMdi_s", resourceCulture);
            }
        }
        
        public static string DitdefStrFixSize_s {
            get {
                return ResourceManager.GetString("DitdefStrFixSize_s", resourceCulture);
            }
        }
        
        public static string DitdefStrFixWidth_s {
            get {
                return ResourceManager.GetString("DitdefStrFixWidth_s", resourceCulture);
            }
        }
        
        public static string DitdefStrFloatingWindow_s {
            get {
                return ResourceManager.GetString("DitdefStrFloatingWindow_s", resourceCulture);
            }
        }
        
        public static string DitdefStrFocusColor_s {
            get {
                return ResourceManager.GetString("DitdefStrFocusColor_s", resourceCulture);
            }
        }
        
        public static string DitdefStrFont_s {
            get {
                return ResourceManager.GetString("DitdefStrFont_s", resourceCulture);
            }
        }
        
        public static string DitdefStrFormexp_s {
            get {
                return ResourceManager.GetString("DitdefStrFormexp_s", resourceCulture);
            }
        }
        
        public static string DitdefStrFormOnDocking_s {
            get {
                return ResourceManager.GetString("DitdefStrFormOnDocking_s", resourceCulture);
            }
        }
        
        public static string DitdefStrFrameName_s {
            get {
                return ResourceManager.GetString("DitdefStrFrameName_s", resourceCulture);
            }
        }
        
        public static string DitdefStrFramesetSpace_s {
            get {
                return ResourceManager.GetString("DitdefStrFramesetSpace_s", resourceCulture);
            }
        }
        
        public static string DitdefStrFramesLayout_s {
            get {
                return ResourceManager.GetString("DitdefStrFramesLayout_s", resourceCulture);
            }
        }
        
        public static string DitdefStrFrozenColumnsDivColor_s {
            get {
                return ResourceManager.GetString("DitdefStrFrozenColumnsDivColor_s", resourceCulture);
            }
        }
        
        public static string DitdefStrFullRowSelect_s {
            get {
                return ResourceManager.GetString("DitdefStrFullRowSelect_s", resourceCulture);
            }
        }
        
        public static string DitdefStrGradientColor_s {
            get {
                return ResourceManager.GetString("DitdefStrGradientColor_s", resourceCulture);
            }
        }
        
        public static string DitdefStrGradientColorHlp_s {
            get {
                return ResourceManager.GetString("DitdefStrGradientColorHlp_s", resourceCulture);
            }
        }
        
        public static string DitdefStrGradientStyle_s {
            get {
                return ResourceManager.GetString("DitdefStrGradientStyle_s", resourceCulture);
            }
        }
        
        public static string DitdefStrGradientStyleHlp_s {
            get {
                return ResourceManager.GetString("DitdefStrGradientStyleHlp_s", resourceCulture);
            }
        }
        
        public static string DitdefStrGradientStyleOpts_s {
            get {
                return ResourceManager.GetString("DitdefStrGradientStyleOpts_s", resourceCulture);
            }
        }
        
        public static string DitdefStrGraph_s {
            get {
                return ResourceManager.GetString("DitdefStrGraph_s", resourceCulture);
            }
        }
        
        public static string DitdefStrGrid_s {
            get {
                return ResourceManager.GetString("DitdefStrGrid_s", resourceCulture);
            }
        }
        
        public static string DitdefStrGridSizex_s {
            get {
                return ResourceManager.GetString("DitdefStrGridSizex_s", resourceCulture);
            }
        }
        
        public static string DitdefStrGridSizey_s {
            get {
                return ResourceManager.GetString("DitdefStrGridSizey_s", resourceCulture);
            }
        }
        
        public static string DitdefStrGuiInt_s {
            get {
                return ResourceManager.GetString("DitdefStrGuiInt_s", resourceCulture);
            }
        }
        
        public static string DitdefStrGuiIntTbl_s {
            get {
                return ResourceManager.GetString("DitdefStrGuiIntTbl_s", resourceCulture);
            }
        }
        
        public static string DitdefStrGuiNi_s {
            get {
                return ResourceManager.GetString("DitdefStrGuiNi_s", resourceCulture);
            }
        }
        
        public static string DitdefStrGuiNiTbl_s {
            get {
                return ResourceManager.GetString("DitdefStrGuiNiTbl_s", resourceCulture);
            }
        }
        
        public static string DitdefStrHeaderFile_s {
            get {
                return ResourceManager.GetString("DitdefStrHeaderFile_s", resourceCulture);
            }
        }
        
        public static string DitdefStrHeaderFileTk_s {
            get {
                return ResourceManager.GetString("DitdefStrHeaderFileTk_s", resourceCulture);
            }
        }
        
        public static string DitdefStrHebrew_s {
            get {
                return ResourceManager.GetString("DitdefStrHebrew_s", resourceCulture);
            }
        }
        
        public static string DitdefStrHeight_s {
            get {
                return ResourceManager.GetString("DitdefStrHeight_s", resourceCulture);
            }
        }
        
        public static string DitdefStrHeight1_s {
            get {
                return ResourceManager.GetString("DitdefStrHeight1_s", resourceCulture);
            }
        }
        
        public static string DitdefStrHelp_s {
            get {
                return ResourceManager.GetString("DitdefStrHelp_s", resourceCulture);
            }
        }
        
        public static string DitdefStrHelpTk_s {
            get {
                return ResourceManager.GetString("DitdefStrHelpTk_s", resourceCulture);
            }
        }
        
        public static string DitdefStrHighlighting_s {
            get {
                return ResourceManager.GetString("DitdefStrHighlighting_s", resourceCulture);
            }
        }
        
        public static string DitdefStrHimlstyles_s {
            get {
                return ResourceManager.GetString("DitdefStrHimlstyles_s", resourceCulture);
            }
        }
        
        public static string DitdefStrHorizontalFactor_s {
            get {
                return ResourceManager.GetString("DitdefStrHorizontalFactor_s", resourceCulture);
            }
        }
        
        public static string DitdefStrHotspotTypes_s {
            get {
                return ResourceManager.GetString("DitdefStrHotspotTypes_s", resourceCulture);
            }
        }
        
        public static string DitdefStrHotspotTypesTitle_s {
            get {
                return ResourceManager.GetString("DitdefStrHotspotTypesTitle_s", resourceCulture);
            }
        }
        
        public static string DitdefStrHotTrack_s {
            get {
                return ResourceManager.GetString("DitdefStrHotTrack_s", resourceCulture);
            }
        }
        
        public static string DitdefStrHoveringColor_s {
            get {
                return ResourceManager.GetString("DitdefStrHoveringColor_s", resourceCulture);
            }
        }
        
        public static string DitdefStrHtml_s {
            get {
                return ResourceManager.GetString("DitdefStrHtml_s", resourceCulture);
            }
        }
        
        public static string DitdefStrHtmlclasses_s {
            get {
                return ResourceManager.GetString("DitdefStrHtmlclasses_s", resourceCulture);
            }
        }
        
        public static string DitdefStrHtmlHidden_s {
            get {
                return ResourceManager.GetString("DitdefStrHtmlHidden_s", resourceCulture);
            }
        }
        
        public static string DitdefStrHtmlHspace_s {
            get {
                return ResourceManager.GetString("DitdefStrHtmlHspace_s", resourceCulture);
            }
        }
        
        public static string DitdefStrHtmlIsMissing_s {
            get {
                return ResourceManager.GetString("DitdefStrHtmlIsMissing_s", resourceCulture);
            }
        }
        
        public static string DitdefStrHtmlStyleEx_s {
            get {
                return ResourceManager.GetString("DitdefStrHtmlStyleEx_s", resourceCulture);
            }
        }
        
        public static string DitdefStrHtmlStyleIn_s {
            get {
                return ResourceManager.GetString("DitdefStrHtmlStyleIn_s", resourceCulture);
            }
        }
        
        public static string DitdefStrHtmlVspace_s {
            get {
                return ResourceManager.GetString("DitdefStrHtmlVspace_s", resourceCulture);
            }
        }
        
        public static string DitdefStrHyperlink_s {
            get {
                return ResourceManager.GetString("DitdefStrHyperlink_s", resourceCulture);
            }
        }
        
        public static string DitdefStrHypertype_s {
            get {
                return ResourceManager.GetString("DitdefStrHypertype_s", resourceCulture);
            }
        }
        
        public static string DitdefStrIconImage_s {
            get {
                return ResourceManager.GetString("DitdefStrIconImage_s", resourceCulture);
            }
        }
        
        public static string DitdefStrImage_s {
            get {
                return ResourceManager.GetString("DitdefStrImage_s", resourceCulture);
            }
        }
        
        public static string DitdefStrImageEffect_s {
            get {
                return ResourceManager.GetString("DitdefStrImageEffect_s", resourceCulture);
            }
        }
        
        public static string DitdefStrImageFilename_s {
            get {
                return ResourceManager.GetString("DitdefStrImageFilename_s", resourceCulture);
            }
        }
        
        public static string DitdefStrImageFileWeb_s {
            get {
                return ResourceManager.GetString("DitdefStrImageFileWeb_s", resourceCulture);
            }
        }
        
        public static string DitdefStrImageListFile_s {
            get {
                return ResourceManager.GetString("DitdefStrImageListFile_s", resourceCulture);
            }
        }
        
        public static string DitdefStrImageListIndexs_s {
            get {
                return ResourceManager.GetString("DitdefStrImageListIndexs_s", resourceCulture);
            }
        }
        
        public static string DitdefStrImageType_s {
            get {
                return ResourceManager.GetString("DitdefStrImageType_s", resourceCulture);
            }
        }
        
        public static string DitdefStrInactiveRowHighlightColor_s {
            get {
                return ResourceManager.GetString("DitdefStrInactiveRowHighlightColor_s", resourceCulture);
            }
        }
        
        public static string DitdefStrIncludeOnLocate_s {
            get {
                return ResourceManager.GetString("DitdefStrIncludeOnLocate_s", resourceCulture);
            }
        }
        
        public static string DitdefStrIndent_s {
            get {
                return ResourceManager.GetString("DitdefStrIndent_s", resourceCulture);
            }
        }
        
        public static string DitdefStrInternal_s {
            get {
                return ResourceManager.GetString("DitdefStrInternal_s", resourceCulture);
            }
        }
        
        public static string DitdefStrInvalidBlobeType_s {
            get {
                return ResourceManager.GetString("DitdefStrInvalidBlobeType_s", resourceCulture);
            }
        }
        
        public static string DitdefStrIsModal_s {
            get {
                return ResourceManager.GetString("DitdefStrIsModal_s", resourceCulture);
            }
        }
        
        public static string DitdefStrIsRouterOutlet_s {
            get {
                return ResourceManager.GetString("DitdefStrIsRouterOutlet_s", resourceCulture);
            }
        }
        
        public static string DitdefStrIsSubformCache_s {
            get {
                return ResourceManager.GetString("DitdefStrIsSubformCache_s", resourceCulture);
            }
        }
        
        public static string DitdefStrKeepTreeView_s {
            get {
                return ResourceManager.GetString("DitdefStrKeepTreeView_s", resourceCulture);
            }
        }
        
        public static string DitdefStrKeepWidth_s {
            get {
                return ResourceManager.GetString("DitdefStrKeepWidth_s", resourceCulture);
            }
        }
        
        public static string DitdefStrKey_s {
            get {
                return ResourceManager.GetString("DitdefStrKey_s", resourceCulture);
            }
        }
        
        public static string DitdefStrLableDate_s {
            get {
                return ResourceManager.GetString("DitdefStrLableDate_s", resourceCulture);
            }
        }
        
        public static string DitdefStrLayer_s {
            get {
                return ResourceManager.GetString("DitdefStrLayer_s", resourceCulture);
            }
        }
        
        public static string DitdefStrLeft_s {
            get {
                return ResourceManager.GetString("DitdefStrLeft_s", resourceCulture);
            }
        }
        
        public static string DitdefStrLeft1_s {
            get {
                return ResourceManager.GetString("DitdefStrLeft1_s", resourceCulture);
            }
        }
        
        public static string DitdefStrLength_s {
            get {
                return ResourceManager.GetString("DitdefStrLength_s", resourceCulture);
            }
        }
        
        public static string DitdefStrLine_s {
            get {
                return ResourceManager.GetString("DitdefStrLine_s", resourceCulture);
            }
        }
        
        public static string DitdefStrLineDividerColor_s {
            get {
                return ResourceManager.GetString("DitdefStrLineDividerColor_s", resourceCulture);
            }
        }
        
        public static string DitdefStrLineMovementSelect_s {
            get {
                return ResourceManager.GetString("DitdefStrLineMovementSelect_s", resourceCulture);
            }
        }
        
        public static string DitdefStrLinesAtRoot_s {
            get {
                return ResourceManager.GetString("DitdefStrLinesAtRoot_s", resourceCulture);
            }
        }
        
        public static string DitdefStrLineType_s {
            get {
                return ResourceManager.GetString("DitdefStrLineType_s", resourceCulture);
            }
        }
        
        public static string DitdefStrLineWidth_s {
            get {
                return ResourceManager.GetString("DitdefStrLineWidth_s", resourceCulture);
            }
        }
        
        public static string DitdefStrLoadImageFrom_s {
            get {
                return ResourceManager.GetString("DitdefStrLoadImageFrom_s", resourceCulture);
            }
        }
        
        public static string DitdefStrLocateVisible_s {
            get {
                return ResourceManager.GetString("DitdefStrLocateVisible_s", resourceCulture);
            }
        }
        
        public static string DitdefStrLwidth_s {
            get {
                return ResourceManager.GetString("DitdefStrLwidth_s", resourceCulture);
            }
        }
        
        public static string DitdefStrMarkingCol_s {
            get {
                return ResourceManager.GetString("DitdefStrMarkingCol_s", resourceCulture);
            }
        }
        
        public static string DitdefStrMaxbox_s {
            get {
                return ResourceManager.GetString("DitdefStrMaxbox_s", resourceCulture);
            }
        }
        
        public static string DitdefStrMaxLines_s {
            get {
                return ResourceManager.GetString("DitdefStrMaxLines_s", resourceCulture);
            }
        }
        
        public static string DitdefStrMergeCmds_s {
            get {
                return ResourceManager.GetString("DitdefStrMergeCmds_s", resourceCulture);
            }
        }
        
        public static string DitdefStrMinbox_s {
            get {
                return ResourceManager.GetString("DitdefStrMinbox_s", resourceCulture);
            }
        }
        
        public static string DitdefStrMirrorMode_s {
            get {
                return ResourceManager.GetString("DitdefStrMirrorMode_s", resourceCulture);
            }
        }
        
        public static string DitdefStrMlExit_s {
            get {
                return ResourceManager.GetString("DitdefStrMlExit_s", resourceCulture);
            }
        }
        
        public static string DitdefStrMlHsld_s {
            get {
                return ResourceManager.GetString("DitdefStrMlHsld_s", resourceCulture);
            }
        }
        
        public static string DitdefStrMlVsld_s {
            get {
                return ResourceManager.GetString("DitdefStrMlVsld_s", resourceCulture);
            }
        }
        
        public static string DitdefStrModalWindow_s {
            get {
                return ResourceManager.GetString("DitdefStrModalWindow_s", resourceCulture);
            }
        }
        
        public static string DitdefStrModel_s {
            get {
                return ResourceManager.GetString("DitdefStrModel_s", resourceCulture);
            }
        }
        
        public static string DitdefStrModify_s {
            get {
                return ResourceManager.GetString("DitdefStrModify_s", resourceCulture);
            }
        }
        
        public static string DitdefStrMousedownClass_s {
            get {
                return ResourceManager.GetString("DitdefStrMousedownClass_s", resourceCulture);
            }
        }
        
        public static string DitdefStrMousedownStyle_s {
            get {
                return ResourceManager.GetString("DitdefStrMousedownStyle_s", resourceCulture);
            }
        }
        
        public static string DitdefStrMouseoverClass_s {
            get {
                return ResourceManager.GetString("DitdefStrMouseoverClass_s", resourceCulture);
            }
        }
        
        public static string DitdefStrMouseoverStyle_s {
            get {
                return ResourceManager.GetString("DitdefStrMouseoverStyle_s", resourceCulture);
            }
        }
        
        public static string DitdefStrMulti_s {
            get {
                return ResourceManager.GetString("DitdefStrMulti_s", resourceCulture);
            }
        }
        
        public static string DitdefStrMultiline_s {
            get {
                return ResourceManager.GetString("DitdefStrMultiline_s", resourceCulture);
            }
        }
        
        public static string DitdefStrMultiline1_s {
            get {
                return ResourceManager.GetString("DitdefStrMultiline1_s", resourceCulture);
            }
        }
        
        public static string DitdefStrMultilineHorizontalScroll_s {
            get {
                return ResourceManager.GetString("DitdefStrMultilineHorizontalScroll_s", resourceCulture);
            }
        }
    }
}
