// Part of the runtime's managed GUI framework (com.torrimex.unipaas), written here because only
// 003 uses it: data view controls (a .NET DataTable bound to the task's rows), the text mask
// editor and the fonts and colors tables.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using com.torrimex.unipaas.gui;
using com.torrimex.unipaas.management.data;
using com.torrimex.unipaas.management.tasks;

namespace com.torrimex.unipaas.management.gui
{
	/// <summary>
	/// The data table of a data view control and the field each column shows.
	/// </summary>
	public class DVDataTable
	{
		private readonly Dictionary<int, int> _columnToField = new Dictionary<int, int>();

		public DataTable DataTable { get; private set; }
		public int CurrRow { get; set; }

		/// <summary>
		/// The core's position (its ISN) of each row, as it was current when the row was added.
		/// </summary>
		internal readonly Dictionary<DataRow, int> PosIsns = new Dictionary<DataRow, int>();

		public DVDataTable()
		{
			DataTable = new DataTable();
			CurrRow = -1;
		}

		public void MapColumn(int columnId, int fldIdx)
		{
			_columnToField[columnId] = fldIdx;
		}

		public int GetFldIdx(int columnId)
		{
			int fldIdx;
			return _columnToField.TryGetValue(columnId, out fldIdx) ? fldIdx : -1;
		}
	}

	/// <summary>
	/// Loads and edits the rows of a data view control's table.
	/// </summary>
	public class DVControlManager
	{
		private bool _loading;

		public GuiMgControl DVControl { get; private set; }
		public DVDataTable DVDataTableObj { get; private set; }

		public DVControlManager(GuiMgControl dvControl)
		{
			DVControl = dvControl;
			DVDataTableObj = new DVDataTable();
			DVDataTableCollection.Add(DVDataTableObj.DataTable, this);
		}

		/// <summary>
		/// While the table is loaded, the control's grid shows none of it.
		/// </summary>
		public void InitiateLoadingDataTable()
		{
			_loading = true;
			ShowTable(false);
			DVDataTableObj.DataTable.BeginLoadData();
		}

		public void TerminateLoadingDataTable()
		{
			// the rows loaded are the values a user's change is rejected back to
			DVDataTableObj.DataTable.EndLoadData();
			DVDataTableObj.DataTable.AcceptChanges();
			_loading = false;
			ShowTable(true);
		}

		private void ShowTable(bool show)
		{
			GuiThread.Invoke(() =>
			{
				System.Windows.Forms.DataGridView grid = DVControl.MapObject as System.Windows.Forms.DataGridView;
				// (Mono's grid lays itself out without end while it has no size)
				if (grid != null && !grid.Size.IsEmpty)
					grid.DataSource = show ? DVDataTableObj.DataTable : null;
			}, true);
		}

		/// <summary>
		/// Adds a row, at the core's current position; returns its index.
		/// </summary>
		public int InsertRow()
		{
			DataTable table = DVDataTableObj.DataTable;
			table.Rows.Add(table.NewRow());
			DVDataTableObj.PosIsns[table.Rows[table.Rows.Count - 1]] = ((MgControlBase)DVControl).getForm().getTask().GetDVControlPosition();
			DVDataTableObj.CurrRow = table.Rows.Count - 1;
			return DVDataTableObj.CurrRow;
		}

		/// <summary>
		/// Removes the row; the row after it (else the last) becomes current. Returns the position
		/// ISN of that row (-1 when none).
		/// </summary>
		public int DeleteRow(int rowIdx)
		{
			DataTable table = DVDataTableObj.DataTable;
			if (rowIdx >= 0 && rowIdx < table.Rows.Count)
			{
				DVDataTableObj.PosIsns.Remove(table.Rows[rowIdx]);
				table.Rows.RemoveAt(rowIdx);
			}
			DVDataTableObj.CurrRow = Math.Min(rowIdx, table.Rows.Count - 1);
			int posIsn;
			return DVDataTableObj.CurrRow >= 0 && DVDataTableObj.PosIsns.TryGetValue(table.Rows[DVDataTableObj.CurrRow], out posIsn) ? posIsn : -1;
		}

		/// <summary>
		/// Writes the value the task has for the field (fldIdx counts from 1) in the current row's
		/// column of the field, made on first use.
		/// </summary>
		public void ComputeColumnValue(int fldIdx)
		{
			TaskBase task = ((MgControlBase)DVControl).getForm().getTask();
			FieldDef field = task.getField(fldIdx - 1);
			DataTable table = DVDataTableObj.DataTable;
			if (!table.Columns.Contains(field.getName()))
			{
				table.Columns.Add(field.getName());
				DVDataTableObj.MapColumn(table.Columns.Count - 1, fldIdx - 1);
			}
			string value = null;
			bool isNull = false;
			task.getFieldValue(field, ref value, ref isNull);
			if (DVDataTableObj.CurrRow >= 0)
				table.Rows[DVDataTableObj.CurrRow][field.getName()] = isNull ? (object)DBNull.Value : value;
		}

		/// <summary>
		/// The value of the field's column (fldIdx counts from 1) on the row of the position goes
		/// back to the one it had before the user changed it.
		/// </summary>
		public void RejectColumnChanges(int pos, int fldIdx)
		{
			string column = ((MgControlBase)DVControl).getForm().getTask().getField(fldIdx - 1).getName();
			foreach (KeyValuePair<DataRow, int> row in DVDataTableObj.PosIsns)
				if (row.Value == pos && row.Key.HasVersion(DataRowVersion.Original) && DVDataTableObj.DataTable.Columns.Contains(column))
					row.Key[column] = row.Key[column, DataRowVersion.Original];
		}

		public void ClearDataTable()
		{
			DVDataTableObj.DataTable.Rows.Clear();
			DVDataTableObj.PosIsns.Clear();
			DVDataTableObj.CurrRow = -1;
		}
	}

	/// <summary>
	/// The data view control manager of each data table.
	/// </summary>
	public static class DVDataTableCollection
	{
		private static readonly Dictionary<object, DVControlManager> _managers = new Dictionary<object, DVControlManager>();

		internal static void Add(object dataTable, DVControlManager manager)
		{
			lock (_managers)
				_managers[dataTable] = manager;
		}

		public static DVControlManager GetDVControlManager(object dataTable)
		{
			lock (_managers)
			{
				DVControlManager manager;
				return _managers.TryGetValue(dataTable, out manager) ? manager : null;
			}
		}
	}

	/// <summary>
	/// Editing actions the core sends for masked text controls; this layer lets the text box do
	/// its own editing, so a typed character is inserted, a drop inserts the text dropped, and
	/// other actions need nothing.
	/// </summary>
	public class TextMaskEditor
	{
		public int ProcessAction(MgControlBase ctrl, int internalEventCode, string chr, ImeParam imeParam)
		{
			if (internalEventCode == (int)EventType.EVENT_DROP && Manager.DropData != null && Manager.DropData.GetDataPresent(System.Windows.Forms.DataFormats.Text))
				foreach (char dropped in (string)Manager.DropData.GetData(System.Windows.Forms.DataFormats.Text))
					Commands.postCharEvent(ctrl, ctrl.getDisplayLine(false), dropped);
			return 0;
		}

		public int PostChar(MgControlBase ctrl, string chr)
		{
			if (!string.IsNullOrEmpty(chr))
				Commands.postCharEvent(ctrl, ctrl.getDisplayLine(false), chr[0]);
			return 0;
		}
	}

	/// <summary>
	/// A table of numbered entries read from the core's text (one "number,definition" line each).
	/// </summary>
	public abstract class EntriesTable
	{
		private readonly Dictionary<int, string> _entries = new Dictionary<int, string>();

		public void FillFrom(byte[] content)
		{
			_entries.Clear();
			foreach (string line in Encoding.UTF8.GetString(content).Split('\n'))
			{
				int sep = line.IndexOf(',');
				int number;
				if (sep > 0 && Int32.TryParse(line.Substring(0, sep).Trim(), out number))
					_entries[number] = line.Substring(sep + 1).Trim();
			}
		}

		public string getEntry(int number)
		{
			string entry;
			return _entries.TryGetValue(number, out entry) ? entry : null;
		}

		public void setEntry(int number, string definition)
		{
			_entries[number] = definition;
		}

		public int Count { get { return _entries.Count; } }
	}

	public class FontsTable : EntriesTable
	{
	}

	public class ColorsTable : EntriesTable
	{
	}
}
