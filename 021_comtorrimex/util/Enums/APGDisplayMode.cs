namespace com.torrimex.util
{
    /// <summary>
    /// APGDisplayMode values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum APGDisplayMode
    {
        Window = 0,
        Page = 1,
    }
}
