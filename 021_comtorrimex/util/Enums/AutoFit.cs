namespace com.torrimex.util
{
    /// <summary>
    /// AutoFit values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum AutoFit
    {
        CALLED_FORM = 0,
        CONTROL = 1,
        NONE = 2,
        TemplateOnly = 3,
        SingleLine = 4,
    }
}
