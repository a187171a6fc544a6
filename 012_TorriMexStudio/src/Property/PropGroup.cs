namespace TorriMex.Studio.Property
{
    public class PropGroup
    {
        /// <summary> All PropGroup's strings should appear in the StringsResx.resx under Strings.en-US</summary>
        public readonly static string[] PropGroupStrings = new[]
        {
                 "Model_s"
                ,"Details_s"
                ,"Input_s"
                ,"Appearance_s"
                ,"Navigation_s"
                ,"Ole_s"
                ,"FldGeneral_s"
                ,"FldStyle_s"
                ,"FldDefnulls_s"
                ,"FldStorage_s"
                ,"FldSql_s"
                ,"NewToolkit_s"
                ,"FldXsd_s"
                ,"Split_s"
                ,"Parking_s"
                ,"SdiGroup_s"
                ,"Advanced_s"
                ,"Data_s"
                ,"Dotnet_s"
                ,"PdfSecurity_s"
                ,"DataBinding_s"
                ,"DatasourceGeneral_s"
                ,"DatasourceDatabase_s"
                ,"General_s"
                ,"Behavior_s"
                ,"DataView_s"
                ,"UserInteraction_s"
                ,"Interface_s"
                ,"Transaction_s"
                ,"Strategies_s"
                ,"EndUserFunctionality_s"
                ,"Concurrency_s"
                ,"Server_s"
                ,"RichClientMdi_s"
                ,"Misc_s"
                ,"StudioProjectExecution_s"
                ,"More_s"
                ,"DataSourceDeclaration_s"
                ,"ChoiceControlDatasource_s"
                ,"Mobile_s"  // Prop group that contains specific properties for applications (tasks or controls) that handle mobile gestures.
                ,"ZoomButton_s"// Prop group that contains specific properties for control ZOOM_BUTTON for RCW client.
                ,"Autocomplete_s" // Prop group that contains specific properties for control AUTOCOMPLETE for all clients.
                , "Json_s"
        };
    }
}
