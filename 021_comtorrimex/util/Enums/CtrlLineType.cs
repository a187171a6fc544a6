namespace com.torrimex.util
{
    /// <summary>
    /// CtrlLineType values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum CtrlLineType
    {
        SOLID = 0,
        Horizontal = 1,
        CTR_LINE_TYPE_SINGLE = 2,
    }
}
