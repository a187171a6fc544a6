/*
 * Contract for adding columns to a DataGrid based on a given row type.
 */
using System;
using System.Windows.Controls;

namespace TorriMex.Studio.Builders {
	public interface IColumnBuilder {
		void BuildColumns(DataGrid mgDataGrid, Type rowType);
	}
}
