/*
 * Replaces platform newlines with a surrogate marker on the way to the view and restores them on
 * the way back, so the stored text keeps its line breaks while the shown text has none.
 */
using TorriMex.Common;
using System;
using System.Windows.Data;

namespace TorriMex.Studio.Utils.Converters
{
    public class RemoveNewLineCharactersConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var str = (string)value;
            // Null and empty strings pass through unchanged in both directions.
            if (String.IsNullOrEmpty(str))
            {
                return str;
            }
            return str.Replace(System.Environment.NewLine, Constants.NewLineSurrogate);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var str = (string)value;
            if (String.IsNullOrEmpty(str))
            {
                return str;
            }
            return str.Replace(Constants.NewLineSurrogate, System.Environment.NewLine);
        }
    }
}
