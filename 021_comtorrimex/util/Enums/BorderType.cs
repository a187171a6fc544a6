namespace com.torrimex.util
{
    /// <summary>
    /// BorderType values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum BorderType
    {
        BT_2D = 0,
        BT_3D = 1,
        BT_NO_BORDER = 2,
        Popup = 3,
        Single = 4,
        SizeLargerThanDialog = 5,
        THIN = 6,
        PL_BORDER_FLAT = 7,
        FIXED_IN3D = 8,
        RECTANGLE_BOLD = 9,
        BT_NONE = 10,
        NoBorder = 11,
        USER = 12,
        None = 13,
        Sunken = 14,
        Dotted = 15,
        FIXED_DOUBLE = 16,
    }
}
