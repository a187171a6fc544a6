/*
 * Coordinate converter for help windows. It chooses the environment's constant x or y factor by
 * axis and routes both directions through the base class's scaled overloads, so parsing, rounding,
 * range checks and three-decimal display apply with that factor.
 */
using TorriMex.Studio.Environment;
using TorriMex.Studio.Utils;
using System;
using System.ComponentModel;
using System.Globalization;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Help
{

    internal class HelpCoordinateDisplayConverter : CoordinateDisplayConverter
    {
        public HelpCoordinateDisplayConverter(MagicPropListBase list, Axis axis)
            : base(list, axis)
        {        
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
           // The factor is read on every call, not cached when the converter is built.
           var factor = (axis == Axis.Horizontal) ? StudioEnvironment.ENV_cst_x_factor : StudioEnvironment.ENV_cst_y_factor;

            return base.ConvertFrom(context, culture, value, factor);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
            Type destinationType)
        {
            var factor = (axis == Axis.Horizontal) ? StudioEnvironment.ENV_cst_x_factor : StudioEnvironment.ENV_cst_y_factor;

            return base.ConvertTo(context, culture, value, destinationType, factor);
        }
    }
    
}
