namespace com.torrimex.util
{
    /// <summary>
    /// Storage attribute of a variable or column as the Studio names it. Each value is the
    /// attribute character the engine takes ((char)StorageAttributeType.DOTNET is passed as an
    /// attribute); ALPHA, NUMERIC, DATE, TIME and BOOLEAN are 'A', 'N', 'D', 'T' and 'B' as the
    /// Studio's own storage codes give them. Spellings that differ only in case, and the synonyms
    /// the callers use, share one value.
    /// </summary>
    public enum StorageAttributeType
    {
        NONE = ' ',
        ALPHA = 'A',
        NUMERIC = 'N',
        DATE = 'D',
        TIME = 'T',
        BOOLEAN = 'B',
        MEMO = 'M',
        BLOB = 'O',
        BLOB_VECTOR = 'V',
        UNICODE = 'U',
        DOTNET = 'E',
        BITMAP = 'P',
        ICON = 'I',
        WVECTOR = 'W',
        EVECTOR = 'Q',
        BUTTON = 'K',
        MENU = 'm',
        MODEL = 'L',
        UNICODE_BLOB = 'u',
        OLE = 'o',
        PureBlob = 'b',
        FLOATING_POINT = 'F',
        CHAR = 'C',
        ACTIVEX = 'X',
        JAVA = 'J',
        VOID = 'v',
        ZSTRING = 'Z',
        ZSTRING_UNICODE = 'z',
        NULL_TYPE = '0',
        long_varchar = 'l',
        html = 'h',
        numeric_numeric = 'n',
        date_time = 'd',
        parentId = 'p',
        longint8 = '8',
        blob_text = 't',
        UTF8 = '7',
        STRING = ALPHA,
        LOGICAL = BOOLEAN,
        DOT_NET = DOTNET,
        X = ACTIVEX,
        V = BLOB_VECTOR,
        Alpha = ALPHA,
        alpha = ALPHA,
        Unicode = UNICODE,
        unicode = UNICODE,
        Numeric = NUMERIC,
        Logical = BOOLEAN,
        logical = BOOLEAN,
        Boolean = BOOLEAN,
        Date = DATE,
        Time = TIME,
        Blob = BLOB,
        blob = BLOB,
        blob_vector = BLOB_VECTOR,
        Memo = MEMO,
    }
}
