/*
 * Decides whether a long-text tooltip may show. It measures the element in values[1] with
 * unlimited space and returns false when the width in values[0] exceeds the element's desired
 * width. It returns true otherwise, or when no element is supplied.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace TorriMex.Common.Controls.DataGrid.Converters {
  public class LongTextToolTipVisibilityConverter : IMultiValueConverter {
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
      if (values[1] != DependencyProperty.UnsetValue && values[1] is FrameworkElement) {
        FrameworkElement element = (values[1] as FrameworkElement);
        // Infinite space gives the untrimmed width the content wants.
        element.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
        if ((double)values[0] > element.DesiredSize.Width)
          return false;
        else
          return true;
      }
      return true;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
      throw new NotImplementedException();
    }
  }

}
