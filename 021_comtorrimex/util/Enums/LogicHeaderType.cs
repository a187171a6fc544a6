namespace com.torrimex.util
{
    /// <summary>
    /// LogicHeaderType values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum LogicHeaderType
    {
        CONTROL_BREAK = 0,
        GROUP_BREAK = 1,
        Control = 2,
        Error = 3,
        Event = 4,
        Variable = 5,
        Function = 6,
        Group = 7,
        Remark = 8,
        RangeChange = 9,
        RefreshInLoop = 10,
        Subroutine = 11,
        RecordCycle = 12,
        ControlCycle = 13,
        GroupCycle = 14,
        None = 15,
    }
}
