/*
 * Displays a type-library property as its name. ConvertTo gives an empty string for null and a
 * TypeLibInfo's Name, and hands other values to the base TypeConverter. Converting back from a
 * value is not supported, and ShowsDefaultValue reports true for every instance.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters
{
    public class TypelibDisplayConverter : TypeConverter, IDefaultValueShown
    {
        public TypelibDisplayConverter()
        {
        }

        public bool ShowsDefaultValue
        {
            get { return true; }
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(TypeLibInfo))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Always throws, with this converter's ToString text in the message, whatever
            // CanConvertFrom reported for the source type.
            throw new NotImplementedException("TypelibDisplayConverter was not implemented for presenter " + this);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Null becomes an empty string here instead of going to the base converter.
            if (value == null)
            {
                return "";
            }
            var l = value as TypeLibInfo;
            if (l != null)
            {
                return l.Name;
            }
            // Values that are neither null nor a TypeLibInfo fall back to the standard
            // TypeConverter behaviour for the requested destination type.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
