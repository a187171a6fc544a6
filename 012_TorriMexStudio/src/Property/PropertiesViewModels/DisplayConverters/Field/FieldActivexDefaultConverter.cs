using System;
using System.ComponentModel;
using System.Globalization;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Field
{
    /// <summary>
    /// An ActiveX field's default value, kept as the engine gives it: shown as text, empty when
    /// there is none, and stored as the typed text.
    /// </summary>
    public class FieldActivexDefaultConverter : StringConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value == null)
                return String.Empty;
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
