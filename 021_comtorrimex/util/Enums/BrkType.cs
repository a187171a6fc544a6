namespace com.torrimex.util
{
    /// <summary>
    /// BrkType values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum BrkType
    {
        LastChange = 0,
        FormEvent = 1,
        EveryChange = 2,
        Fill = 3,
        Repetition = 4,
        User = 5,
        Change = 6,
        Prefix = 7,
        Suffix = 8,
        Verify = 9,
        CreateDataControl = 10,
        SpecString_P = 11,
        SpecString_S = 12,
        CallingProgram = 13,
        brkTypeVariableChange = 14,
    }
}
