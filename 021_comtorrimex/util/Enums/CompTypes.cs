namespace com.torrimex.util
{
    /// <summary>
    /// CompTypes values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum CompTypes
    {
        COMP_TYPE_SUB_COMPONENT = 0,
        Magic = 1,
        CmpTaskAsComp = 2,
        MAGIC = Magic,
        DOTNET = 3,
        DotNet = DOTNET,
        XPA = 4,
        CT_COMPONENT = 5,
        CT_EXTERNAL = 6,
        COMP_TYPE_MAGIC = 7,
        COMP_TYPE_DOTNET = 8,
    }
}
