using System;

namespace TorriMex.Studio.Utils.Converters
{
    /// <summary>
    ///     Converter between a font's orientation, kept in tenths of a degree, and the degrees
    ///     offered by the orientation choices
    /// </summary>
    public class FontOrientationConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        ///     Converts orientation value to degrees
        /// </summary>
        /// <param name="value">orientation value</param>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (int)value / 10;
        }

        /// <summary>
        ///     Converts the chosen degrees back to an orientation value
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return System.Convert.ToInt32(value) * 10;
        }
    }
}
