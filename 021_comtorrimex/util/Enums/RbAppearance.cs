namespace com.torrimex.util
{
    /// <summary>
    /// RbAppearance values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum RbAppearance
    {
        Button = 0,
        RB_APPEARANCE_BUTTON = 1,
    }
}
