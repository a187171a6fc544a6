/*
 * Translates BorderType values to localized texts for the control property grid and back. Both
 * GetString and ConvertTo use BorderTypeToString, and ConvertFrom uses the inverse
 * StringToBorderType. The two private methods must list the same members with the same resource
 * strings, otherwise a value picked in the editor will not survive the round trip.
 */
using System.ComponentModel;
using System.Globalization;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Control
{
    internal class ControlBorderStyleDisplayConverter : LocalizationEnumConverter
    {
        public ControlBorderStyleDisplayConverter(System.Type type) : base(type)
        {
        }

        public override string GetString(CultureInfo culture, object value)
        {
            return BorderTypeToString(value);
        }

        //This method must be override because EnumControlInfo navigator calls it to extract the valid list of values according to the type.
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return StringToBorderType(value);
        }

        //This convert from the value stored in dictionary to the way it displayed at control editor 
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, System.Type destinationType)
        {
            return BorderTypeToString(value);
        }

        /// <summary>
        /// Three members have texts: BT_2D, BT_3D and BT_NO_BORDER.
        /// </summary>
        private static string BorderTypeToString(object value)
        {
            if (value is BorderType)
            {
                BorderType type = (BorderType)value;
                if (type == BorderType.BT_2D)
                {
                    return Properties.Resources.BorderType_2D_s;
                }
                else if (type == BorderType.BT_3D)
                {
                    // BT_3D is presented with the sunken 3D wording.
                    return Properties.Resources.BorderType_3DSunken_s;
                }
                else if (type == BorderType.BT_NO_BORDER)
                    return Properties.Resources.BorderType_NoBorder_s;
            }
            // Reached for non-BorderType input, null, and any member not handled above.
            return "";
        }

        /// <summary>
        /// Compares the incoming string exactly against each resource text, so the text must come
        /// from the same resource culture as the display.
        /// </summary>
        private static object StringToBorderType(object value)
        {
            if (value is string)
            {
                if (value.Equals(Properties.Resources.BorderType_2D_s))
                {
                    return BorderType.BT_2D;
                }
                else if (value.Equals(Properties.Resources.BorderType_3DSunken_s))
                {
                    return BorderType.BT_3D;
                }
                else if (value.Equals(Properties.Resources.BorderType_NoBorder_s))
                {
                    return BorderType.BT_NO_BORDER;
                }
            }
            // Unmatched text or non-string input gives null rather than an exception.
            return null;
        }
    }
}
