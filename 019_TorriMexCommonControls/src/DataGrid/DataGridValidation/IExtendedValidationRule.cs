/*
 * A rule that checks a new value at a path, given the whole item.
 */
namespace TorriMex.Common.Controls.DataGrid.DataGridValidation
{
    public interface IExtendedValidationRule
    {
        ExtendedValidationResult Validate(object newValue, string path, object wholeItem);
    }
}
