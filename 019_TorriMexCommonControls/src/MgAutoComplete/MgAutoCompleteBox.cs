namespace TorriMex.Common.Controls.MgAutoComplete
{
    /// <summary>
    /// The auto-complete box of the studio's forms.
    /// </summary>
    public class MgAutoCompleteBox : AutoCompleteBox.AutoCompleteBox
    {
    }
}
