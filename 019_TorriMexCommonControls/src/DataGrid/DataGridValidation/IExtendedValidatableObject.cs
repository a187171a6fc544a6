/*
 * Lets an item get and set a validation result per property name and expose its result store.
 */
namespace TorriMex.Common.Controls.DataGrid.DataGridValidation
{
    public interface IExtendedValidatableObject
    {
        ExtendedValidationResult this[string propertyName] { get; set;}
        ValidationStore ValidationResultStore { get; }
    }
}
