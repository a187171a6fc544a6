/*
 * Displays ControlStyle values with its own texts only when the property list belongs to a Gui0
 * group control. Other lists fall back to the base localized enum text. No ConvertFrom override
 * exists, so parsing is left entirely to the base converter.
 */
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Control
{
    internal class ControlControlStyleConverter : LocalizationEnumConverter
    {
        private MagicPropListBase list;

        public ControlControlStyleConverter(System.Type type, IList partialList, MagicPropListBase list) : base(type, partialList)
        {
            this.list = list;
        }

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context,
                                  CultureInfo culture, object value,
                                  System.Type destinationType)
        {
            // The check is made on every call, so the same converter instance follows changes in
            // the list's state.
            if (list.IsGui0GroupControl())
                return ControlStyleToString(value);

            return base.ConvertTo(context, culture, value, destinationType);
        }

        private static string ControlStyleToString(object value)
        {
            if (value is ControlStyle)
            {
                if ((ControlStyle)value== ControlStyle.CS_2D)
                {
                    return Properties.Resources.TwoD_s;
                }
                // CS_2D gives the 2D text, CS_NO_BORDER gives the no-border text, and every other
                // ControlStyle gives the Windows text.
                return (ControlStyle)value== ControlStyle.CS_NO_BORDER ? Properties.Resources.NoBorder_s : Properties.Resources.Windows_s;
            }
            return "";
        }
    }
}
