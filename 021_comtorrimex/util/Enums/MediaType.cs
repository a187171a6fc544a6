namespace com.torrimex.util
{
    /// <summary>
    /// MediaType values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum MediaType
    {
        Screen = 0,
        Video = 1,
        Perview = 2,
        FORM = 3,
        PRINTER = 4,
        Html = 5,
        Variable = 6,
        Console = 7,
        Printer = PRINTER,
        XmlVariable = 8,
        GRAPHICAL_PRINTER = 9,
        CONSOLE = Console,
        FILE = 10,
        XML = 11,
        VARIABLE_IO_DEVICE = 12,
        REQUESTER = 13,
        UNINITIALIZED = 14,
    }
}
