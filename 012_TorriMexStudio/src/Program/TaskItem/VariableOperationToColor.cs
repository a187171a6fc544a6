/*
 * Binding converter that ignores its input and always returns a black brush. Converting back hands
 * the value through unchanged.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Program.TaskItem
{
    class VariableOperationToColor : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Brushes.Black;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            return (value);
        }

        #endregion
    }
}
