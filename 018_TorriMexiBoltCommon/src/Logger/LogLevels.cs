namespace Torrimex.iBolt.Common.Logger
{
    public enum LogLevels
    {
        Fatal,
        Error,
        Warning,
        Info,
        Debug
    }
}
