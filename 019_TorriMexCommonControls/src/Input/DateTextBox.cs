namespace TorriMex.Common.Controls.Input
{
    /// <summary>
    /// Masked text box for a date of two-digit day and month and four-digit year.
    /// </summary>
    public class DateTextBox : MaskedTextBox
    {
        static DateTextBox()
        {
            OverrideMask<DateTextBox>("00/00/0000");
        }
    }
}
