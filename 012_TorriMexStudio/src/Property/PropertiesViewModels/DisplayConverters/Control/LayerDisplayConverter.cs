namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Control
{
    /// <summary>
    /// A control's layer, kept in a char: shown and typed as a number.
    /// </summary>
    public class LayerDisplayConverter : StringToCharacterConverter
    {
        public LayerDisplayConverter()
            : base(null)
        {
        }
    }
}
