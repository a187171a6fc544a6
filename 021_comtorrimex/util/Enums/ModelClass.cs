namespace com.torrimex.util
{
    /// <summary>
    /// ModelClass values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum ModelClass
    {
        HELP = 0,
        FIELD = 1,
        GUI_0 = 2,
        GUI_1 = 3,
        TEXT = 4,
        RICH_CLIENT = 5,
        WEB_CLIENT = 6,
        GUI_FRAMESET = 7,
        BROWSER = 8,
        MERGE_FORM = 9,
        ROOT_GUI_0 = 10,
        INVALID_MODEL = 11,
        Field = FIELD,
        Help = HELP,
        Root = 12,
        Window = 13,
        Menu = 14,
        Line = 15,
        Strip = 16,
        DataView = 17,
        SubForm = 18,
        Table = 19,
        Column = 20,
        PROGRAM = 21,
    }
}
