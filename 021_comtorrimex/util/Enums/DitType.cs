namespace com.torrimex.util
{
    /// <summary>
    /// DitType values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum DitType
    {
        CheckBox = 0,
        ComboBox = 1,
        Edit = 2,
        Hypertext = 3,
        Iframe = 4,
        Image = 5,
        ListBox = 6,
        Radio = 7,
        Table = 8,
        PushButton = 9,
        Subform = 10,
        Opaque = 11,
        DitUnknown = 12,
    }
}
