namespace TorriMex.Studio.Forms
{
    /// <summary>
    /// Orders (ids) of the standard buttons of a dialog's button row. On the right side a higher
    /// order stands further right, so Cancel stays the rightmost button, as in
    /// DialogContentProviderBase.
    /// </summary>
    public enum DialogButtons
    {
        Select = int.MaxValue - 2,
        Cancel = int.MaxValue - 1,
    }
}
