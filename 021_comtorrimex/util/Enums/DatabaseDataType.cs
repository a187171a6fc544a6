namespace com.torrimex.util
{
    /// <summary>
    /// DatabaseDataType values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum DatabaseDataType
    {
        DbXml = 0,
        DBT_XML = 1,
        XML = 2,
        Xml = XML,
        SQL = 3,
    }
}
