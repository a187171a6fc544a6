namespace com.torrimex.util
{
    /// <summary>
    /// Resident values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum Resident
    {
        NO = 0,
        OnServer = 1,
        Off = 2,
        Shared = 3,
        Private = 4,
        Permanent = 5,
        DEFAULT = 6,
    }
}
