namespace com.torrimex.util
{
    /// <summary>
    /// ErrorClassific values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum ErrorClassific
    {
        E_NONE = 0,
        E_DEFAULT = 1,
        E_SYS = 2,
        E_LGC = 3,
        E_BYP = 4,
        E_IOE = 5,
        E_MTH = 6,
        E_DB = 7,
        E_USR = 8,
        BREAK = 9,
        FILE_ERROR = 10,
        IO_ERROR = 11,
        MISSING_OBJECT = 12,
        RUNTIME = 13,
        TABLE_ERROR = 14,
        INSTALLATION_ERROR = 15,
        CODE_HEADER = 16,
        CODE_RETURN_ERROR = 17,
        UNICODE_MODE_ERROR = 18,
        RESTART = 19,
        CLIENT_TERMINATE = 20,
        CLIENT_SESSION_TIMEOUT = 21,
        UPDATE_TO_WEB = 22,
        MODIFIED_REC_NEW = 23,
        SQL_ERROR = 24,
        LOCKED = 25,
        CANCELLED = 26,
        SERVER_DOWN = 27,
        SERVER_TIMEOUT = 28,
        WORKMODE_CHANGE = 29,
        PLUGIN_ERROR = 30,
        SERVICE_REQUEST_RESTART = 31,
        VTRESIZE = 32,
        RESTRICTION_VIOLATION = 33,
        NOT_AUTHORIZED = 34,
        DEADLOCK = 35,
        CLIENT = 36,
    }
}
