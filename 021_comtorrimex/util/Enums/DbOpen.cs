namespace com.torrimex.util
{
    /// <summary>
    /// DbOpen values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum DbOpen
    {
        NO = 0,
        Exclusive = 1,
        DEFAULT = 2,
    }
}
