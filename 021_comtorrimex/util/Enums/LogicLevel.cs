namespace com.torrimex.util
{
    /// <summary>
    /// LogicLevel values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum LogicLevel
    {
        Disabled = 0,
        PostReadBeforeAutoCalc = 1,
        PostReadAfterAutoCalc = 2,
        BeforeAnyWriteOrDelete = 3,
        BeforeWriteBeforeAutoCalc = 4,
        AfterWriteBeforeCommitWorkTx = 5,
        AfterCommit = 6,
        BeforeDelete = 7,
        AfterDelete = 8,
        Verification = 9,
        Change = 10,
    }
}
