namespace TorriMex.Studio.Properties {
    
    
    public partial class Resources {
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap FitSize {
            get {
                object obj = ResourceManager.GetObject("FitSize", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap FitToPane {
            get {
                object obj = ResourceManager.GetObject("FitToPane", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap forms {
            get {
                object obj = ResourceManager.GetObject("forms", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FeSqlRange_s {
            get {
                return ResourceManager.GetString("FeSqlRange_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FeTasklogic_s {
            get {
                return ResourceManager.GetString("FeTasklogic_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FeToggleShowSimple_s {
            get {
                return ResourceManager.GetString("FeToggleShowSimple_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FeVerEqSpacing_s {
            get {
                return ResourceManager.GetString("FeVerEqSpacing_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FeXref_s {
            get {
                return ResourceManager.GetString("FeXref_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Field_FullName_s {
            get {
                return ResourceManager.GetString("Field_FullName_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Field_s {
            get {
                return ResourceManager.GetString("Field_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FieldPartOfDateTimeErr_s {
            get {
                return ResourceManager.GetString("FieldPartOfDateTimeErr_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string File_Not_Found_s {
            get {
                return ResourceManager.GetString("File_Not_Found_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string File_Not_Supported_s {
            get {
                return ResourceManager.GetString("File_Not_Supported_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string File_s {
            get {
                return ResourceManager.GetString("File_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FileHelp_s {
            get {
                return ResourceManager.GetString("FileHelp_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FileLocked_s {
            get {
                return ResourceManager.GetString("FileLocked_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FileName_s {
            get {
                return ResourceManager.GetString("FileName_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FileOpen_s {
            get {
                return ResourceManager.GetString("FileOpen_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Files_s {
            get {
                return ResourceManager.GetString("Files_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FillToRight_s {
            get {
                return ResourceManager.GetString("FillToRight_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FilNotExist_s {
            get {
                return ResourceManager.GetString("FilNotExist_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FindReference_s {
            get {
                return ResourceManager.GetString("FindReference_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FindRepAdv_s {
            get {
                return ResourceManager.GetString("FindRepAdv_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FindReplaceText_s {
            get {
                return ResourceManager.GetString("FindReplaceText_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FindResult_s {
            get {
                return ResourceManager.GetString("FindResult_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Finish_s {
            get {
                return ResourceManager.GetString("Finish_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FitToMdi_s {
            get {
                return ResourceManager.GetString("FitToMdi_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FitToText_s {
            get {
                return ResourceManager.GetString("FitToText_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Fixed_s {
            get {
                return ResourceManager.GetString("Fixed_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FixedInLine_s {
            get {
                return ResourceManager.GetString("FixedInLine_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldDefnulls_s {
            get {
                return ResourceManager.GetString("FldDefnulls_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldGeneral_s {
            get {
                return ResourceManager.GetString("FldGeneral_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldHlpFirstFld_s {
            get {
                return ResourceManager.GetString("FldHlpFirstFld_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldHlpFldCompound_s {
            get {
                return ResourceManager.GetString("FldHlpFldCompound_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldHlpFldCount_s {
            get {
                return ResourceManager.GetString("FldHlpFldCount_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldHlpFldRecursive_s {
            get {
                return ResourceManager.GetString("FldHlpFldRecursive_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldHlpXsdMaxoccurs_s {
            get {
                return ResourceManager.GetString("FldHlpXsdMaxoccurs_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldHlpXsdMinoccurs_s {
            get {
                return ResourceManager.GetString("FldHlpXsdMinoccurs_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldHlpXsdName_s {
            get {
                return ResourceManager.GetString("FldHlpXsdName_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldHlpXsdOrgType_s {
            get {
                return ResourceManager.GetString("FldHlpXsdOrgType_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldHlpXsdSimpleType_s {
            get {
                return ResourceManager.GetString("FldHlpXsdSimpleType_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldSql_s {
            get {
                return ResourceManager.GetString("FldSql_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldStorage_s {
            get {
                return ResourceManager.GetString("FldStorage_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldStrFirstFld_s {
            get {
                return ResourceManager.GetString("FldStrFirstFld_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldStrFldCompound_s {
            get {
                return ResourceManager.GetString("FldStrFldCompound_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldStrFldCount_s {
            get {
                return ResourceManager.GetString("FldStrFldCount_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldStrFldRecursive_s {
            get {
                return ResourceManager.GetString("FldStrFldRecursive_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldStrFldSimpleContent_s {
            get {
                return ResourceManager.GetString("FldStrFldSimpleContent_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldStrXsdMaxoccurs_s {
            get {
                return ResourceManager.GetString("FldStrXsdMaxoccurs_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldStrXsdMinoccurs_s {
            get {
                return ResourceManager.GetString("FldStrXsdMinoccurs_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldStrXsdName_s {
            get {
                return ResourceManager.GetString("FldStrXsdName_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldStrXsdOrgType_s {
            get {
                return ResourceManager.GetString("FldStrXsdOrgType_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldStrXsdSimpleType_s {
            get {
                return ResourceManager.GetString("FldStrXsdSimpleType_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldStyle_s {
            get {
                return ResourceManager.GetString("FldStyle_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldtabDefaultNullNotAlw_s {
            get {
                return ResourceManager.GetString("FldtabDefaultNullNotAlw_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldtabDefaultTooBig_s {
            get {
                return ResourceManager.GetString("FldtabDefaultTooBig_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldtabNullValTooBig_s {
            get {
                return ResourceManager.GetString("FldtabNullValTooBig_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldtabNulNotAllow_s {
            get {
                return ResourceManager.GetString("FldtabNulNotAllow_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldtabStrBadLen_s {
            get {
                return ResourceManager.GetString("FldtabStrBadLen_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldtabStrBadLen18_s {
            get {
                return ResourceManager.GetString("FldtabStrBadLen18_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldtabStrBadParam_s {
            get {
                return ResourceManager.GetString("FldtabStrBadParam_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldtabStrBadPic_s {
            get {
                return ResourceManager.GetString("FldtabStrBadPic_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldtabStrBadRbLabel_s {
            get {
                return ResourceManager.GetString("FldtabStrBadRbLabel_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldtabStrBadRbRng_s {
            get {
                return ResourceManager.GetString("FldtabStrBadRbRng_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldtabStrBadSliderRng_s {
            get {
                return ResourceManager.GetString("FldtabStrBadSliderRng_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldtabStrBadSliderStep_s {
            get {
                return ResourceManager.GetString("FldtabStrBadSliderStep_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldtabStrDatetimePairErr_s {
            get {
                return ResourceManager.GetString("FldtabStrDatetimePairErr_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldtabStrDoesnotSupportCtrl_s {
            get {
                return ResourceManager.GetString("FldtabStrDoesnotSupportCtrl_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldtabStrDupDbname_s {
            get {
                return ResourceManager.GetString("FldtabStrDupDbname_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldtabStrDupRbLabel_s {
            get {
                return ResourceManager.GetString("FldtabStrDupRbLabel_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldtabStrDupRbRng_s {
            get {
                return ResourceManager.GetString("FldtabStrDupRbRng_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldtabStrEmptyDbname_s {
            get {
                return ResourceManager.GetString("FldtabStrEmptyDbname_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldtabStrErrDiffUpdate_s {
            get {
                return ResourceManager.GetString("FldtabStrErrDiffUpdate_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldtabStrFldNulNotAllow_s {
            get {
                return ResourceManager.GetString("FldtabStrFldNulNotAllow_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldtabStrLenZero_s {
            get {
                return ResourceManager.GetString("FldtabStrLenZero_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldtabStrMulMemo_s {
            get {
                return ResourceManager.GetString("FldtabStrMulMemo_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldtabStrNoRbLabel_s {
            get {
                return ResourceManager.GetString("FldtabStrNoRbLabel_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldtabStrNoRbRng_s {
            get {
                return ResourceManager.GetString("FldtabStrNoRbRng_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldtabStrNoSliderRng_s {
            get {
                return ResourceManager.GetString("FldtabStrNoSliderRng_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldtabStrPicSize_s {
            get {
                return ResourceManager.GetString("FldtabStrPicSize_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldtabStrSize_s {
            get {
                return ResourceManager.GetString("FldtabStrSize_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldtabStrTooLongDbname_s {
            get {
                return ResourceManager.GetString("FldtabStrTooLongDbname_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldtabStrTreeOnbatchErr_s {
            get {
                return ResourceManager.GetString("FldtabStrTreeOnbatchErr_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldtabStrUniqueidFldLen_s {
            get {
                return ResourceManager.GetString("FldtabStrUniqueidFldLen_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FldtabStrXmlErrBlob_s {
            get {
                return ResourceManager.GetString("FldtabStrXmlErrBlob_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlipLines_s {
            get {
                return ResourceManager.GetString("FlipLines_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlipLinesHelp_s {
            get {
                return ResourceManager.GetString("FlipLinesHelp_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Floating_s {
            get {
                return ResourceManager.GetString("Floating_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlowErrorLinkNested_s {
            get {
                return ResourceManager.GetString("FlowErrorLinkNested_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwmtrBrk_s {
            get {
                return ResourceManager.GetString("FlwmtrBrk_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwStrErrBlockElse_s {
            get {
                return ResourceManager.GetString("FlwStrErrBlockElse_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwStrErrOnlyElse_s {
            get {
                return ResourceManager.GetString("FlwStrErrOnlyElse_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwStrWarnBlockLoop_s {
            get {
                return ResourceManager.GetString("FlwStrWarnBlockLoop_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FLWTAB_STR_ERR_NO_XML_IN_BROWSER_s {
            get {
                return ResourceManager.GetString("FLWTAB_STR_ERR_NO_XML_IN_BROWSER_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FLWTAB_STR_NO_JOIN_FOR_XML_s {
            get {
                return ResourceManager.GetString("FLWTAB_STR_NO_JOIN_FOR_XML_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabStrBrowserDsp_s {
            get {
                return ResourceManager.GetString("FlwtabStrBrowserDsp_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabStrDsqlRngErr_s {
            get {
                return ResourceManager.GetString("FlwtabStrDsqlRngErr_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabStrErrITyp_s {
            get {
                return ResourceManager.GetString("FlwtabStrErrITyp_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabStrErrIUpd_s {
            get {
                return ResourceManager.GetString("FlwtabStrErrIUpd_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabStrErrNotAlpha_s {
            get {
                return ResourceManager.GetString("FlwtabStrErrNotAlpha_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabStrErrNoXmlInBrowser_s {
            get {
                return ResourceManager.GetString("FlwtabStrErrNoXmlInBrowser_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabStrErrNoXmlInRichClient_s {
            get {
                return ResourceManager.GetString("FlwtabStrErrNoXmlInRichClient_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabStrErrRcNoProgram_s {
            get {
                return ResourceManager.GetString("FlwtabStrErrRcNoProgram_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabStrErrRcNoService_s {
            get {
                return ResourceManager.GetString("FlwtabStrErrRcNoService_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabStrErrRcServiceNoSrvr_s {
            get {
                return ResourceManager.GetString("FlwtabStrErrRcServiceNoSrvr_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabStrErrRcServiceWrngSrvr_s {
            get {
                return ResourceManager.GetString("FlwtabStrErrRcServiceWrngSrvr_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabStrErrRcWrngRcode_s {
            get {
                return ResourceManager.GetString("FlwtabStrErrRcWrngRcode_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabStrErrRcWrngService_s {
            get {
                return ResourceManager.GetString("FlwtabStrErrRcWrngService_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabStrErrVerifyRevert_s {
            get {
                return ResourceManager.GetString("FlwtabStrErrVerifyRevert_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabStrErrWrngCompleted_s {
            get {
                return ResourceManager.GetString("FlwtabStrErrWrngCompleted_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabStrErrWrngFault_s {
            get {
                return ResourceManager.GetString("FlwtabStrErrWrngFault_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabStrImpEmptyForm_s {
            get {
                return ResourceManager.GetString("FlwtabStrImpEmptyForm_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabStrInvalidMedia_s {
            get {
                return ResourceManager.GetString("FlwtabStrInvalidMedia_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabStrJoinDatetimeErr_s {
            get {
                return ResourceManager.GetString("FlwtabStrJoinDatetimeErr_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabStrJoinLocVir_s {
            get {
                return ResourceManager.GetString("FlwtabStrJoinLocVir_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabStrJoinSameDb_s {
            get {
                return ResourceManager.GetString("FlwtabStrJoinSameDb_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabStrLocExpSimple_s {
            get {
                return ResourceManager.GetString("FlwtabStrLocExpSimple_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabStrNoJavaHtmlPrt_s {
            get {
                return ResourceManager.GetString("FlwtabStrNoJavaHtmlPrt_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabStrNoJoinForXml_s {
            get {
                return ResourceManager.GetString("FlwtabStrNoJoinForXml_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabStrNonuniqueKey_s {
            get {
                return ResourceManager.GetString("FlwtabStrNonuniqueKey_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabStrOnlyClass0_s {
            get {
                return ResourceManager.GetString("FlwtabStrOnlyClass0_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabStrRefNotInJoin_s {
            get {
                return ResourceManager.GetString("FlwtabStrRefNotInJoin_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabStrRefSelAfter_s {
            get {
                return ResourceManager.GetString("FlwtabStrRefSelAfter_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabStrRefStorageDif_s {
            get {
                return ResourceManager.GetString("FlwtabStrRefStorageDif_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabStrSelect1_s {
            get {
                return ResourceManager.GetString("FlwtabStrSelect1_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabStrSelfJoincond_s {
            get {
                return ResourceManager.GetString("FlwtabStrSelfJoincond_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabStrUnselectedSeg_s {
            get {
                return ResourceManager.GetString("FlwtabStrUnselectedSeg_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FlwtabWarnSyncInPhysical_s {
            get {
                return ResourceManager.GetString("FlwtabWarnSyncInPhysical_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Folder_s {
            get {
                return ResourceManager.GetString("Folder_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FolderEmpty_s {
            get {
                return ResourceManager.GetString("FolderEmpty_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FolderLBL_s {
            get {
                return ResourceManager.GetString("FolderLBL_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FolderName_s {
            get {
                return ResourceManager.GetString("FolderName_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FolderNameExist_s {
            get {
                return ResourceManager.GetString("FolderNameExist_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FolderOrTaskNamesContainsUnusualCharacters_s {
            get {
                return ResourceManager.GetString("FolderOrTaskNamesContainsUnusualCharacters_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FolderValidation_s {
            get {
                return ResourceManager.GetString("FolderValidation_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Folio_s {
            get {
                return ResourceManager.GetString("Folio_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Font_s {
            get {
                return ResourceManager.GetString("Font_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FontSampleText_s {
            get {
                return ResourceManager.GetString("FontSampleText_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Footer_s {
            get {
                return ResourceManager.GetString("Footer_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FooterForm_s {
            get {
                return ResourceManager.GetString("FooterForm_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FooterFormHelp_s {
            get {
                return ResourceManager.GetString("FooterFormHelp_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ForceClientExecBrowserClient_s {
            get {
                return ResourceManager.GetString("ForceClientExecBrowserClient_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ForceClientExecRichClient_s {
            get {
                return ResourceManager.GetString("ForceClientExecRichClient_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ForceExit_s {
            get {
                return ResourceManager.GetString("ForceExit_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Forcefile_s {
            get {
                return ResourceManager.GetString("Forcefile_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ForceMixExecRichClient_s {
            get {
                return ResourceManager.GetString("ForceMixExecRichClient_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ForceServerExecBrowserClient_s {
            get {
                return ResourceManager.GetString("ForceServerExecBrowserClient_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ForceServerExecRichClient {
            get {
                return ResourceManager.GetString("ForceServerExecRichClient", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ForceUnknownExecRichClient_s {
            get {
                return ResourceManager.GetString("ForceUnknownExecRichClient_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Foreground_s {
            get {
                return ResourceManager.GetString("Foreground_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ForeignkeyPropertiesListTitle_s {
            get {
                return ResourceManager.GetString("ForeignkeyPropertiesListTitle_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ForeignKeys_s {
            get {
                return ResourceManager.GetString("ForeignKeys_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Foreword_s {
            get {
                return ResourceManager.GetString("Foreword_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ForkeySegtabStrBad_s {
            get {
                return ResourceManager.GetString("ForkeySegtabStrBad_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ForkeyStrBlankString_s {
            get {
                return ResourceManager.GetString("ForkeyStrBlankString_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ForkeyStrDatetimeBad_s {
            get {
                return ResourceManager.GetString("ForkeyStrDatetimeBad_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ForkeyStrDatetimePairErr_s {
            get {
                return ResourceManager.GetString("ForkeyStrDatetimePairErr_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ForkeyStrDupKey_s {
            get {
                return ResourceManager.GetString("ForkeyStrDupKey_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ForkeyStrInvalidKey_s {
            get {
                return ResourceManager.GetString("ForkeyStrInvalidKey_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ForkeyStrMustSegment_s {
            get {
                return ResourceManager.GetString("ForkeyStrMustSegment_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ForkeyStrReferredKeyUnique_s {
            get {
                return ResourceManager.GetString("ForkeyStrReferredKeyUnique_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ForkeyStrSegCntMismatch_s {
            get {
                return ResourceManager.GetString("ForkeyStrSegCntMismatch_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ForkeyStrTypeMismatch_s {
            get {
                return ResourceManager.GetString("ForkeyStrTypeMismatch_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ForkeyTabStrBad_s {
            get {
                return ResourceManager.GetString("ForkeyTabStrBad_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Form_s {
            get {
                return ResourceManager.GetString("Form_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Format_s {
            get {
                return ResourceManager.GetString("Format_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FormatHelp_s {
            get {
                return ResourceManager.GetString("FormatHelp_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FormBrowser_FullName_s {
            get {
                return ResourceManager.GetString("FormBrowser_FullName_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FormBrowser_s {
            get {
                return ResourceManager.GetString("FormBrowser_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FormFrameset_FullName_s {
            get {
                return ResourceManager.GetString("FormFrameset_FullName_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FormFrameset_s {
            get {
                return ResourceManager.GetString("FormFrameset_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FormGui0_FullName_s {
            get {
                return ResourceManager.GetString("FormGui0_FullName_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FormGui0_s {
            get {
                return ResourceManager.GetString("FormGui0_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FormGui0Frameset_FullName_s {
            get {
                return ResourceManager.GetString("FormGui0Frameset_FullName_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FormGui0Frameset_s {
            get {
                return ResourceManager.GetString("FormGui0Frameset_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FormGui1_FullName_s {
            get {
                return ResourceManager.GetString("FormGui1_FullName_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FormGui1_s {
            get {
                return ResourceManager.GetString("FormGui1_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FormIsWrongType_s {
            get {
                return ResourceManager.GetString("FormIsWrongType_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FormMerge_FullName_s {
            get {
                return ResourceManager.GetString("FormMerge_FullName_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FormMerge_s {
            get {
                return ResourceManager.GetString("FormMerge_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FormModel_s {
            get {
                return ResourceManager.GetString("FormModel_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FormNamesContainsSpaces_s {
            get {
                return ResourceManager.GetString("FormNamesContainsSpaces_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FormNamesContainsUnusualCharacters_s {
            get {
                return ResourceManager.GetString("FormNamesContainsUnusualCharacters_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FormRcFrameset_FullName_s {
            get {
                return ResourceManager.GetString("FormRcFrameset_FullName_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FormRcFrameset_s {
            get {
                return ResourceManager.GetString("FormRcFrameset_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FormRichClient_FullName_s {
            get {
                return ResourceManager.GetString("FormRichClient_FullName_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FormRichClient_s {
            get {
                return ResourceManager.GetString("FormRichClient_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Forms_s {
            get {
                return ResourceManager.GetString("Forms_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FormSize_s {
            get {
                return ResourceManager.GetString("FormSize_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FormText_FullName_s {
            get {
                return ResourceManager.GetString("FormText_FullName_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FormText_s {
            get {
                return ResourceManager.GetString("FormText_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FormView_s {
            get {
                return ResourceManager.GetString("FormView_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FormWebClient_FullName_s {
            get {
                return ResourceManager.GetString("FormWebClient_FullName_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FormWebClient_s {
            get {
                return ResourceManager.GetString("FormWebClient_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Forward_s {
            get {
                return ResourceManager.GetString("Forward_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ForwardOnly_s {
            get {
                return ResourceManager.GetString("ForwardOnly_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Frame_s {
            get {
                return ResourceManager.GetString("Frame_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Frameset_s {
            get {
                return ResourceManager.GetString("Frameset_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FramesetControl_s {
            get {
                return ResourceManager.GetString("FramesetControl_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FramesetStrErrFormReplace_s {
            get {
                return ResourceManager.GetString("FramesetStrErrFormReplace_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FramesetStrErrFormWithoutLayout_s {
            get {
                return ResourceManager.GetString("FramesetStrErrFormWithoutLayout_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FramesetStrErrOneFormConnected_s {
            get {
                return ResourceManager.GetString("FramesetStrErrOneFormConnected_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FramesetStrErrSelectionIsMissing_s {
            get {
                return ResourceManager.GetString("FramesetStrErrSelectionIsMissing_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FramesetStrErrWrongOnlineFormSelectionType_s {
            get {
                return ResourceManager.GetString("FramesetStrErrWrongOnlineFormSelectionType_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FramesetStrErrWrongSelectionType_s {
            get {
                return ResourceManager.GetString("FramesetStrErrWrongSelectionType_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string From_s {
            get {
                return ResourceManager.GetString("From_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FromEntry_s {
            get {
                return ResourceManager.GetString("FromEntry_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Full_s {
            get {
                return ResourceManager.GetString("Full_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string FuncNotSupportedBrowserClient_s {
            get {
                return ResourceManager.GetString("FuncNotSupportedBrowserClient_s", resourceCulture);
            }
        }
    }
}
