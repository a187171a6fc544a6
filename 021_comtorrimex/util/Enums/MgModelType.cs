namespace com.torrimex.util
{
    /// <summary>
    /// MgModelType values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum MgModelType
    {
        MODEL_ALL = 0,
        TYPE_SINGLELINE = 1,
        DATAVIEW = 2,
    }
}
