namespace com.torrimex.util
{
    /// <summary>
    /// DataViewHeaderType values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum DataViewHeaderType
    {
        E = 0,
        DataViewHeaderTypeNone = 1,
        Remark = 2,
        Link = 3,
        UPD = 4,
        ADD = 5,
        JOIN = 6,
        LEFT_JOIN = 7,
        Declare = 8,
        AUTO_LINK = 9,
        Q = 10,
        Unknown = 11,
        DECLARE = Declare,
        CALL = 12,
        INPUT = 13,
        LINK = Link,
        OUTPUT = 14,
        WHERE = 15,
        REPEAT = 16,
    }
}
