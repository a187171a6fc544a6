using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Data;
using System.Globalization;

namespace TorriMex.Common.Controls.DataGrid.Converters {
  /// <summary>
  /// Evaluates a list of bool radio values and returns the first bool
  /// value that resolves to 'true'. If no matching value can be found
  /// evaluates all result values to be 'false';
  /// </summary>
  internal class PriorityBooleanConverter : IMultiValueConverter {
    /// <summary>
    /// The priority is true unless the parameter is the bool false or a string that parses to
    /// false; unparseable strings count as true. Example: values {false, true} give true with
    /// priority true, and false with "False". With no match, including an empty array or all
    /// non-bool values, the result is the opposite of the priority.
    /// </summary>
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
      bool priorityValue = true;
      string priorityText = parameter as string;

      if (priorityText != null) {
        if (!bool.TryParse(priorityText, out priorityValue))
          priorityValue = true;
      } else if (parameter is bool) {
        priorityValue = (bool)parameter;
      }

      foreach (object value in values) {
        if (value is bool && (bool)value == priorityValue) {
          return priorityValue;
        }
      }
      return !priorityValue;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
      throw new NotImplementedException();
    }
  }
}
