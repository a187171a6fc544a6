namespace com.torrimex.util
{
    /// <summary>
    /// BrkLevel values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum BrkLevel
    {
        C = 0,
        E = 1,
        Exit = 2,
        Label = 3,
        Ctrl = 4,
        Function = 5,
        Group = 6,
        Handler = 7,
        Rec = 8,
        Task = 9,
        Variable = 10,
        MainProgram = 11,
        OnEnd = 12,
        None = 13,
        OnEntry = 14,
        BrkLevelSubtask = 15,
        BrkLevelRemote = 16,
        BrkLevelComponent = 17,
        Record = 18,
        Control = 19,
        Remark = 20,
        MainRecordCompatible = 21,
        Error = 22,
        Event = 23,
        Var = 24,
        TaskRecord = 25,
        TaskRecordExt = 26,
        Other = 27,
        System = 28,
        User = 29,
        eBrkLevelControl = 30,
        eBrkLevelGroup = 31,
        CONTROL = Control,
        FROM_HANDLER = 32,
        DATA = 33,
        RECORD = Record,
        EVENT = Event,
        PROGRAM = 34,
        brkAll = 35,
        BRKCONT = 36,
        LOGIC = 37,
    }
}
