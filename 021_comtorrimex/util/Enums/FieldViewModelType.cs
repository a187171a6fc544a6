namespace com.torrimex.util
{
    /// <summary>
    /// FieldViewModelType values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum FieldViewModelType
    {
        SCREEN_FIELD_VIEW_MODEL = 0,
        MSC_FIELD_VIEW_MODEL = 1,
        TASK_FIELD_VIEW_MODEL = 2,
        TASK = 3,
        SUB_FORM = 4,
        NON_TASK = 5,
        DataViewTask = 6,
        LogicTask = 7,
        NormalFile = 8,
        None = 9,
        RtfResource = 10,
        XmlResource = 11,
    }
}
