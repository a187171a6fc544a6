/*
 * Bit flags: 1 highlight, 2 allowed, 3 both, and no member is named for zero.
 */
namespace TorriMex.Common.Controls.MgTreeView
{
    [System.Flags]
    public enum HighlightStates
    {
        Highlight = 1,
        Allowed = 2,
    }
}
