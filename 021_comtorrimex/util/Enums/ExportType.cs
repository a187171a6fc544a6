namespace com.torrimex.util
{
    /// <summary>
    /// ExportType values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum ExportType
    {
        EXP_TYPE_DATA = 0,
        EXP_TYPE_PROGRAMMING = 1,
        EXP_TYPE_MODEL = 2,
        EXP_TYPE_HELP = 3,
        EXP_TYPE_COMP = 4,
        SCREEN_MODEL = 5,
        TASK_PRG = 6,
        HELP = 7,
        ALL_SUBFORMS = 8,
        MGC = 9,
        MENU_PRG = 10,
        ALL = 11,
        ALL_MENUS = 12,
        SECURITY = 13,
    }
}
