namespace TorriMex.Common.Controls.DataGrid.ColumnTypes
{
    /// <summary>
    /// Represents the available types of predefined drived column types in Data Grid
    /// </summary>
    public enum ColumnType
    {
        /// <summary>
        /// Lists the predefined derived columns; the three Zoomable members are the column kinds
        /// that offer a zoom popup.
        /// </summary>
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
