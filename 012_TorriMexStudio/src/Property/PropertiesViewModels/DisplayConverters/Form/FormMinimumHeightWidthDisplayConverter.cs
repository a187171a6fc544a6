/*
 * Wraps the form coordinate converter for minimum height and width values and narrows parsed input
 * to a 16-bit integer.
 */
using System.ComponentModel;
using System.Globalization;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Form
{
    class FormMinimumHeightWidthDisplayConverter : FormCoordinateDisplayConverter
    {
        public FormMinimumHeightWidthDisplayConverter(com.torrimex.util.Axis axis, MagicPropListBase list) : base(axis, list)
        {
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // The base result must be a boxed long, because unboxing to any other type throws; the
            // long is then narrowed to short.
            return (short)(long)base.ConvertFrom(context, culture, value);
        }

    }
}
