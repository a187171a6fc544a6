namespace com.torrimex.util
{
    /// <summary>
    /// Storage attribute as the runtime names it; the runtime reads it back from the core's
    /// attribute character ((StorageAttribute)Convert.ToChar(attr)), so each value is the same
    /// character as in <see cref="StorageAttributeType"/>. SKIP marks a cell type that is not given.
    /// </summary>
    public enum StorageAttribute
    {
        NONE = ' ',
        ALPHA = 'A',
        NUMERIC = 'N',
        DATE = 'D',
        TIME = 'T',
        BOOLEAN = 'B',
        BLOB = 'O',
        BLOB_VECTOR = 'V',
        UNICODE = 'U',
        DOTNET = 'E',
        SKIP = 'S',
    }
}
