using System;
using System.Windows;
using System.Windows.Data;

namespace TorriMex.Studio.Program
{
    /// <summary>
    ///  ModeAndValueToVisibility multi value converter. 
    ///  if the mode is false, the value will be return.
    ///  otherwise the opposite of Show local
    ///  
    /// </summary>
    public class ModeAndDataToRemarkVisibility : IMultiValueConverter
    {
        #region IMultiValueConverter Members

		/// <summary>
		/// Convert list of value and return the visibility according to the values,
		/// </summary>
        /// <param name="values">values[0] = Remark is not null and values[1] = DisplayRemark</param>
		/// <param name="targetType"> BoolToVisibilityConverter</param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Visible only when both values are true booleans; any other value, including null or
            // a missing binding value, hides the remark.
            if ((values[1] is bool) && (bool)values[1] && (values[0] is bool) && (bool)values[0])
            {
                return Visibility.Visible;
            }

            return Visibility.Hidden;
        }

        /// <summary>
        ///  Not implemented
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
