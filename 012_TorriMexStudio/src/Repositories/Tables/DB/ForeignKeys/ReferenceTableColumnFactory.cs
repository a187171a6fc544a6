/*
 * Supplies a read-only grid column for a reference property, showing the reference's DisplayIndex
 * with the referenced element's name as a description.
 */
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Validation;
using TorriMex.Studio.DataSource;
using System.Reflection;
using System.Windows.Controls;
using TorriMex.Common.Controls.DataGrid.ColumnTypes;
using System.Windows.Data;
using TorriMex.Studio.Builders;

namespace TorriMex.Studio.Repositories.Tables.DB.ForeignKeys
{
	public class ReferenceTableColumnFactory : IColumnFactory
	{
		public DataGridColumn CreateColumn(DataGrid columnOwner, PropertyInfo propertyInfo)
		{
			TextBlockWithDescriptionColumn referenceTableComboBoxColumn = new TextBlockWithDescriptionColumn { IsDescriptionVisible = true };

			// For a property named Table, the paths become Data.Table.DisplayIndex and
			// Data.Table.ReferencedElement.Name, both resolved against each row's item.
			var displayIndexBinding = new Binding("Data." + propertyInfo.Name + ".DisplayIndex");
			referenceTableComboBoxColumn.Binding = displayIndexBinding;

			var descriptionBinding = new Binding("Data." + propertyInfo.Name + ".ReferencedElement.Name");
			// The description is a dependency property of the column, so it is bound through
			// BindingOperations rather than through the Binding property.
			System.Windows.Data.BindingOperations.SetBinding(referenceTableComboBoxColumn, TextBlockWithDescriptionColumn.DescriptionProperty, descriptionBinding);

			return referenceTableComboBoxColumn;
		}
	}
}
