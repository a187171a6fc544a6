using System;
using System.Windows;
using System.Windows.Data;
using System.Runtime;
using System.Globalization;
using System.Windows.Controls;

namespace TorriMex.Studio.Program 
{
    /// <summary>
    ///  ModeAndValueToVisibility multi value converter. 
    ///  if the mode is false, the value will be return.
    ///  otherwise the opposite of Show local
    ///  
    /// </summary>
	public class ModeAndValueToVisibility : IMultiValueConverter 
    {

        #region IMultiValueConverter Members

        /// <summary>
		/// Convert list of value and return the visibility according to the values,
		/// </summary>
		/// <param name="values"> values[0] = (mode is external) values[1] = ShowLocal value</param>
		/// <param name="targetType"> BoolToVisibilityConverter</param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) 
		{
			var retVal = Visibility.Visible;

		    // An optional third value of false hides the element before the other values are
		    // checked.
		    if ((values.Length > 2) && values[2] is bool && !((bool)values[2]))
		    {
                return Visibility.Hidden;    
		    }

		    // A ShowLocal of true always shows the element, whatever the mode.
		    if ((values[1] is bool) && (bool)values[1])
			{
				return Visibility.Visible;
			}

		    // With an external mode the element is hidden; a non-bool mode leaves it visible.
		    if (values[0] is bool)
		    {
		        retVal = (bool) values[0] ? Visibility.Hidden : Visibility.Visible;
		    }

		    return retVal;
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
