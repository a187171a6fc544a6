namespace com.torrimex.util
{
    /// <summary>
    /// VeeMode values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum VeeMode
    {
        Output = 0,
        Select = 1,
        Column = 2,
        Virtual = 3,
        VEE_MODE_LOCAL = 4,
        VEE_MODE_PARAM = 5,
    }
}
