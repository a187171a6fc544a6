namespace com.torrimex.util
{
    /// <summary>
    /// ChoiceControlStyle values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum ChoiceControlStyle
    {
        LISTBOX = 0,
        COMBOBOX = 1,
        TAB = 2,
        RADIO = 3,
        LIST_BOX = LISTBOX,
    }
}
