/*
 * Renders a ShapeTypes flag combination as the list of its set member names, for read-only
 * display.
 */
using System.ComponentModel;
using System.Globalization;
using System;
using System.Text;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Control
{
    public class ControlStaticTypeConveter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return false;
        }
        

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, CultureInfo culture,
                                      object value, Type destinationType)
        {
            StringBuilder sb = new StringBuilder();
          
            if(value!=null)
            {
                // The value is unboxed as ushort first, so it must arrive as a boxed ushort.
                ShapeTypes shapeType = (ShapeTypes)(ushort)value;

                foreach (ShapeTypes val in Enum.GetValues(typeof(ShapeTypes)))
                {
                    // Members are visited in enum value order. A multi-bit member is listed only
                    // when all of its bits are set.
                    if (shapeType.HasFlag(val))
                    {
                        sb.Append(Enum.GetName(typeof(ShapeTypes), val));
                        sb.Append(" ,");
                    }
                }
            }

            // Each name is followed by " ,". For flags A and B the text "A ,B ," loses only its
            // final comma, giving "A ,B ". Null input gives an empty string.
            return sb.ToString().TrimEnd(',');
        }
    }
}
