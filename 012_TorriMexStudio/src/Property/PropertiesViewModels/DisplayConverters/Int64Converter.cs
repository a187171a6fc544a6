/*
 * Parses text to a long, treating blank text as 0 and reporting overflow as a validation error.
 */
using TorriMex.Studio.Bridge;

using System;
using System.ComponentModel;
using System.Globalization;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters
{
    class Int64Converter : System.ComponentModel.Int64Converter
    {
        public override object ConvertFrom( ITypeDescriptorContext context, CultureInfo culture, object value )
        {
            long result = 0;
            try
            {
                string _value = value.ToString();
                // Blank or whitespace text skips parsing and returns 0 instead of raising a format
                // error; overflow quotes the range 0 to long.MaxValue.
                if (!string.IsNullOrWhiteSpace(_value))
                {
                    result = Int64.Parse(_value);
                }
            }
            catch (OverflowException)
            {
                throw new PropertyValidationException(StudioDllWrapper.MESSAGE_CODE.ErrorOutOfRange, 0, long.MaxValue);
            }
            return result;
        }
	}
}
