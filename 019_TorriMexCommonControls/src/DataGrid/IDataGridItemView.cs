/*
 * The view of one grid row: its data, nesting depth and header flag, plus settable edit, selection
 * and expansion states, with change notification.
 */
using System.ComponentModel;

namespace TorriMex.Common.Controls.DataGrid
{
    public interface IDataGridItemView : INotifyPropertyChanged
    {
        int Depth { get; }
        bool IsHeader { get; }

        object Data { get; }
        bool HanlderExists(PropertyChangedEventHandler prop);
        bool IsInEditMode { get; set; }
        bool IsItemSelected { get; set; }
        bool IsExpanded { get; set; }
    }
}
