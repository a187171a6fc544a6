namespace com.torrimex.util
{
    /// <summary>
    /// Access values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum Access
    {
        ReadOnly = 0,
        WRITE = 1,
        READ = 2,
    }
}
