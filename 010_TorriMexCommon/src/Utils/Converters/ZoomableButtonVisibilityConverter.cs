using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace TorriMex.Studio.Utils.Converters
{
    /// <summary>
    /// Shows the zoom button of a grid cell while its row is selected or under the mouse, unless
    /// the grid is read-only. Values: the row's IsSelected, the row's IsMouseOver and the grid's
    /// IsReadOnly.
    /// </summary>
    public class ZoomableButtonVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            bool isSelected = values.Length > 0 && values[0] is bool && (bool)values[0];
            bool isMouseOver = values.Length > 1 && values[1] is bool && (bool)values[1];
            bool isReadOnly = values.Length > 2 && values[2] is bool && (bool)values[2];

            return (isSelected || isMouseOver) && !isReadOnly ? Visibility.Visible : Visibility.Hidden;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
