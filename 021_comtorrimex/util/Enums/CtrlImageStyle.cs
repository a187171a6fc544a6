namespace com.torrimex.util
{
    /// <summary>
    /// CtrlImageStyle values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum CtrlImageStyle
    {
        ORIGINAL_SIZE_CLIP_IF_TOO_BIG = 0,
        ORIGINAL_SIZE_JUSTIFY_IF_TOO_BIG = 1,
        ZOOM_IN = 2,
        RESIZE_IMAGE = 3,
        ZOOM_OUT = 4,
        Fit = 5,
        Stretch = 6,
    }
}
