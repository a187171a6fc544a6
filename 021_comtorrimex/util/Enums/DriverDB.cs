namespace com.torrimex.util
{
    /// <summary>
    /// DriverDB values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum DriverDB
    {
        DB_NONE = 0,
        MgTableDriver = 1,
        UNIFIED = 2,
        XML = 3,
        Client = 4,
        BTRIEVE = 5,
        MEMORY = 6,
        Xml = XML,
        pSQL = 7,
    }
}
