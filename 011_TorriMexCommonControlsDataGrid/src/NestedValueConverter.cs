/*
 * Two NestedValueConverter subclasses turn a simple value into a newly built object: a ColumnType
 * enum value becomes a matching column instance, and a string becomes a Binding that uses it as
 * its path.
 */
using System;
using TorriMex.Common.Controls.DataGrid.ColumnTypes;

namespace TorriMex.Common.Controls.DataGrid
{
	internal class ColumnNestedValueConverter : NestedValueConverter<ColumnType, DataGridTemplateBaseColumn>
	{
        /// <summary>
        /// Each call creates a new column, so repeated conversions of the same ColumnType never
        /// share an instance. A value with no case here, such as an undefined number cast to
        /// ColumnType, throws ArgumentOutOfRangeException.
        /// </summary>
        protected override DataGridTemplateBaseColumn Convert(ColumnType value)
		{
			switch (value)
			{
				case ColumnType.TextColumn: return new TextColumn();
				case ColumnType.AutoCompleteBoxColumn: return new AutoCompleteBoxColumn();
				case ColumnType.CheckBoxColumn: return new CheckBoxColumn();
				case ColumnType.ComboBoxColumn: return new ComboBoxColumn();
				case ColumnType.DateColumn: return new DateColumn();
				case ColumnType.DecimalTextColumn: return new DecimalTextColumn();
				case ColumnType.HyperlinkColumn: return new HyperlinkColumn();
				case ColumnType.ImageColumn: return new ImageColumn();
				case ColumnType.MaskedTextColumn: return new MaskedTextColumn();
				case ColumnType.NumericTextColumn: return new NumericTextColumn();
				case ColumnType.RegExTextColumn: return new RegExTextColumn();
				case ColumnType.TimeColumn: return new TimeColumn();
				case ColumnType.ZoomableTextBoxColumn: return new ZoomableTextBoxColumn();
				case ColumnType.ZoomableTextColumn: return new ZoomableTextColumn();
				case ColumnType.ZoomableComboBoxColumn: return new ZoomableComboBoxColumn();
				default: throw new ArgumentOutOfRangeException("value");
			}
		}
	}

	internal class BindingNestedValueConverter : NestedValueConverter<string, System.Windows.Data.Binding>
    {
        /// <summary>
        /// Like the column converter, this returns a new Binding on every call.
        /// </summary>
        protected override System.Windows.Data.Binding Convert(string value)
        {
            return new System.Windows.Data.Binding(value);
        }
    }
}
