namespace com.torrimex.util
{
    /// <summary>
    /// LogicHeaderAction values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum LogicHeaderAction
    {
        NONE = 0,
        Create = 1,
        Revert = 2,
        Delete = 3,
        CreateEventParameters = 4,
    }
}
