namespace com.torrimex.util
{
    /// <summary>
    /// TransMode values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum TransMode
    {
        Evaluate = 0,
        Call = 1,
        None = 2,
        PHYSICAL = 3,
    }
}
