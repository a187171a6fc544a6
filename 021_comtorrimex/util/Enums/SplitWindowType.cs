namespace com.torrimex.util
{
    /// <summary>
    /// SplitWindowType values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum SplitWindowType
    {
        No = 0,
        Horizontal = 1,
        Vertical = 2,
    }
}
