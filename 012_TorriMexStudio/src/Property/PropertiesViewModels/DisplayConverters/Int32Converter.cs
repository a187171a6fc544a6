/*
 * Parses the value's text to an int and reports overflow as a validation error.
 */
using TorriMex.Studio.Bridge;

using System;
using System.ComponentModel;
using System.Globalization;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters
{
    class Int32Converter : System.ComponentModel.Int32Converter
    {
        public override object ConvertFrom( ITypeDescriptorContext context, CultureInfo culture, object value )
        {
			int result = 0;
            try
            {
				// Overflow, for example "3000000000", is reported with the range 0 to
				// int.MaxValue; format errors pass through to the caller.
				result = Int32.Parse(value.ToString());
			}
            catch (OverflowException)
            {
                throw new PropertyValidationException( StudioDllWrapper.MESSAGE_CODE.ErrorOutOfRange, 0, int.MaxValue );
            }
            return result;
        }
	}
}
