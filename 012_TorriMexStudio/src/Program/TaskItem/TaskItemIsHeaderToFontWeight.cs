/*
 * Binding converter that turns a header flag into a font weight: true gives bold, and false gives
 * the default FontWeight value.
 */
using System;
using System.Windows;
using System.Windows.Data;


namespace TorriMex.Studio.Program.TaskItem
{
    class TaskItemIsHeaderToFontWeight : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value is cast straight to bool, so the bound source must supply a boolean and
            // not null.
            bool vIsHeader = (bool)value;
            FontWeight fontWeight = new FontWeight();
            if (vIsHeader)
            {
                fontWeight = (FontWeight)new FontWeightConverter().ConvertFromString("Bold");
            }
            return fontWeight;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion

    }
}
