namespace TorriMex.Common.Controls.DataGrid.DataGridValidation
{
    /// <summary>
    /// Represents the type of validation error. To implement a  
    /// Specific layout for a cell whose value is incorrect with regard to its validation rules,
    /// this type of result should be derived.
    /// </summary>
    public enum ResultType
    {
        /// <summary>
        /// Ordered by growing severity, from Valid through Warning to Error.
        /// </summary>
        Valid, Warning, Error
    }
}
