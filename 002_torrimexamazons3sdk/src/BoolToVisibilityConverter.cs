/*
 * Converts a bool to the string "Visible" or "Hidden" for WPF bindings, and converts back by
 * comparing strings.
 */
using System;
using System.Windows.Data;

namespace torrimex.amazons3.sdk
{
    public class BoolToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((bool)value)
            {
                return "Visible";
            }
            else
                return "Hidden";
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only the exact string "Visible" gives true; null or any other string gives false.
            return (string)value == "Visible";
        }
    }
}
