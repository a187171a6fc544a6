namespace TorriMex.Common.Controls.DataGrid
{
    /// <summary>
    /// Options for calling SetFocusTimer method of items controller.
    /// </summary>
    public enum FocusTimerOptions
    {
        /// <summary>
        /// do nothing.
        /// </summary>
        None,
        /// <summary>
        /// Finds the custom expander and sets the focus on it
        /// </summary>
        FocusOnExpander,
        /// <summary>
        /// Sets the focus on edit header checkbox (currently unsupported)
        /// </summary>
        FocusOnEditHeader,
        /// <summary>
        /// Sets the focus on editing text box.
        /// </summary>
        FocusOnTextBoxInCell
    }
}
