namespace com.torrimex.util
{
    /// <summary>
    /// BlobContent values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum BlobContent
    {
        BLOB_TYPE_GUI = 0,
        BLOB_TYPE_OPEN_XML = 1,
        BLOB_TYPE_OPEN_JSON = 2,
        BINARY = 3,
        TEXT = 4,
        BITMAP = 5,
        MULTIMEDIA = 6,
    }
}
