namespace com.torrimex.util
{
    /// <summary>
    /// DataviewType values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum DataviewType
    {
        MAIN = 0,
        DSQL = 1,
        DECLARATION = 2,
        DECLARE = 3,
        MAIN_SOURCE = 4,
    }
}
