namespace com.torrimex.util
{
    /// <summary>
    /// TabControlTabsWidth values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum TabControlTabsWidth
    {
        FIXED = 0,
        ByTabText = 1,
    }
}
