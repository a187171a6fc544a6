/*
 * Three result levels, valued 0 to 2: Valid, Warning, Error.
 */
namespace TorriMex.Common.Controls.DataGrid.DataGridValidation
{
    public enum ResultType
    {
        Valid,
        Warning,
        Error
    }
}
