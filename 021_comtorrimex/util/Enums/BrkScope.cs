namespace com.torrimex.util
{
    /// <summary>
    /// BrkScope values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum BrkScope
    {
        Program = 0,
        Group = 1,
        MainTask = 2,
        eBrkScopeSelfAndDescendants = 3,
        eBrkScopeSelfOnly = 4,
        eBrkScopeHomeTask = 5,
        Local = 6,
        Internal = 7,
        Global = 8,
    }
}
