namespace com.torrimex.util
{
    /// <summary>
    /// VerifyMode values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum VerifyMode
    {
        ERROR_VERIFY = 0,
        RANGE_VERIFY = 1,
        WARNING_VERIFY = 2,
        WAIT = 3,
        STOP = 4,
        ERROR = 5,
        REVERT = 6,
        WARNING = 7,
    }
}
