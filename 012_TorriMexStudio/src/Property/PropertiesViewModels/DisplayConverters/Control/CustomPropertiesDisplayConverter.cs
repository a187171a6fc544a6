/*
 * Shows a custom-properties list as just its count text. Any other value gives "0", and parsing
 * text back is refused.
 */
using System.ComponentModel;
using System.Globalization;
using System;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Control
{
    internal class CustomPropertiesDisplayConverter : TypeConverter
    {
        /// <summary>
        /// Shown when the value is not a CustomPropertiesList, null included.
        /// </summary>
        private static readonly int DEFAULT_USER_PROPERTIES_COUNT = 0;
      
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return false;
        }

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, CultureInfo culture,
                                         object value, Type destinationType)
        {
            if (value is Program.CustomProperties.CustomPropertiesList)
                return ((Program.CustomProperties.CustomPropertiesList)value).CountToString();
            else
                return DEFAULT_USER_PROPERTIES_COUNT.ToString();
        }
    }
}
