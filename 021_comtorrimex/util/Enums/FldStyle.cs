namespace com.torrimex.util
{
    /// <summary>
    /// FldStyle values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum FldStyle
    {
        BLOB_BMP = 0,
        BLOB_ICON = 1,
        BLOB_VECTOR = 2,
        BLOB_VECTOR_E = 3,
        BLOB_VECTOR_B = 4,
        BLOB_VECTOR_M = 5,
        NORMAL = 6,
        PureBlob = 7,
        ActiveX = 8,
        DotNet = 9,
        Ole = 10,
        Vector = 11,
        ActiveXComponent = 12,
        ActiveXCall = 13,
        PICTURE = 14,
        Dll = 15,
        Routine = 16,
        ARRAY = 17,
        DOT_NET = DotNet,
        BLOB = 18,
        MEMO = 19,
        BPIC = 20,
        VECTOR = Vector,
        DEV = 21,
        OLE = Ole,
        OLE_MODAL = 22,
        UNI = 23,
        NUM = 24,
        LOG = 25,
        DOTNET = DotNet,
        OleType = 26,
        Text = 27,
        Html = 28,
        Blob = BLOB,
        RTF = 29,
        Button = 30,
        Listbox = 31,
    }
}
