namespace com.torrimex.util
{
    /// <summary>
    /// WinUom values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum WinUom
    {
        Small = 0,
        FRONTEND = 1,
        Character = 2,
        Logical = 3,
        Dialog = 4,
        Twips = 5,
        Characters = 6,
        WUOM_PIXEL = 7,
        WUOM_CM = 8,
        WUOM_MM = 9,
        WUOM_TWIPS = 10,
        Icon = 11,
        PIXEL = 12,
    }
}
