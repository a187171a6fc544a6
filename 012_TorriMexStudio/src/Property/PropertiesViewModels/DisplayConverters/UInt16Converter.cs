/*
 * Parses text to an unsigned 16-bit value, and blank text gives 0.
 */
using TorriMex.Studio.Bridge;

using System;
using System.ComponentModel;
using System.Globalization;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters
{
    class UInt16Converter : System.ComponentModel.UInt16Converter
    {
        public override object ConvertFrom( ITypeDescriptorContext context, CultureInfo culture, object value )
        {
            ushort result = 0;
            try
            {
				if (!string.IsNullOrWhiteSpace(value.ToString()))
				{
					// Overflow becomes a validation error quoting 0 to ushort.MaxValue; this
					// covers text such as "70000", and negative numbers such as "-5" overflow too.
					result = ushort.Parse(value.ToString());
				}
			}
            catch (OverflowException)
            {
                throw new PropertyValidationException( StudioDllWrapper.MESSAGE_CODE.ErrorOutOfRange, 0, ushort.MaxValue );
            }
            return result;
        }
	}
}
