namespace com.torrimex.util
{
    /// <summary>
    /// BlockTypes values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum BlockTypes
    {
        EXIT = 0,
        INNER_BLOCK = 1,
        FILTER_BLOCK = 2,
        BLK_TYPE_IF = 3,
        BLK_TYPE_LOOP = 4,
        BLK_TYPE_ELSE = 5,
        BLK_TYPE_END = 6,
        EOT_BLOCK_ELSE = 7,
    }
}
