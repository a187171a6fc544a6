/*
 * Binding converter that turns a bool into its opposite, one way only.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace TorriMex.Common.Utils.Converters
{
    public class BooleanNegationConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value that is null or not a bool makes this cast throw.
            return !((bool) value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Throws, so only one-way bindings can use it.
            throw new NotImplementedException();
        }

        #endregion
    }
}
