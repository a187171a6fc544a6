/*
 * Creates a zoomable grid column for the table property named by propertyInfo, whose zoom selects
 * data source columns. The cell edits that property's DisplayIndex two-way, and the description
 * shows the name of the element the property references.
 */
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Data;
using TorriMex.Common.Controls;
using TorriMex.Common.Controls.DataGrid.ColumnTypes;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Project;

namespace TorriMex.Studio.Repositories.Tables.DB
{
	public class TableColumnFactory : IColumnFactory
	{
		public DataGridColumn CreateColumn( DataGrid columnOwner, PropertyInfo propertyInfo )
		{
			var zoomableColumn = new ZoomableTextWithDescriptionColumn { ZoomType = ZoomType.SelectDataSourceColumns };

			// Paths are built from the property name; for a property named Key the value path is
			// Data.Key.DisplayIndex and the description path is Data.Key.ReferencedElement.Name.
			var valueBinding = new Binding( "Data." + propertyInfo.Name + ".DisplayIndex" );
			// PropertyChanged pushes each edit to the source as it is typed, not only when the
			// cell loses focus.
			valueBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
			valueBinding.Mode = BindingMode.TwoWay;
			zoomableColumn.Binding = valueBinding;

			var descriptionBinding = new Binding( "Data." + propertyInfo.Name + ".ReferencedElement.Name" );
			zoomableColumn.IsDescriptionVisible = true;
			BindingOperations.SetBinding( zoomableColumn, ZoomableTextWithDescriptionColumn.DescriptionProperty, descriptionBinding );
			BindingOperations.SetBinding( zoomableColumn, ZoomableTextWithDescriptionColumn.ZoomButtonVisibilityProperty, UIUtils.GetZoomButtonVisibilityBinding() );

			return zoomableColumn;
		}
	}
}
