namespace com.torrimex.util
{
    /// <summary>
    /// DBHRowIdentifier values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum DBHRowIdentifier
    {
        PhysicalRecordPointer = 0,
        SqlIntegerProperty = 1,
        Index = 2,
        BY_KEY = 3,
    }
}
