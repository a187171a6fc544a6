namespace com.torrimex.util
{
    /// <summary>
    /// Recursion values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum Recursion
    {
        RECURSION_NONE = 0,
        RECURSION_DUP_COMPOUND = 1,
        RECURSION_TERM = 2,
    }
}
