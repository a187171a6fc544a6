namespace com.torrimex.util
{
    /// <summary>
    /// AlignmentTypeHori values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum AlignmentTypeHori
    {
        RIGHT = 0,
        LEFT = 1,
        Default = 2,
        Left = LEFT,
        Right = RIGHT,
    }
}
