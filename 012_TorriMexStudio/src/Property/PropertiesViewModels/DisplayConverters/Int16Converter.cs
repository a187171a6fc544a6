/*
 * Parses text to a short and turns overflow into a validation error quoting 0 to short.MaxValue;
 * other parse failures, such as blank text, reach the caller unchanged.
 */
using TorriMex.Studio.Bridge;

using System;
using System.ComponentModel;
using System.Globalization;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters
{
    class Int16Converter : System.ComponentModel.Int16Converter
    {
        public override object ConvertFrom( ITypeDescriptorContext context, CultureInfo culture, object value )
        {
			short result = 0;
            try
            {				
				result = Int16.Parse(value.ToString());
			}
            catch (OverflowException)
            {
                throw new PropertyValidationException( StudioDllWrapper.MESSAGE_CODE.ErrorOutOfRange, 0, short.MaxValue );
            }
            return result;
        }
	}
}
