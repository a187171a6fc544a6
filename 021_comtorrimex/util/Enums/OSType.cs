namespace com.torrimex.util
{
    /// <summary>
    /// OSType values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum OSType
    {
        IOS = 0,
        ANDROID = 1,
        CLIENT_OS_WEB = 2,
    }
}
