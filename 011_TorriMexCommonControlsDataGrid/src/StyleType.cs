namespace TorriMex.Common.Controls.DataGrid
{
    /// <summary>
    /// Represents the different style type/keys that can be attached to a grid data cell or to a
    /// header.
    /// </summary>
    /// <remarks> The StyleType enum constitutes the way for the developer to attach a specific
    /// style to a cell (this way to choose from the style types defined in the styles file).
    /// In addition it can be used by objects which want to recognize the cell's type (e.g
    /// the management of the grid lines). </remarks>
    public enum StyleType
    {
        /// <summary>
        /// Members are style keys looked up in the styles file, and code that recognises cell
        /// kinds, such as grid line handling, also reads them, so renaming a member breaks both.
        /// </summary>
        AutoCompleteBox,
        TextBlock,
        TextBox,
        ComboBox,
        CheckBox,
        DateTextBox,
        DecimalTextBox,
        Hyperlink,
        Image,
        MaskedTextBox,
        RegExTextBox,
        NumericTextBox,
        TimeTextBox
    }
}
