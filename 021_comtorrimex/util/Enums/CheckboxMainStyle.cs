namespace com.torrimex.util
{
    /// <summary>
    /// CheckboxMainStyle values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum CheckboxMainStyle
    {
        Button = 0,
        CheckBox = 1,
        Switch = 2,
        CHECKBOX = CheckBox,
        SWITCH = Switch,
        MGC_CB_WITH_PUSH_BUTTON = 3,
    }
}
