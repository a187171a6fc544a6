/*
 * Holds validation rules and supplies what a check needs: an item's old value, the new value and
 * the item's binding path.
 */
using System.Collections.ObjectModel;
using TorriMex.Common.Controls.DataGrid.DataGridValidation;

namespace TorriMex.Common.Controls.DataGrid
{
    public interface IValidatableContainer
    {
        ObservableCollection<IExtendedValidationRule> ValidationRules { get; }
        T GetOldValue<T>(object item);
        T GetNewValue<T>();
        string GetBindingPath(object dataItem);
    }
}
