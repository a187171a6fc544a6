namespace com.torrimex.util
{
    /// <summary>
    /// Control types. Each value is a character: the Studio sends it, converted with
    /// Convert.ToChar, as the control type of the web client's JSON ('Z', a tab page, is no member).
    /// The runtime's names (CTRL_TYPE_BUTTON, CTRL_TYPE_CHECKBOX ...) and the Studio's
    /// (CTRL_TYPE_PUSH_BUTTON, CTRL_TYPE_CHECK_BOX ...) stand for the same controls.
    /// </summary>
    public enum MgControlType
    {
        CTRL_TYPE_UNKNOWN = ' ',
        CTRL_TYPE_EDIT = 'E',
        CTRL_TYPE_LABEL = 'L',
        CTRL_TYPE_BUTTON = 'B',
        CTRL_TYPE_PUSH_BUTTON = CTRL_TYPE_BUTTON,
        CTRL_TYPE_COMBO = 'C',
        CTRL_TYPE_LIST = 'I',
        CTRL_TYPE_RADIO = 'R',
        CTRL_TYPE_RADIO_BUTTON = CTRL_TYPE_RADIO,
        CTRL_TYPE_PICTURE = 'P',
        CTRL_TYPE_CHECKBOX = 'K',
        CTRL_TYPE_CHECK_BOX = CTRL_TYPE_CHECKBOX,
        CTRL_TYPE_GROUP_BOX = 'G',
        CTRL_TYPE_TAB = 'T',
        CTRL_TYPE_TAB_FOLDER = CTRL_TYPE_TAB,
        CTRL_TYPE_TABLE = 'A',
        CTRL_TYPE_COLUMN = 'O',
        CTRL_TYPE_SUBFORM = 'F',
        CTRL_TYPE_HORIZONTAL_LINE = 'H',
        CTRL_TYPE_COMBO_LIST = 'M',
        CTRL_TYPE_STATUSBAR_SCREEN_LOCATER = 'S',
        CTRL_TYPE_YEAR_MONTH_EDIT = 'Y',
        CTRL_TYPE_BROWSER = 'W',
        CTRL_TYPE_TREE = 'V',
    }
}
