namespace com.torrimex.util
{
    /// <summary>
    /// GradientStyle values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum GradientStyle
    {
        None = 0,
        No = 1,
        NONE = None,
        HORIZONTAL = 2,
        VERTICAL = 3,
        HORIZONTAL_REFLECTION = 4,
        FROM_BOTTOM_RIGHT = 5,
    }
}
