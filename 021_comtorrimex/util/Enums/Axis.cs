namespace com.torrimex.util
{
    /// <summary>
    /// Axis values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum Axis
    {
        X = 0,
        Y = 1,
        Horizontal = 2,
        VERTICAL = 3,
        HORIZONTAL = Horizontal,
        AXIS_HORIZONTAL = 4,
        AXIS_VERTICAL = 5,
        Vertical = VERTICAL,
    }
}
