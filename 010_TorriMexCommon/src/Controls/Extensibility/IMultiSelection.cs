/*
 * Contract for setting a control's selected item to a given IDataGridItemView.
 */
using TorriMex.Common.ViewModel;

namespace TorriMex.Common.Controls.Extensibility
{
    public interface IMultiSelection
    {
        void SetSelectedItem(IDataGridItemView headerItem);
    }
}
