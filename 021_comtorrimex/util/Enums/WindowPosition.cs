namespace com.torrimex.util
{
    /// <summary>
    /// WindowPosition values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum WindowPosition
    {
        CUSTOM = 0,
        MAXIMIZED = 1,
        CENTERED = 2,
    }
}
