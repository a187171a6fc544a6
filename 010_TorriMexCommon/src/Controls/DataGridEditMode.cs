using System;
using System.Linq;

namespace TorriMex.Common.Controls
{
    /// <summary>
    /// Enum defining how the DataGrid edits items inside.
    /// </summary>
    public enum DataGridEditMode
    {
        /// <summary>
        /// The edit mode has not been determined yet
        /// </summary>
        Unset,

        /// <summary>
        /// Simple cell-by-cell edit like known from common DataGrids. Only one cell can be edited at any point in time.
        /// </summary>
        SingleRowEditing,

        /// <summary>
        /// Single row edit which keeps the current row in edit mode when moving to a different element.
        /// Upon moving to a row which is not the current edit row, the previous row will be committed.
        /// </summary>
        PersistentEditing,

        /// <summary>
        /// All cells are always in edit mode
        /// </summary>
	    AlwaysEditing
    }
}
