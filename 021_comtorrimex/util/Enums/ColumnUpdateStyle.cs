namespace com.torrimex.util
{
    /// <summary>
    /// ColumnUpdateStyle values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum ColumnUpdateStyle
    {
        ACTIVATE = 0,
        USIGN_VALUE = 1,
        UPD_NO_INFO = 2,
        UPD_DIFFERENTIAL = 3,
    }
}
