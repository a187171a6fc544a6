/*
 * Builds a new data grid column object for a given ColumnType value, as the Convert override of
 * the generic NestedValueConverter base. Each call creates a fresh instance, so two results never
 * share one column object.
 */
using System;

namespace TorriMex.Common.Controls.DataGrid
{
    class ColumnNestedValueConverter : NestedValueConverter<ColumnType, DataGridTemplateBaseColumn>
    {
        protected override DataGridTemplateBaseColumn Convert(ColumnType value)
        {
            switch (value)
            {
                case ColumnType.TextColumn:
                    return new TextColumn();
                case ColumnType.AutoCompleteBoxColumn:
                    return new AutoCompleteBoxColumn();
                case ColumnType.CheckBoxColumn:
                    return new CheckBoxColumn();
                case ColumnType.ComboBoxColumn:
                    return new ComboBoxColumn();
                case ColumnType.DateColumn:
                    return new DateColumn();
                case ColumnType.DecimalTextColumn:
                    return new DecimalTextColumn();
                case ColumnType.HyperlinkColumn:
                    return new HyperlinkColumn();
                case ColumnType.ImageColumn:
                    return new ImageColumn();
                case ColumnType.MaskedTextColumn:
                    return new MaskedTextColumn();
                case ColumnType.NumericTextColumn:
                    return new NumericTextColumn();
                case ColumnType.RegExTextColumn:
                    return new RegExTextColumn();
                case ColumnType.TimeColumn:
                    return new TimeColumn();
                case ColumnType.ZoomableTextBoxColumn:
                    return new ZoomableTextBoxColumn();
                case ColumnType.ZoomableTextColumn:
                    return new ZoomableTextColumn();
                case ColumnType.ZoomableComboBoxColumn:
                    return new ZoomableComboBoxColumn();
                default:
                    // All fifteen named ColumnType members have a case above, so this is reached
                    // only by an undefined value such as (ColumnType)15. Adding a member to
                    // ColumnType without a case here makes conversion throw.
                    throw new ArgumentOutOfRangeException("value");
            }
        }
    }
}
