using TorriMex.Common.Controls.DataGrid.DataGridValidation;

namespace TorriMex.Common.Controls.DataGrid
{
    /// <summary>
    /// Handles a validation result of a data grid item.
    /// </summary>
    public delegate bool ValidationErrorDelegate(ValidationResultPresenter validationResultPresenter);
}
