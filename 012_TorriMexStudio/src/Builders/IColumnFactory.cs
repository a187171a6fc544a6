/*
 * Contract for creating one DataGrid column from a reflected property for its owner grid.
 */
using System.Windows.Controls;
using System.Reflection;

namespace TorriMex.Studio.Builders {
	public interface IColumnFactory {
		DataGridColumn CreateColumn(DataGrid columnOwner, PropertyInfo propertyInfo);
	}
}
