namespace com.torrimex.util
{
    /// <summary>
    /// DbhSegmentDirection values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum DbhSegmentDirection
    {
        Ascending = 0,
        Descending = 1,
        SEG_ORDER_ASCENDING = 2,
    }
}
