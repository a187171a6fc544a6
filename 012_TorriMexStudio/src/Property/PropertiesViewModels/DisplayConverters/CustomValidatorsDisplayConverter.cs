/*
 * Shows a custom-validators property as a count string. A CustomValidatorsList formats its own
 * count, and any other value, null included, shows the default validator count. Conversion from
 * other types is refused.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using TorriMex.Studio.Program.CustomValidators;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters
{
    class CustomValidatorsDisplayConverter : TypeConverter
    {
	    /// <summary>
	    /// Computed once when the class is initialised and shared by every instance, so a later
	    /// change to the default count is not picked up.
	    /// </summary>
	    static readonly int defaultCustomValidatorsCount = CustomValidatorsUtil.GetDefaultCustomValidatorsCount();

	    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return false;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value is CustomValidatorsList)
            {
                return ((CustomValidatorsList)value).CountToString();
            }
            return defaultCustomValidatorsCount.ToString();
        }
    }
}
