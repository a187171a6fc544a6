using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using TorriMex.Common.ViewModel;

namespace TorriMex.Common.Controls.DataGrid
{
    /// <summary>
    /// Represents the contract for the data grid item's container. The visual tree of data grid item
    /// may (or may not) be contained in a container, depend on the hierarchy mode of the grid
    /// to which the data grid item is associated .
    /// </summary>
    public interface IDataGridItemContainer :
    IEnumerable<IDataGridItemView>
    {
        /// <summary>
        /// returns the data grid item
        /// </summary>
        IDataGridItemView CurrentItem { get; }

        /// <summary>
        /// returns the current generated item
        /// </summary>
        int CurrentPosition { get; }
    }
}
