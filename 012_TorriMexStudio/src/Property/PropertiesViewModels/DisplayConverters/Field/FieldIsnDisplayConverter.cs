using System;
using System.ComponentModel;
using System.Globalization;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Field
{
    /// <summary>
    /// A field kept by its isn is shown and typed as its 1-based position among the data source's
    /// fields; 0 means no field.
    /// </summary>
    public class FieldIsnDisplayConverter : TypeConverter
    {
        private DataElementCollection fields;

        public FieldIsnDisplayConverter(DataElementCollection fields)
        {
            this.fields = fields;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                string text = ((string)value).Trim();
                int displayIndex = text.Length == 0 ? 0 : Int32.Parse(text);
                ErrorUtils.PropertyCheckRangeValidation(displayIndex, 0, fields.Items.Count, Properties.Resources.Field_s.ToLower());
                return (long)fields.DisplayIdx2Isn(displayIndex);
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && !(value is string))
            {
                int isn = Convert.ToInt32(value);
                return (isn == 0 ? 0 : fields.Isn2DisplayIdx(isn)).ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
