namespace com.torrimex.util
{
    /// <summary>
    /// ComponentItemType values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum ComponentItemType
    {
        Models = 0,
        Files = 1,
        Programs = 2,
        Helps = 3,
        Rights = 4,
        Events = 5,
        Funcs = 6,
    }
}
