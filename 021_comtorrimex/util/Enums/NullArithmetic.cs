namespace com.torrimex.util
{
    /// <summary>
    /// NullArithmetic values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum NullArithmetic
    {
        DB = 0,
        Default = 1,
    }
}
