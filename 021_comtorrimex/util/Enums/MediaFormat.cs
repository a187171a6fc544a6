namespace com.torrimex.util
{
    /// <summary>
    /// MediaFormat values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum MediaFormat
    {
        LINE = 0,
        NONE = 1,
        PAGE = 2,
    }
}
