using System;
using System.Windows.Data;
using System.Globalization;

namespace TorriMex.Common.Controls.DataGrid.Converters {
  /// <summary>
  /// The class itself doesn't know how to convert values, however it utilizes a convert functionality
  /// of a converter object passed in constructor (the reversed converter). The functionality is exactly
  /// the same as of the converter passed, however the Convert and ConvertBack methods are swapped.
  /// I.e. new_converter.Convert() => reversedConverter.ConvertBack() and new_converter.ConvertBack() =>
  /// reversedConverter.Convert().
  /// </summary>
  /// <remarks>
  /// The class can be helpful when a ValueConverter needs to be reverted (Convert <=> ConvertBack).
  /// </remarks>
  public class ReversingConverter : IValueConverter {
    #region Constructor(s)
    public ReversingConverter(IValueConverter reversedConverter) {
      this.reversedConverter = reversedConverter;
    }
    #endregion

    #region IValueConverter Members
    /// <summary>
    /// targetType and parameter pass through unchanged, so the reversed converter's ConvertBack
    /// must accept the type this binding targets.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
      return reversedConverter.ConvertBack(value, targetType, parameter, culture);
    }

    /// <summary>
    /// Mirror of Convert: the forward direction of the reversed converter serves this converter's
    /// ConvertBack, with the same arguments.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
      return reversedConverter.Convert(value, targetType, parameter, culture);
    }
    #endregion

    #region Private Fields
    IValueConverter reversedConverter;
    #endregion
  }

}
