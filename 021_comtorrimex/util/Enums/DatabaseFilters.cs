namespace com.torrimex.util
{
    /// <summary>
    /// DatabaseFilters values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum DatabaseFilters
    {
        Sql = 0,
        ShowAll = 1,
        SchemaProviders = 2,
        SchemaDefinition = 3,
        Native = 4,
        XMLWithType = 5,
        AdoProviders = 6,
        DatabaseSchemas = 7,
        AllForDatasource = 8,
        XmlDatabase = 9,
        SqlDatabaseWithColumns = 10,
    }
}
