/*
 * Turns the name of a system icon, passed as the converter parameter, into a WPF bitmap so XAML
 * can show standard message box icons; it converts one way only.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
namespace Torrimex.iBolt.Common.Controls.Windows
{
    [ValueConversion(typeof(string), typeof(BitmapSource))]
    public class MessageBoxIconConverter : IValueConverter
    {
        public object Convert(object value, Type type, object parameter, CultureInfo culture)
        {
            // The bound value is not used; parameter must name a public static property of
            // SystemIcons, such as Warning.
            return Imaging.CreateBitmapSourceFromHIcon(
                ((Icon)typeof(SystemIcons).GetProperty(parameter.ToString(), BindingFlags.Static | BindingFlags.Public).GetValue(null, null)).Handle,
                Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());
        }
        public object ConvertBack(object value, Type type, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
