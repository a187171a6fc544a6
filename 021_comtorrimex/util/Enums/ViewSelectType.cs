namespace com.torrimex.util
{
    /// <summary>
    /// ViewSelectType values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum ViewSelectType
    {
        Selected = 0,
        Excluded = 1,
        VIEW_SELECT_IN = 2,
        VIEW_SELECT_OUT = 3,
    }
}
