namespace Torrimex.iBolt.Common
{
    /// <summary>
    /// Enum for dialog box close reason
    /// </summary>
    public enum DialogCloseResult
    {
        /// <summary>
        /// Unknown is first, so it is zero and the default value of an unset field.
        /// </summary>
        Unknown,
        Cancel,
        OK,
        Selected,
        Refresh,
        Reset,
        No,
        CancelButtonClicked
    }
}
