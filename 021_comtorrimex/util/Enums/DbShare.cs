namespace com.torrimex.util
{
    /// <summary>
    /// DbShare values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum DbShare
    {
        ReadOnly = 0,
        ReadWrite = 1,
        DEFAULT = 2,
    }
}
