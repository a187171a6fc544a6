/*
 * Bit flags, so the members combine: 3 means show indication and block.
 */
namespace TorriMex.Common.Controls.DataGrid.DataGridValidation
{
    [System.Flags]
    public enum ValidationActions
    {
        None = 0,
        ShowIndication = 1,
        Block = 2
    }
}
