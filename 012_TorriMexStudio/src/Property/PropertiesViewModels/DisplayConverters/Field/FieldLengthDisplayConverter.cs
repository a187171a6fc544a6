namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Field
{
    /// <summary>
    /// A field's length, shown and typed as a number of the field's own property list.
    /// </summary>
    class FieldLengthDisplayConverter : Int64Converter
    {
        private MagicPropListBase list;

        public FieldLengthDisplayConverter(MagicPropListBase list)
        {
            this.list = list;
        }
    }
}
