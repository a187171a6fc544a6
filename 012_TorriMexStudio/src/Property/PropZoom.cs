/*
 * Property zoom kinds, with None as the zero default. Each member has an explicit value, so stored
 * numbers stay the same even if members are reordered.
 */
namespace TorriMex.Studio.Property
{
    public enum PropZoom
    {
        None = 0,
        Win = 1,
        List = 2,
        WinList = 3,
        WinProgram = 4,
        WinHelp = 5,
        WinFont = 6,
        WinColor = 7,
        WinVariable = 8,
        WinOle = 9,
        WinActivex = 10,
        WinMenu = 11,
    }
}
