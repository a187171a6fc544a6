using System;
using System.Windows;

namespace TorriMex.Studio.Utils.Converters
{
    /// <summary>
    /// Converter between an int cell value, such as a display index, and the text typed in its cell
    /// </summary>
    public class IntToStringConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value == null ? String.Empty : value.ToString();
        }

        /// <summary>
        /// Empty text is 0 (no value); text that is not a number is not converted, so the binding
        /// reports it as an error.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string text = value == null ? String.Empty : value.ToString().Trim();
            if (text.Length == 0)
            {
                return 0;
            }

            int result;
            if (Int32.TryParse(text, System.Globalization.NumberStyles.Integer, culture, out result))
            {
                return result;
            }
            return DependencyProperty.UnsetValue;
        }
    }
}
