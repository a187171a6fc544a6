/*
 * Names the fifteen column kinds. ColumnNestedValueConverter maps each one to the column class of
 * the same name.
 */
namespace TorriMex.Common.Controls.DataGrid
{
    public enum ColumnType
    {
        TextColumn,
        AutoCompleteBoxColumn,
        CheckBoxColumn,
        ComboBoxColumn,
        DateColumn,
        DecimalTextColumn,
        HyperlinkColumn,
        ImageColumn,
        MaskedTextColumn,
        NumericTextColumn,
        RegExTextColumn,
        TimeColumn,
        ZoomableTextBoxColumn,
        ZoomableTextColumn,
        ZoomableComboBoxColumn
    }
}
