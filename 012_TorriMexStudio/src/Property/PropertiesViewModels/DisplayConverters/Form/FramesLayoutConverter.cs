/*
 * Gives the localized caption for a frame layout value as read-only text. Centered splits show
 * only the direction. Off-center splits show the direction plus a side in "{0} + {1}" form.
 */
using System.ComponentModel;
using System.Globalization;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Form
{
    internal class FramesLayoutConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type sourceType)
        {
            return false;
        }

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context,
                                          CultureInfo culture, object value, System.Type destinationType)
        {
            const string FORMAT = "{0} + {1}";

            // The value must be a boxed ushort; it is unboxed and then cast to the enum.
            FrameLayoutTypes layoutType = (FrameLayoutTypes)(ushort)value;

            switch (layoutType)
            {
                case FrameLayoutTypes.HorizSplitCenter:
                    return Properties.Resources.Horizontal_s;
                case FrameLayoutTypes.VerticalSplitCenter:
                    return Properties.Resources.Vertical_s;
                case FrameLayoutTypes.HorizSplitRight:
                    // A horizontal split weighted right is worded as Horizontal + Bottom, and one
                    // weighted left as Horizontal + Top.
                    return string.Format(FORMAT, Properties.Resources.Horizontal_s, Properties.Resources.Bottom_s);
                case FrameLayoutTypes.HorizSplitLeft:
                    return string.Format(FORMAT, Properties.Resources.Horizontal_s, Properties.Resources.Top_s);
                case FrameLayoutTypes.VerticalSplitLeft:
                    return string.Format(FORMAT, Properties.Resources.Vertical_s, Properties.Resources.Left_s);
                case FrameLayoutTypes.VerticalSplitRight:
                    return string.Format(FORMAT, Properties.Resources.Vertical_s, Properties.Resources.Right_s);
                default:
                    // Any layout value not listed shows as an empty string.
                    return string.Empty;
            }
        }
    }
}
