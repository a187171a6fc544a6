namespace com.torrimex.util
{
    /// <summary>
    /// MediaAccess values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum MediaAccess
    {
        Read = 0,
        Write = 1,
        Append = 2,
        READ = Read,
        WRITE = Write,
        APPEND = Append,
    }
}
