namespace com.torrimex.util
{
    /// <summary>
    /// TableWebStyle values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum TableWebStyle
    {
        STANDARD = 0,
        WebClient = 1,
        INVISIBLE_IN_WEB_FORMAT = 2,
        FLAT = 3,
        BROWSE = 4,
    }
}
