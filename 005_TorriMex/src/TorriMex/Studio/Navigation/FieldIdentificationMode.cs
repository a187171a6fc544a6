namespace TorriMex.Studio.Navigation
{
    /// <summary>
    /// How the navigation dialog identifies the field to go to; each mode has its own
    /// IFieldNavigationFactory.
    /// </summary>
    public enum FieldIdentificationMode
    {
        ByColumnNumber,
        ByDataValidationId,
        ByPropertyValidationId,
        NavigateToPropertyGrid,
        NavigateToControlByIsn
    }
}
