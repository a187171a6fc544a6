namespace TorriMex.Studio.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Resources {

        public static string CtrlGui0Combobox_s => ResourceManager.GetString("CtrlGui0Combobox_s", resourceCulture);

        public static string CtrlGui0Dotnet_FullName_s => ResourceManager.GetString("CtrlGui0Dotnet_FullName_s", resourceCulture);

        public static string CtrlGui0Dotnet_s => ResourceManager.GetString("CtrlGui0Dotnet_s", resourceCulture);

        public static string CtrlGui0Edit_FullName_s => ResourceManager.GetString("CtrlGui0Edit_FullName_s", resourceCulture);

        public static string CtrlGui0Edit_s => ResourceManager.GetString("CtrlGui0Edit_s", resourceCulture);

        public static string CtrlGui0Frame_FullName_s => ResourceManager.GetString("CtrlGui0Frame_FullName_s", resourceCulture);

        public static string CtrlGui0Frame_s => ResourceManager.GetString("CtrlGui0Frame_s", resourceCulture);

        public static string CtrlGui0Image_FullName_s => ResourceManager.GetString("CtrlGui0Image_FullName_s", resourceCulture);

        public static string CtrlGui0Image_s => ResourceManager.GetString("CtrlGui0Image_s", resourceCulture);

        public static string CtrlGui0Line_FullName_s => ResourceManager.GetString("CtrlGui0Line_FullName_s", resourceCulture);

        public static string CtrlGui0Line_s => ResourceManager.GetString("CtrlGui0Line_s", resourceCulture);

        public static string CtrlGui0Listbox_FullName_s => ResourceManager.GetString("CtrlGui0Listbox_FullName_s", resourceCulture);

        public static string CtrlGui0Listbox_s => ResourceManager.GetString("CtrlGui0Listbox_s", resourceCulture);

        public static string CtrlGui0Ole2_s => ResourceManager.GetString("CtrlGui0Ole2_s", resourceCulture);

        public static string CtrlGui0PushButton_FullName_s => ResourceManager.GetString("CtrlGui0PushButton_FullName_s", resourceCulture);

        public static string CtrlGui0PushButton_s => ResourceManager.GetString("CtrlGui0PushButton_s", resourceCulture);

        public static string CtrlGui0Radio_FullName_s => ResourceManager.GetString("CtrlGui0Radio_FullName_s", resourceCulture);

        public static string CtrlGui0Radio_s => ResourceManager.GetString("CtrlGui0Radio_s", resourceCulture);

        public static string CtrlGui0RichEdit_FullName_s => ResourceManager.GetString("CtrlGui0RichEdit_FullName_s", resourceCulture);

        public static string CtrlGui0RichEdit_s => ResourceManager.GetString("CtrlGui0RichEdit_s", resourceCulture);

        public static string CtrlGui0Slider_s => ResourceManager.GetString("CtrlGui0Slider_s", resourceCulture);

        public static string CtrlGui0Static_FullName_s => ResourceManager.GetString("CtrlGui0Static_FullName_s", resourceCulture);

        public static string CtrlGui0Static_s => ResourceManager.GetString("CtrlGui0Static_s", resourceCulture);

        public static string CtrlGui0Subform_FullName_s => ResourceManager.GetString("CtrlGui0Subform_FullName_s", resourceCulture);

        public static string CtrlGui0Subform_s => ResourceManager.GetString("CtrlGui0Subform_s", resourceCulture);

        public static string CtrlGui0Tab_FullName_s => ResourceManager.GetString("CtrlGui0Tab_FullName_s", resourceCulture);

        public static string CtrlGui0Tab_s => ResourceManager.GetString("CtrlGui0Tab_s", resourceCulture);

        public static string CtrlGui0Table_FullName_s => ResourceManager.GetString("CtrlGui0Table_FullName_s", resourceCulture);

        public static string CtrlGui0Table_s => ResourceManager.GetString("CtrlGui0Table_s", resourceCulture);

        public static string CtrlGui0Tree_FullName_s => ResourceManager.GetString("CtrlGui0Tree_FullName_s", resourceCulture);

        public static string CtrlGui0Tree_s => ResourceManager.GetString("CtrlGui0Tree_s", resourceCulture);

        public static string CtrlGui1Column_FullName_s => ResourceManager.GetString("CtrlGui1Column_FullName_s", resourceCulture);

        public static string CtrlGui1Column_s => ResourceManager.GetString("CtrlGui1Column_s", resourceCulture);

        public static string CtrlGui1Edit_FullName_s => ResourceManager.GetString("CtrlGui1Edit_FullName_s", resourceCulture);

        public static string CtrlGui1Edit_s => ResourceManager.GetString("CtrlGui1Edit_s", resourceCulture);

        public static string CtrlGui1Image_FullName_s => ResourceManager.GetString("CtrlGui1Image_FullName_s", resourceCulture);

        public static string CtrlGui1Image_s => ResourceManager.GetString("CtrlGui1Image_s", resourceCulture);

        public static string CtrlGui1Line_FullName_s => ResourceManager.GetString("CtrlGui1Line_FullName_s", resourceCulture);

        public static string CtrlGui1Line_s => ResourceManager.GetString("CtrlGui1Line_s", resourceCulture);

        public static string CtrlGui1RichEdit_FullName_s => ResourceManager.GetString("CtrlGui1RichEdit_FullName_s", resourceCulture);

        public static string CtrlGui1RichEdit_s => ResourceManager.GetString("CtrlGui1RichEdit_s", resourceCulture);

        public static string CtrlGui1Static_FullName_s => ResourceManager.GetString("CtrlGui1Static_FullName_s", resourceCulture);

        public static string CtrlGui1Static_s => ResourceManager.GetString("CtrlGui1Static_s", resourceCulture);

        public static string CtrlGui1Table_FullName_s => ResourceManager.GetString("CtrlGui1Table_FullName_s", resourceCulture);

        public static string CtrlGui1Table_s => ResourceManager.GetString("CtrlGui1Table_s", resourceCulture);

        public static string CtrlHit_s => ResourceManager.GetString("CtrlHit_s", resourceCulture);

        public static string CtrlModify_s => ResourceManager.GetString("CtrlModify_s", resourceCulture);

        public static string CtrlNone_s => ResourceManager.GetString("CtrlNone_s", resourceCulture);

        public static string CtrlRcFrame_FullName_s => ResourceManager.GetString("CtrlRcFrame_FullName_s", resourceCulture);

        public static string CtrlRcFrame_s => ResourceManager.GetString("CtrlRcFrame_s", resourceCulture);

        public static string CtrlRichClientBrowser_FullName_s => ResourceManager.GetString("CtrlRichClientBrowser_FullName_s", resourceCulture);

        public static string CtrlRichClientBrowser_s => ResourceManager.GetString("CtrlRichClientBrowser_s", resourceCulture);

        public static string CtrlRichClientCheckbox_FullName_s => ResourceManager.GetString("CtrlRichClientCheckbox_FullName_s", resourceCulture);

        public static string CtrlRichClientCheckbox_s => ResourceManager.GetString("CtrlRichClientCheckbox_s", resourceCulture);

        public static string CtrlRichClientColumn_FullName_s => ResourceManager.GetString("CtrlRichClientColumn_FullName_s", resourceCulture);

        public static string CtrlRichClientColumn_s => ResourceManager.GetString("CtrlRichClientColumn_s", resourceCulture);

        public static string CtrlRichClientCombobox_FullName_s => ResourceManager.GetString("CtrlRichClientCombobox_FullName_s", resourceCulture);

        public static string CtrlRichClientCombobox_s => ResourceManager.GetString("CtrlRichClientCombobox_s", resourceCulture);

        public static string CtrlRichClientDotnet_FullName_s => ResourceManager.GetString("CtrlRichClientDotnet_FullName_s", resourceCulture);

        public static string CtrlRichClientDotnet_s => ResourceManager.GetString("CtrlRichClientDotnet_s", resourceCulture);

        public static string CtrlRichClientEdit_FullName_s => ResourceManager.GetString("CtrlRichClientEdit_FullName_s", resourceCulture);

        public static string CtrlRichClientEdit_s => ResourceManager.GetString("CtrlRichClientEdit_s", resourceCulture);

        public static string CtrlRichClientGroup_FullName_s => ResourceManager.GetString("CtrlRichClientGroup_FullName_s", resourceCulture);

        public static string CtrlRichClientGroup_s => ResourceManager.GetString("CtrlRichClientGroup_s", resourceCulture);

        public static string CtrlRichClientImage_FullName_s => ResourceManager.GetString("CtrlRichClientImage_FullName_s", resourceCulture);

        public static string CtrlRichClientImage_s => ResourceManager.GetString("CtrlRichClientImage_s", resourceCulture);

        public static string CtrlRichClientLabel_FullName_s => ResourceManager.GetString("CtrlRichClientLabel_FullName_s", resourceCulture);

        public static string CtrlRichClientLabel_s => ResourceManager.GetString("CtrlRichClientLabel_s", resourceCulture);

        public static string CtrlRichClientLine_FullName_s => ResourceManager.GetString("CtrlRichClientLine_FullName_s", resourceCulture);

        public static string CtrlRichClientLine_s => ResourceManager.GetString("CtrlRichClientLine_s", resourceCulture);

        public static string CtrlRichClientListbox_FullName_s => ResourceManager.GetString("CtrlRichClientListbox_FullName_s", resourceCulture);

        public static string CtrlRichClientListbox_s => ResourceManager.GetString("CtrlRichClientListbox_s", resourceCulture);

        public static string CtrlRichClientPushButton_FullName_s => ResourceManager.GetString("CtrlRichClientPushButton_FullName_s", resourceCulture);

        public static string CtrlRichClientPushButton_s => ResourceManager.GetString("CtrlRichClientPushButton_s", resourceCulture);

        public static string CtrlRichClientRadio_FullName_s => ResourceManager.GetString("CtrlRichClientRadio_FullName_s", resourceCulture);

        public static string CtrlRichClientRadio_s => ResourceManager.GetString("CtrlRichClientRadio_s", resourceCulture);

        public static string CtrlRichClientRichEdit_FullName_s => ResourceManager.GetString("CtrlRichClientRichEdit_FullName_s", resourceCulture);

        public static string CtrlRichClientRichEdit_s => ResourceManager.GetString("CtrlRichClientRichEdit_s", resourceCulture);

        public static string CtrlRichClientRichText_FullName_s => ResourceManager.GetString("CtrlRichClientRichText_FullName_s", resourceCulture);

        public static string CtrlRichClientRichText_s => ResourceManager.GetString("CtrlRichClientRichText_s", resourceCulture);

        public static string CtrlRichClientSubform_FullName_s => ResourceManager.GetString("CtrlRichClientSubform_FullName_s", resourceCulture);

        public static string CtrlRichClientSubform_s => ResourceManager.GetString("CtrlRichClientSubform_s", resourceCulture);

        public static string CtrlRichClientTab_FullName_s => ResourceManager.GetString("CtrlRichClientTab_FullName_s", resourceCulture);

        public static string CtrlRichClientTab_s => ResourceManager.GetString("CtrlRichClientTab_s", resourceCulture);

        public static string CtrlRichClientTable_FullName_s => ResourceManager.GetString("CtrlRichClientTable_FullName_s", resourceCulture);

        public static string CtrlRichClientTable_s => ResourceManager.GetString("CtrlRichClientTable_s", resourceCulture);

        public static string CtrlRichClientTree_FullName_s => ResourceManager.GetString("CtrlRichClientTree_FullName_s", resourceCulture);

        public static string CtrlRichClientTree_s => ResourceManager.GetString("CtrlRichClientTree_s", resourceCulture);

        public static string CtrlTextEdit_FullName_s => ResourceManager.GetString("CtrlTextEdit_FullName_s", resourceCulture);

        public static string CtrlTextEdit_s => ResourceManager.GetString("CtrlTextEdit_s", resourceCulture);

        public static string CtrlTextLine_FullName_s => ResourceManager.GetString("CtrlTextLine_FullName_s", resourceCulture);

        public static string CtrlTextLine_s => ResourceManager.GetString("CtrlTextLine_s", resourceCulture);

        public static string CtrlTextStatic_FullName_s => ResourceManager.GetString("CtrlTextStatic_FullName_s", resourceCulture);

        public static string CtrlTextStatic_s => ResourceManager.GetString("CtrlTextStatic_s", resourceCulture);

        public static string CtrlWebClientBrowser_s => ResourceManager.GetString("CtrlWebClientBrowser_s", resourceCulture);

        public static string CtrlWebClientButton_FullName_s => ResourceManager.GetString("CtrlWebClientButton_FullName_s", resourceCulture);

        public static string CtrlWebClientButton_s => ResourceManager.GetString("CtrlWebClientButton_s", resourceCulture);

        public static string CtrlWebClientCheckbox_FullName_s => ResourceManager.GetString("CtrlWebClientCheckbox_FullName_s", resourceCulture);

        public static string CtrlWebClientCheckbox_s => ResourceManager.GetString("CtrlWebClientCheckbox_s", resourceCulture);

        public static string CtrlWebClientColumn_s => ResourceManager.GetString("CtrlWebClientColumn_s", resourceCulture);

        public static string CtrlWebClientCombobox_FullName_s => ResourceManager.GetString("CtrlWebClientCombobox_FullName_s", resourceCulture);

        public static string CtrlWebClientCombobox_s => ResourceManager.GetString("CtrlWebClientCombobox_s", resourceCulture);

        public static string CtrlWebClientEdit_FullName_s => ResourceManager.GetString("CtrlWebClientEdit_FullName_s", resourceCulture);

        public static string CtrlWebClientEdit_s => ResourceManager.GetString("CtrlWebClientEdit_s", resourceCulture);

        public static string CtrlWebClientGroup_FullName_s => ResourceManager.GetString("CtrlWebClientGroup_FullName_s", resourceCulture);

        public static string CtrlWebClientGroup_s => ResourceManager.GetString("CtrlWebClientGroup_s", resourceCulture);

        public static string CtrlWebClientImage_FullName_s => ResourceManager.GetString("CtrlWebClientImage_FullName_s", resourceCulture);

        public static string CtrlWebClientImage_s => ResourceManager.GetString("CtrlWebClientImage_s", resourceCulture);

        public static string CtrlWebClientLabel_FullName_s => ResourceManager.GetString("CtrlWebClientLabel_FullName_s", resourceCulture);

        public static string CtrlWebClientLabel_s => ResourceManager.GetString("CtrlWebClientLabel_s", resourceCulture);

        public static string CtrlWebClientLine_FullName_s => ResourceManager.GetString("CtrlWebClientLine_FullName_s", resourceCulture);

        public static string CtrlWebClientLine_s => ResourceManager.GetString("CtrlWebClientLine_s", resourceCulture);

        public static string CtrlWebClientListbox_FullName_s => ResourceManager.GetString("CtrlWebClientListbox_FullName_s", resourceCulture);

        public static string CtrlWebClientListbox_s => ResourceManager.GetString("CtrlWebClientListbox_s", resourceCulture);

        public static string CtrlWebClientRadio_FullName_s => ResourceManager.GetString("CtrlWebClientRadio_FullName_s", resourceCulture);

        public static string CtrlWebClientRadio_s => ResourceManager.GetString("CtrlWebClientRadio_s", resourceCulture);

        public static string CtrlWebClientSubform_FullName_s => ResourceManager.GetString("CtrlWebClientSubform_FullName_s", resourceCulture);

        public static string CtrlWebClientSubform_s => ResourceManager.GetString("CtrlWebClientSubform_s", resourceCulture);

        public static string CtrlWebClientTab_FullName_s => ResourceManager.GetString("CtrlWebClientTab_FullName_s", resourceCulture);

        public static string CtrlWebClientTab_s => ResourceManager.GetString("CtrlWebClientTab_s", resourceCulture);

        public static string CtrlWebClientTable_FullName_s => ResourceManager.GetString("CtrlWebClientTable_FullName_s", resourceCulture);

        public static string CtrlWebClientTable_s => ResourceManager.GetString("CtrlWebClientTable_s", resourceCulture);

        public static string CurrentTablesColumn_s => ResourceManager.GetString("CurrentTablesColumn_s", resourceCulture);

        public static string Cursor_s => ResourceManager.GetString("Cursor_s", resourceCulture);

        public static string Customized_s => ResourceManager.GetString("Customized_s", resourceCulture);

        public static string CutDesc_s => ResourceManager.GetString("CutDesc_s", resourceCulture);

        public static string Damaged_s => ResourceManager.GetString("Damaged_s", resourceCulture);

        public static string Dash_s => ResourceManager.GetString("Dash_s", resourceCulture);

        public static string Dashdot_s => ResourceManager.GetString("Dashdot_s", resourceCulture);

        public static string Dashdotdot_s => ResourceManager.GetString("Dashdotdot_s", resourceCulture);

        public static System.Drawing.Bitmap data => (System.Drawing.Bitmap)ResourceManager.GetObject("data", resourceCulture);

        public static string Data_s => ResourceManager.GetString("Data_s", resourceCulture);

        public static string Database_s => ResourceManager.GetString("Database_s", resourceCulture);

        public static string Database_With_Colon_s => ResourceManager.GetString("Database_With_Colon_s", resourceCulture);

        public static string DatabaseInformation_s => ResourceManager.GetString("DatabaseInformation_s", resourceCulture);

        public static string DatabaseList_s => ResourceManager.GetString("DatabaseList_s", resourceCulture);

        public static string DataBinding_s => ResourceManager.GetString("DataBinding_s", resourceCulture);

        public static string DataSource_s => ResourceManager.GetString("DataSource_s", resourceCulture);

        public static string DatasourceAccesskeyHelp_s => ResourceManager.GetString("DatasourceAccesskeyHelp_s", resourceCulture);

        public static string DatasourceArraySizeHelp_s => ResourceManager.GetString("DatasourceArraySizeHelp_s", resourceCulture);

        public static string DatasourceCacheStrategy_s => ResourceManager.GetString("DatasourceCacheStrategy_s", resourceCulture);

        public static string DatasourceCheckExistenceHelp_s => ResourceManager.GetString("DatasourceCheckExistenceHelp_s", resourceCulture);

        public static string DatasourceCursorHelp_s => ResourceManager.GetString("DatasourceCursorHelp_s", resourceCulture);

        public static string DatasourceDatabase_s => ResourceManager.GetString("DatasourceDatabase_s", resourceCulture);

        public static string DatasourceDatabaseHelp_s => ResourceManager.GetString("DatasourceDatabaseHelp_s", resourceCulture);

        public static string DatasourceDatabaseInformationHelp_s => ResourceManager.GetString("DatasourceDatabaseInformationHelp_s", resourceCulture);

        public static string DatasourceDbNameHelp_s => ResourceManager.GetString("DatasourceDbNameHelp_s", resourceCulture);

        public static string DataSourceDeclaration_s => ResourceManager.GetString("DataSourceDeclaration_s", resourceCulture);

        public static string DatasourceDefaultPositionHelp_s => ResourceManager.GetString("DatasourceDefaultPositionHelp_s", resourceCulture);

        public static string DatasourceEncryptionHelp_s => ResourceManager.GetString("DatasourceEncryptionHelp_s", resourceCulture);

        public static string DatasourceFileNameHelp_s => ResourceManager.GetString("DatasourceFileNameHelp_s", resourceCulture);

        public static string DataSourceFKeyNameHelp_s => ResourceManager.GetString("DataSourceFKeyNameHelp_s", resourceCulture);

        public static string DataSourceFKeyPrimaryKeyHelp_s => ResourceManager.GetString("DataSourceFKeyPrimaryKeyHelp_s", resourceCulture);

        public static string DatasourceGeneral_s => ResourceManager.GetString("DatasourceGeneral_s", resourceCulture);

        public static string DatasourceHintTextHelp_s => ResourceManager.GetString("DatasourceHintTextHelp_s", resourceCulture);

        public static string DatasourceIdentifyModifiedRowHelp_s => ResourceManager.GetString("DatasourceIdentifyModifiedRowHelp_s", resourceCulture);

        public static string DatasourceKeyHelp_s => ResourceManager.GetString("DatasourceKeyHelp_s", resourceCulture);

        public static string DataSourceKeyHintTextHelp_s => ResourceManager.GetString("DataSourceKeyHintTextHelp_s", resourceCulture);

        public static string DataSourceKeyNameHelp_s => ResourceManager.GetString("DataSourceKeyNameHelp_s", resourceCulture);

        public static string DataSourceKeyNonUniqueError_s => ResourceManager.GetString("DataSourceKeyNonUniqueError_s", resourceCulture);

        public static string DataSourceKeyTypeHelp_s => ResourceManager.GetString("DataSourceKeyTypeHelp_s", resourceCulture);

        public static string DataSourceLBL_s => ResourceManager.GetString("DataSourceLBL_s", resourceCulture);

        public static string DataSourceList_s => ResourceManager.GetString("DataSourceList_s", resourceCulture);

        public static string DatasourceMemoryisam_s => ResourceManager.GetString("DatasourceMemoryisam_s", resourceCulture);

        public static string DataSourceName_s => ResourceManager.GetString("DataSourceName_s", resourceCulture);

        public static string DatasourceNameHelp_s => ResourceManager.GetString("DatasourceNameHelp_s", resourceCulture);

        public static string DatasourceOwnerHelp_s => ResourceManager.GetString("DatasourceOwnerHelp_s", resourceCulture);

        public static string DatasourceParentLocateIndexHelp_s => ResourceManager.GetString("DatasourceParentLocateIndexHelp_s", resourceCulture);

        public static string DatasourcePositionHelp_s => ResourceManager.GetString("DatasourcePositionHelp_s", resourceCulture);

        public static string DataSourcePropertyListTitle_s => ResourceManager.GetString("DataSourcePropertyListTitle_s", resourceCulture);

        public static string DatasourcePublicNameHelp_s => ResourceManager.GetString("DatasourcePublicNameHelp_s", resourceCulture);

        public static string DatasourceResidentHelp_s => ResourceManager.GetString("DatasourceResidentHelp_s", resourceCulture);

        public static string DatasourceRootElementNameHelp_s => ResourceManager.GetString("DatasourceRootElementNameHelp_s", resourceCulture);

        public static System.Drawing.Bitmap DataSources => (System.Drawing.Bitmap)ResourceManager.GetObject("DataSources", resourceCulture);

        public static string DataSources_s => ResourceManager.GetString("DataSources_s", resourceCulture);

        public static string DatasourceSizeHelp_s => ResourceManager.GetString("DatasourceSizeHelp_s", resourceCulture);

        public static string DatasourceSql_s => ResourceManager.GetString("DatasourceSql_s", resourceCulture);

        public static string DatasourceTableTypeHelp_s => ResourceManager.GetString("DatasourceTableTypeHelp_s", resourceCulture);

        public static string DatasourceViewMainElementHelp_s => ResourceManager.GetString("DatasourceViewMainElementHelp_s", resourceCulture);

        public static string DatasourceXml_s => ResourceManager.GetString("DatasourceXml_s", resourceCulture);

        public static string DatasourceXsdSchemaFileHelp_s => ResourceManager.GetString("DatasourceXsdSchemaFileHelp_s", resourceCulture);

        public static System.Drawing.Bitmap dataview => (System.Drawing.Bitmap)ResourceManager.GetObject("dataview", resourceCulture);

        public static string DataView_s => ResourceManager.GetString("DataView_s", resourceCulture);

        public static string DataViewConfirmDelColumns_s => ResourceManager.GetString("DataViewConfirmDelColumns_s", resourceCulture);

        public static string DataviewControl_s => ResourceManager.GetString("DataviewControl_s", resourceCulture);

        public static string DataviewControlFields_s => ResourceManager.GetString("DataviewControlFields_s", resourceCulture);

        public static string DataviewControlFieldsHelp_s => ResourceManager.GetString("DataviewControlFieldsHelp_s", resourceCulture);

        public static string DataviewControlHelp_s => ResourceManager.GetString("DataviewControlHelp_s", resourceCulture);

        public static string DataViewIllegalMoveIn_s => ResourceManager.GetString("DataViewIllegalMoveIn_s", resourceCulture);

        public static string DataViewIllegalMoveout_s => ResourceManager.GetString("DataViewIllegalMoveout_s", resourceCulture);

        public static string DataviewStrAccess_s => ResourceManager.GetString("DataviewStrAccess_s", resourceCulture);

        public static string DataviewStrCache_s => ResourceManager.GetString("DataviewStrCache_s", resourceCulture);

        public static string DataviewStrDataSrcDesc_s => ResourceManager.GetString("DataviewStrDataSrcDesc_s", resourceCulture);

        public static string DataviewStrDataSrcNum_s => ResourceManager.GetString("DataviewStrDataSrcNum_s", resourceCulture);

        public static string DataviewStrDirection_s => ResourceManager.GetString("DataviewStrDirection_s", resourceCulture);

        public static string DataviewStrEvaluateLink_s => ResourceManager.GetString("DataviewStrEvaluateLink_s", resourceCulture);

        public static string DataviewStrFldDesc_s => ResourceManager.GetString("DataviewStrFldDesc_s", resourceCulture);

        public static string DataviewStrFldNum_s => ResourceManager.GetString("DataviewStrFldNum_s", resourceCulture);

        public static string DataviewStrIdentifyModRow_s => ResourceManager.GetString("DataviewStrIdentifyModRow_s", resourceCulture);

        public static string DataviewStrJsonSrcVar_s => ResourceManager.GetString("DataviewStrJsonSrcVar_s", resourceCulture);

        public static string DataviewStrLocateFrom_s => ResourceManager.GetString("DataviewStrLocateFrom_s", resourceCulture);
    }
}
