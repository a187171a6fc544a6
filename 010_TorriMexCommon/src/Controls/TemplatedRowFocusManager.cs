/*
 * Restores focus to the same cell position when focus returns to the grid's current row.
 * StoreAdditionalFocusInfo records the index of the last focused cell among the row's cells, and
 * MoveFocusToRow focuses the cell at that index. The cell list is cached and rebuilt by
 * UpdateCellsInfo only when the grid's current row differs from the one it was built for or the
 * list is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TorriMex.Common.Utils;

namespace TorriMex.Common.Controls
{
	public class TemplatedRowFocusManager : DataGridRowFocusManagerBase
	{
		#region Implementation

		List<DataGridCell> cells;

		DataGridRow lastFocusedRow;

		int currentCellIndex = 0;

		/// <summary>
		/// The setter logs each real change with a stack trace at Finer level; assigning the same
		/// value does nothing.
		/// </summary>
		int CurrentCellIndex
		{
			get
			{
				return currentCellIndex;
			}
			set
			{
				if (currentCellIndex != value)
				{
					log.DebugFormat("Changing currentCellIndex to {0}", value);
					log.LogStackTrace(log4net.Core.Level.Finer);
					currentCellIndex = value;
				} 
			}
		}		
		#endregion

		#region Construction

		public TemplatedRowFocusManager(MgDataGrid grid) : base(grid)
        {
            cells = null;
        }

		#endregion

		#region DataGridRowFocusManagerBase Members

		protected override void MoveFocusToRow(DataGridRow row)
		{
			// UpdateCellsInfo works from ManagedGrid.CurrentRow; a false return means there is no
			// current row or it has no cells, and focus is left unchanged.
			if (!UpdateCellsInfo())
				return;

			if (CurrentCellIndex < 0)
				CurrentCellIndex = 0;

			log.DebugFormat("Placing focus on cell #{0}",CurrentCellIndex);

			// For example, focus saved on the third cell (index 2) lands on the third cell of the
			// current row.
			DataGridCell cell = cells[CurrentCellIndex];
			log.DebugFormat("Focusing on cell {0}", cell);
			MoveFocusToCell(cell);
		}

		protected override void StoreAdditionalFocusInfo()
		{
			if (cells == null)
				UpdateCellsInfo();

			if (cells == null)
				return;

			// IndexOf returns -1 when LastFocusedCell is not in the cached list, such as when the
			// list belongs to another row.
			this.CurrentCellIndex = cells.IndexOf(LastFocusedCell);
			
			// Fall back to the first cell, if something bad happened.
			if (CurrentCellIndex <0)
				CurrentCellIndex = 0;
			
			log.DebugFormat("Saving cell index: {0}", this.CurrentCellIndex);
		}

		private bool UpdateCellsInfo()
		{
			DataGridRow currentRow = ManagedGrid.CurrentRow;
			// The cached list is reused only while it is non-empty and still belongs to the
			// current row.
			if (cells != null && cells.Count > 0 && lastFocusedRow == currentRow)
				return true;

			lastFocusedRow = currentRow;

			if (currentRow != null)
			{
				log.Debug("Updating row cell info.");
				// The always-true predicate keeps every DataGridCell found under the row.
				this.cells = UIUtils.GetVisualChildren<DataGridCell>(currentRow, c => true);

				log.DebugFormat("Row has {0} cells", this.cells.Count);

				return (this.cells.Count > 0);
			}
			else
				return false;		
		}
		#endregion

		#region Fields
		static log4net.ILog log = log4net.LogManager.GetLogger(
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
	}
}
