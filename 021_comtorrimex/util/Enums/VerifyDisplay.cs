namespace com.torrimex.util
{
    /// <summary>
    /// VerifyDisplay values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum VerifyDisplay
    {
        VERIFY = 0,
        STATUS = 1,
        STANDARD = 2,
        SPECIAL = 3,
        BOX = 4,
    }
}
