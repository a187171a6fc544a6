namespace com.torrimex.util
{
    /// <summary>
    /// APGOption values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum APGOption
    {
        BrowseList = 0,
        SQL = 1,
        Detail = 2,
        ExportAndImport = 3,
        CriteriaExport = 4,
    }
}
