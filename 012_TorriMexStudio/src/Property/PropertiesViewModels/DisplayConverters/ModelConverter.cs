using System;
using System.ComponentModel;
using System.Globalization;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters
{
    /// <summary>
    /// Shows a model property (MgModel) as the display index of its model, and turns a typed
    /// display index back into an MgModel. Blank text gives index 0, no model.
    /// </summary>
    public class ModelConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                int displayIndex = 0;
                if (!String.IsNullOrWhiteSpace((string)value) && !Int32.TryParse((string)value, out displayIndex))
                    throw new PropertyValidationException(StudioDllWrapper.MESSAGE_CODE.ErrorInvalidtype, Properties.Resources.Model_s);

                var model = new MgModel(displayIndex);
                ErrorUtils.PropertyCheckRangeValidation(displayIndex, 0, model.GetModelReference().MaxDisplayIndex, Properties.Resources.Model_s.ToLower());
                return model;
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // No model shows as "0", as the other reference converters show an empty key.
                var model = value as MgModel;
                return model == null ? "0" : model.DisplayIndex.ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
