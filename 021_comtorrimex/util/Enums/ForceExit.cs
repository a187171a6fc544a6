namespace com.torrimex.util
{
    /// <summary>
    /// ForceExit values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum ForceExit
    {
        AtLeastOneRequired = 0,
        NoForceExit = 1,
        OnePerObject = 2,
    }
}
