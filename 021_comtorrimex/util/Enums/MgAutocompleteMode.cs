namespace com.torrimex.util
{
    /// <summary>
    /// MgAutocompleteMode values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum MgAutocompleteMode
    {
        Predefined_Values_List = 0,
        NONE = 1,
    }
}
