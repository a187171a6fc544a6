/*
 * Binding converter that hides a bound value while multi-selection mode is on. The delegate passed
 * in is queried on every conversion: when it returns true the result is an empty string, otherwise
 * the value passes through unchanged. ConvertBack is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Studio.VSIntegration.Expressions
{
  internal class ExpandedViewConverter : IValueConverter
  {
    private Func<bool> isInMultiSelectionMode;

    public ExpandedViewConverter(Func<bool> isInMultiSelectionMode)
    {
      this.isInMultiSelectionMode = isInMultiSelectionMode;
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (isInMultiSelectionMode())
      {
        return "";
      }

      return value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}
