namespace com.torrimex.util
{
    /// <summary>
    /// FieldComAlloc values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum FieldComAlloc
    {
        SHARED = 0,
        FIELD_COM_ALLOC_GETOBJECT = 1,
        StaticInstance = 2,
        NONE = 3,
    }
}
