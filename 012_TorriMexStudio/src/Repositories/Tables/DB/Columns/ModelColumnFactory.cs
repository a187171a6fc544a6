/*
 * Creates the grid column that shows and edits a row's model: a zoomable text column whose zoom
 * selects among all models, whose value is bound two-way to Data.Model through an
 * integer-to-string converter, and whose description shows Data.ModelDescription. Neither
 * columnOwner nor propertyInfo affects the result, so every call builds the same kind of column.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TorriMex.Common.Controls;
using TorriMex.Common.Controls.DataGrid.ColumnTypes;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils.Converters;

namespace TorriMex.Studio.Repositories.Tables.DB.Columns
{
    public class ModelColumnFactory : IColumnFactory
    {
        public DataGridColumn CreateColumn(DataGrid columnOwner, PropertyInfo propertyInfo)
        {
            var modelColumn = new ZoomableTextWithDescriptionColumn { ZoomType = ZoomType.SelectAllModels };

            var modelBinding = new Binding();
            modelBinding.Mode = BindingMode.TwoWay;
            modelBinding.Path = new PropertyPath("Data.Model");
            // Data.Model goes through this converter on its way to and from the text the cell
            // edits.
            modelBinding.Converter = new IntToStringConverter();
            modelColumn.Binding = modelBinding;

            modelColumn.IsDescriptionVisible = true;
            // The description is bound one way by default, so the description shown follows the
            // model but cannot be edited here.
            BindingOperations.SetBinding(modelColumn, ZoomableTextWithDescriptionColumn.DescriptionProperty, new Binding("Data.ModelDescription"));
            // Whether the zoom button shows follows the shared binding from UIUtils, not a value
            // fixed per column.
            BindingOperations.SetBinding(modelColumn, ZoomableTextWithDescriptionColumn.ZoomButtonVisibilityProperty, UIUtils.GetZoomButtonVisibilityBinding());

            return modelColumn;
        }
    }
}
