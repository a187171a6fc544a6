namespace com.torrimex.util
{
    /// <summary>
    /// ExecOn values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum ExecOn
    {
        Server = 0,
        None = 1,
        Both = 2,
        Client = 3,
    }
}
