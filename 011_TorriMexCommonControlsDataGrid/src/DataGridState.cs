/*
 * Keeps the mutable interaction state of one owning DataGrid: its mode, current cell, the header
 * or row being edited, the last column, header-element and caret positions, the last click point,
 * and flags checked while selection, focus or container preparation are in progress. The
 * constructor calls ResetState, which restores the defaults it lists; IsInSetSelectedItem,
 * InMoveFocusToHeaderRow and InPrepareContainerForItemOverride are not touched by it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TorriMex.Common.ViewModel;

namespace TorriMex.Common.Controls.DataGrid
{
    public class DataGridState
    {
        private readonly DataGrid owner;
        internal DataGridMode DataGridMode;
        internal IDataGridItemView LastSelectedHeader;
        internal IDataGridItemView LastEditingHeader;
        internal bool ShouldStayInEdit;
	    private DataGridCell currentCell;
        private int lastColumnIndex;
        private int lastHeaderEditElementIndex;
        internal int LastCaretIndex;
        internal Point LastMousePositionFromClick;
        public bool IsOriginatedFromClick;
        internal bool IsInClearVisualSelection;//hack to handle DataGridRow_Unselected call that invoked after "selection is changed"
        internal bool IsInSetSelectedItem;//Hack to handle problem with  raising the event Selected when IsSelected is set manually
        internal bool InMoveFocusToHeaderRow;
        internal bool InPrepareContainerForItemOverride;//Hack  - Control doesn't run out-of-the-box in PrepareContainerForItemOverride - so we did in Prepare Container override.
                                                        //           on UnLoaded we invoke Control's implementation of PrepareContainerForItemOverride
        internal FocusTimerOptions CurrrentFocusTimerOptions;
        
        public DataGridState(DataGrid owner)
        {
            this.owner = owner;
            ResetState();
        }

        /// <summary>
        /// Also called after construction to return the grid to table mode with no current cell,
        /// header or row edit.
        /// </summary>
        internal void ResetState()
        {
            DataGridMode = DataGridMode.Table;
            LastSelectedHeader = null;
            LastEditingHeader = null;
            ShouldStayInEdit = false;
            CurrentCell = null;
            LastEditingRow = null;
            LastColumnIndex = 0;
            LastHeaderEditElementIndex = 0;
            // Set through the field, so -1 can be stored here, unlike the two clamped indexes.
            LastCaretIndex = -1;
            LastMousePositionFromClick = new Point();
            IsOriginatedFromClick = false;
            IsInClearVisualSelection = false;
            CurrrentFocusTimerOptions = FocusTimerOptions.None;
        }

	    public override string ToString()
		{
			// A null CurrentCell concatenates as an empty string.
			return "DataGridState: " + owner + "  , CurrentCell: " + (CurrentCell == null ? null : CurrentCell.DataContext);
		}

		internal bool IsEditingHeader
        {
            // Header-edit state is derived, so clearing LastEditingHeader alone ends it.
            get { return LastEditingHeader != null; }
        }

        internal DataGridRow LastEditingRow { get; set; }

	    internal DataGridCell CurrentCell
        {
            get { return currentCell; }
            set
            {
                currentCell = value;
            }
        }

        internal int LastColumnIndex
        {
            get { return lastColumnIndex; }
            // Negative input is clamped, so setting -3 stores 0.
            set { lastColumnIndex = Math.Max(value, 0); }
        }

        internal int LastHeaderEditElementIndex
        {
            get { return lastHeaderEditElementIndex; }
            set { lastHeaderEditElementIndex = Math.Max(value, 0); }
        }
    }
}
