namespace com.torrimex.util
{
    /// <summary>
    /// ValType values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum ValType
    {
        STRING = 0,
        NUMERIC = 1,
        BOOLEAN = 2,
        UNICODE = 3,
        ALPHA = 4,
        LOGICAL = 5,
    }
}
