namespace TorriMex.Common.Controls.DataGrid.DataGridValidation
{
    /// <summary>
    /// interface with Extended Validation
    /// </summary>
    public interface IExtendedValidationRule
    {
        /// <summary>
        /// Validate item with extended Validation
        /// </summary>
        ValidationResultPresenter Validate(object newValue, string path, object wholeItem);
    }
}
