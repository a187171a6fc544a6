/*
 * Builds the grid columns for the dataview control fields picker. It adds four read-only columns
 * for literal, name, attribute and data source, then one editable numeric column bound to
 * Data.Column.
 */
using TorriMex.Common.Controls.DataGrid.ColumnTypes;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Properties;
using System.Windows.Controls;
using System.Windows.Data;

namespace TorriMex.Studio.Program.Forms.DataviewControlFieldsEditor
{
    class DataviewControlFieldsColumnBuilder : IColumnBuilder
    {
        public void BuildColumns(DataGrid mgDataGrid, System.Type rowType)
        {
            var variableColumnBuilder = new ReadOnlyColumnBuilder(new string[] { "Literal", "Name", "Attribute", "DataSource" });
            variableColumnBuilder.BuildColumns(mgDataGrid, rowType);

            // The binding writes back only when the cell loses focus, and input is capped at 30
            // characters.
            var valueColumn = new NumericTextColumn
            {
                Binding = new Binding("Data.Column") { UpdateSourceTrigger = UpdateSourceTrigger.LostFocus },
                MaxLength = 30,
            };
            valueColumn.Header = Resources.Column_s;
            mgDataGrid.Columns.Add(valueColumn);

        }
    }
}
