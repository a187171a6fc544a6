namespace com.torrimex.util
{
    /// <summary>
    /// LnkMode values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum LnkMode
    {
        OUTER_JOIN = 0,
        INNER_JOIN = 1,
        INNER = 2,
        OUTER = 3,
        LinkSql = 4,
        LnkParent = 5,
        Cond = 6,
        New = 7,
        Append = 8,
        Upd = 9,
        Add = 10,
    }
}
