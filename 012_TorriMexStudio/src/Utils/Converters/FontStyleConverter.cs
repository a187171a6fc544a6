using System;
using System.Windows;

namespace TorriMex.Studio.Utils.Converters
{
    /// <summary>
    /// Converter of FontStyle
    /// </summary>
    public class FontStyleConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Convert the italic mask to italic font style
        /// </summary>
        /// <param name="value">mask of flags currently FontAttributes</param>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return ((com.torrimex.util.FontAttributes)value).HasFlag(com.torrimex.util.FontAttributes.FONT_ITALIC) ? FontStyles.Italic : FontStyles.Normal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
