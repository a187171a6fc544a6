/*
 * Shows the display attribute of a field's property list as localized enum text, ignoring the
 * value the grid passes in.
 */
using System.Globalization;
using TorriMex.Studio.DataSource;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Field
{
    internal class FieldAttributeConverter : System.ComponentModel.TypeConverter
    {
        private TorriMex.Studio.DataElement.IPropertyListContainer container;

        public FieldAttributeConverter(TorriMex.Studio.DataElement.IPropertyListContainer container)
        {
            this.container = container;
        }

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context,
                                         System.Globalization.CultureInfo culture, object value,
                                         System.Type destinationType)
        {
            // The attribute comes from the container on every call, so the displayed text tracks
            // the current field state.
            StorageAttributeType sType = container.PropList.GetDisplayAttribute();
            // A fresh LocalizationEnumConverter for StorageAttributeType is built each time to
            // produce the localized name.
            LocalizationEnumConverter converter = new LocalizationEnumConverter(typeof(StorageAttributeType));
            return converter.ConvertToString(sType);
        }
    }
}
