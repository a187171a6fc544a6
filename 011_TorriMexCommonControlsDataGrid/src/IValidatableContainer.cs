using System.Collections.ObjectModel;
using TorriMex.Common.Controls.DataGrid.DataGridValidation;
using TorriMex.Common.ViewModel;

namespace TorriMex.Common.Controls.DataGrid
{
    /// <summary>
    /// Represents a data grid item which should managed/performe validation (as opposed
    /// to manage the validation state of other cells/rows etc.).
    /// </summary>
    public interface IValidatableContainer
    {
        /// <summary>
        /// Gets the validation rules defined for this data grid item.
        /// </summary>
        ObservableCollection<IExtendedValidationRule> ValidationRules { get; }

        /// <summary>
        /// Gets the item's value before the user made any change.
        /// </summary>
        T GetOldValue<T>(object item);

        /// <summary>
        /// Gets the item's new value according to the user changes.
        /// </summary>
        T GetNewValue<T>();

        /// <summary>
        /// Returns the binding path for the given data item.
        /// </summary>
        string GetBindingPath(object dataItem);
    }
}
