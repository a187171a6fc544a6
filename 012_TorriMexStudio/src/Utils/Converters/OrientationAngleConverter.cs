using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace TorriMex.Studio.Utils.Converters
{
    /// <summary>
    ///     Converter of orientation angle values
    /// </summary>
    public class OrientationAngleConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        ///     Converts orientaion value to angle value
        /// </summary>
        /// <param name="value">orientation value</param>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Integer division truncates toward zero before the sign flips. For example, 450 gives
            // -45, 455 also gives -45, and -300 gives 30.
            return ((int)value / 10) * -1;
        }


        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
