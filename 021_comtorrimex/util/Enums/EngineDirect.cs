namespace com.torrimex.util
{
    /// <summary>
    /// EngineDirect values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum EngineDirect
    {
        On = 0,
        Clear = 1,
        ePrint = 2,
        eSleep = 3,
        eStop = 4,
        eGotoField = 5,
        eGotoForm = 6,
        eOpenFile = 7,
    }
}
