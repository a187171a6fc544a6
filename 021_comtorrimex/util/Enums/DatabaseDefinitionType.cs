namespace com.torrimex.util
{
    /// <summary>
    /// DatabaseDefinitionType values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum DatabaseDefinitionType
    {
        KEY = 0,
        REGULAR = 1,
        ONLINE = 2,
    }
}
