namespace com.torrimex.util
{
    /// <summary>
    /// LoadedValues values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum LoadedValues
    {
        Loaded = 0,
        NeedLoad = 1,
        SEL_LINE = 2,
        FULLY = 3,
        LOAD = 4,
        NOT_LOAD = 5,
    }
}
