using System;
using System.Windows;

namespace TorriMex.Studio.Utils.Converters
{
    /// <summary>
    /// Converter of FontWeight
    /// </summary>
    public class FontWeightConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Convert the bold mask to bold font weight
        /// </summary>
        /// <param name="value">mask of flags currently FontAttributes</param>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return ((com.torrimex.util.FontAttributes)value).HasFlag(com.torrimex.util.FontAttributes.FONT_BOLD) ? FontWeights.Bold : FontWeights.Normal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
