/*
 * Turns an item index into an expanded-view title. A negative index yields the general title;
 * otherwise the one-based number is appended, so index 0 gives the expression title followed by 1.
 * The value must be a boxed int.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using TorriMex.Studio.Properties;

namespace Studio.VSIntegration.Expressions
{
  internal class ExpandedViewTitleConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      int actualItem = (int)value;

      if (actualItem < 0)
      {
        return Resources.ExpandedView_s;
      }

      return Resources.ExpandedViewOfExpression_s + (actualItem + 1);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}
