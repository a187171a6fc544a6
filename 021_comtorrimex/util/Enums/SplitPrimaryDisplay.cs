namespace com.torrimex.util
{
    /// <summary>
    /// SplitPrimaryDisplay values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum SplitPrimaryDisplay
    {
        Left = 0,
        Right = 1,
        Default = 2,
        Top = 3,
        Bottom = 4,
    }
}
