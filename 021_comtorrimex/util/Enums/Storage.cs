namespace com.torrimex.util
{
    /// <summary>
    /// Storage values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum Storage
    {
        BLOB_VECTOR = 0,
        BLOB_TYPED = 1,
        BLOB_JSON = 2,
        BLOB_CONTENT = 3,
        BLOB = 4,
        INT64 = 5,
        MEMO = 6,
        BINARY = 7,
        MAP = 8,
        PART_OF_DATETIME = 9,
        VIRTUAL = 10,
    }
}
