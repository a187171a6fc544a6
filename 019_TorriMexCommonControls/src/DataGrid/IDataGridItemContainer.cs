/*
 * A sequence of grid item views that also reports the current item and its position.
 */
using System.Collections.Generic;

namespace TorriMex.Common.Controls.DataGrid
{
    public interface IDataGridItemContainer : IEnumerable<IDataGridItemView>
    {
        IDataGridItemView CurrentItem { get; }
        int CurrentPosition { get; }
    }
}
