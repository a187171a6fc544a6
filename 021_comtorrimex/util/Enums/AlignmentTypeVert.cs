namespace com.torrimex.util
{
    /// <summary>
    /// AlignmentTypeVert values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum AlignmentTypeVert
    {
        Top = 0,
        TOP = Top,
        CENTER = 1,
        BOTTOM = 2,
    }
}
