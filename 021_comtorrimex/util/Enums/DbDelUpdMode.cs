namespace com.torrimex.util
{
    /// <summary>
    /// DbDelUpdMode values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum DbDelUpdMode
    {
        AuomaticClientCach = 0,
        AutomaticCache = 1,
        ClientCache = 2,
        Cache = 3,
        OnServer = 4,
        DEFAULT = 5,
    }
}
