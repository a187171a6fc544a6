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
	    AlwaysEditing,

        // The names the presenters set, by the edit mode they ask for.

        /// <summary>
        /// Single row editing (SingleRowEditing)
        /// </summary>
        Cell = SingleRowEditing, CellEditing = SingleRowEditing, CellEditingWithSingleClick = SingleRowEditing,
        Single = SingleRowEditing, SingleClick = SingleRowEditing, SimpleEditMode = SingleRowEditing,
        Manual = SingleRowEditing, EditOnKeyboardFocusOrMouseClick = SingleRowEditing,
        EditOrSelectionDoubleClick = SingleRowEditing, CheckHasChanges = SingleRowEditing,
        AddAndEdit = SingleRowEditing, Tabular = SingleRowEditing, Compact = SingleRowEditing,
        Chained = SingleRowEditing, DisplayedLine = SingleRowEditing,

        /// <summary>
        /// The edited row stays in edit (PersistentEditing)
        /// </summary>
        AddedLine = PersistentEditing,

        /// <summary>
        /// All cells are always in edit mode (AlwaysEditing)
        /// </summary>
        AlwaysBeginEdit = AlwaysEditing
    }
}
