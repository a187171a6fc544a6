namespace com.torrimex.util
{
    /// <summary>
    /// WindowType values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum WindowType
    {
        MDI = 0,
        Task = 1,
        Workspace = 2,
        RCworkspace = 3,
        MDIChild = 4,
        QBEChild = 5,
        QBE = 6,
        RCmdiChild = 7,
        SDIFrame = 8,
        RCsdiFrame = 9,
        MDIChildDisplay = 10,
        Overlay = 11,
        WIN_CHILD = 12,
        Child = 13,
        DIALOG_WINDOW = 14,
        SDI = 15,
        IndependentInSoloStream = 16,
        FitToMdiChild = 17,
        M2_Rezisable = 18,
        MODAL = 19,
    }
}
