namespace com.torrimex.util
{
    /// <summary>
    /// SubformType values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum SubformType
    {
        COMMUNICATION = 0,
        COMPLEX_DISPLAY_FORM = 1,
        RUNTIME_FROM_MODEL = 2,
        NONE = 3,
        RUNTIME = 4,
        STATIC = 5,
        FORM = 6,
        SUBTASK = 7,
        INDEPENDENT_WINDOW = 8,
        Parameter = 9,
        Exterrnal = 10,
        EXTERNAL = 11,
        INTERNAL = 12,
        PROGRAM = 13,
        CALL_WITH_TRANSACTION = 14,
    }
}
