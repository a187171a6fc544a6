namespace com.torrimex.util
{
    /// <summary>
    /// ControlStyle values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum ControlStyle
    {
        FLAT = 0,
        SUNKEN3D = 1,
        RAISED3D = 2,
        WINDOWS3D = 3,
        WINSTYLE = 4,
        NO_BORDER = 5,
        CS_2D = 6,
        CS_NO_BORDER = 7,
        INVISIBLE_IN_WINDOWS_FORMAT = 8,
        OWNER_DRAWN = 9,
        THIN = 10,
        RAISED_3D = RAISED3D,
        LOWERED_3D = 11,
        _3D = 12,
        STYLE3D = 13,
        STYLE3D_VAL3D = 14,
        NORMAL = 15,
        EXPLICIT_DEFINITION = 16,
        SQUARE = 17,
        CTL_STYLE_FLAT = 18,
        MOBILE_GROUP = 19,
        UNICOLOR = 20,
        NONE = 21,
        RAISED = 22,
        FLAT3D = 23,
        BORDER_3D_FLAT = 24,
        BORDER_3D_RAISED = 25,
        TITLE = 26,
        TwoD = 27,
        NoBorder = NO_BORDER,
        StyleManual = 28,
        StyleStd = 29,
        Style3d = STYLE3D,
        REGULAR = 30,
        NEW_STYLE_TYPE_3 = 31,
        Box = 32,
        Edit = 33,
        OutlineAndSlightlyRecessed = 34,
    }
}
