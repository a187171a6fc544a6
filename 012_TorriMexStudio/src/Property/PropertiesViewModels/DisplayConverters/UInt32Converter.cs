/*
 * Parses text to a 32-bit unsigned value and reports overflow as a validation error.
 */
using TorriMex.Studio.Bridge;

using System;
using System.ComponentModel;
using System.Globalization;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters
{
    class UInt32Converter : System.ComponentModel.UInt32Converter
    {
        public override object ConvertFrom( ITypeDescriptorContext context, CultureInfo culture, object value )
        {
			// The parsed uint is stored in a ulong, so callers receive a boxed ulong; overflow,
			// for example "5000000000", quotes 0 to uint.MaxValue.
			ulong result = 0;
            try
            {
				result = UInt32.Parse(value.ToString());
			}
            catch (OverflowException)
            {
                throw new PropertyValidationException( StudioDllWrapper.MESSAGE_CODE.ErrorOutOfRange, 0, uint.MaxValue );
            }
            return result;
        }
    }
}
