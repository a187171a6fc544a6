using System;
using System.ComponentModel;
using System.Globalization;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters
{
    /// <summary>
    /// Small numbers that the engine keeps in a char (line width, layer, visible lines, choice
    /// columns) are shown and typed as numbers. A negative number or one above char's range
    /// throws OverflowException, which ValidationDisplayConverter reports as "only positive
    /// values accepted".
    /// </summary>
    public class StringToCharacterConverter : TypeConverter
    {
        protected MagicPropListBase list;

        public StringToCharacterConverter(MagicPropListBase list)
        {
            this.list = list;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // Blank text counts as 0; text that is no number throws FormatException.
                string text = ((string)value).Trim();
                int number = text.Length == 0 ? 0 : Int32.Parse(text, culture ?? CultureInfo.CurrentCulture);
                return checked((char)number);
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is char)
                return ((int)(char)value).ToString(culture ?? CultureInfo.CurrentCulture);
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    /// A control's line width, kept in a char: shown and typed as a number.
    /// </summary>
    public class LineWidthDisplayConverter : StringToCharacterConverter
    {
        public LineWidthDisplayConverter(MagicPropListBase list)
            : base(list)
        {
        }
    }
}
