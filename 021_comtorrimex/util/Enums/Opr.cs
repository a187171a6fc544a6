namespace com.torrimex.util
{
    /// <summary>
    /// Opr values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum Opr
    {
        END_LNK = 0,
        BEGIN_LNK = 1,
        DATAVIEWSRC = 2,
        SELECT = 3,
        REMARK = 4,
        VERIFY = 5,
        EVALUATE = 6,
        UPDATE = 7,
        BEGIN_BLOCK = 8,
        END_BLOCK = 9,
        FORM_OUTPUT = 10,
        FORM_INPUT = 11,
        CALL = 12,
        RAISE_EVENT = 13,
        USER_EXIT = 14,
        COND = 15,
        ELSE = 16,
        DECLARE = 17,
        Task = 18,
        DATAVIEW_SRC = DATAVIEWSRC,
        BEGIN_LINK = 19,
        END_LINK = 20,
    }
}
