namespace com.torrimex.util
{
    /// <summary>
    /// LogicOperationType values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum LogicOperationType
    {
        ActionByVariable = 0,
        Invoke = 1,
        REMARK = 2,
        BLOCK = 3,
        INVOKE = Invoke,
        CALL = 4,
        NONE = 5,
        UPDATE = 6,
        RAISE_EVENT = 7,
        EVALUATE = 8,
        VERIFY = 9,
        FORM = 10,
        VARIABLE = 11,
        RAISE = 12,
    }
}
