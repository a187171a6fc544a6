namespace com.torrimex.util
{
    /// <summary>
    /// RangeMode values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum RangeMode
    {
        EQUAL = 0,
        MIN = 1,
        MAX = 2,
        MATCH = 3,
    }
}
