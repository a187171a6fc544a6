namespace TorriMex.Common.Controls.DataGrid
{
    /// <summary>
    /// Each member indicates what the control should focus on when input
    /// is required.Computed by the view that receives focus.
    /// </summary>
    public enum FocusTimerOptions
    {
        /// <summary>
        /// None means no focus target is requested; the view that receives focus picks the member.
        /// </summary>
        None, FocusOnExpander, FocusOnEditHeader, FocusOnTextBoxInCell
    }
}
