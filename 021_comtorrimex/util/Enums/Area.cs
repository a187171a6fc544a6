namespace com.torrimex.util
{
    /// <summary>
    /// Area values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum Area
    {
        FormExternal = 0,
        FormRef = 1,
        AREA_GUI = 2,
        AREA_REPORT_TOTAL = 3,
        AREA_SUBFORM_TOTAL = 4,
        Print = 5,
        Sort = 6,
        Page = 7,
        Header = 8,
        Body = 9,
    }
}
