/*
 * Builds the thumbnail pack URI from the bound value's text plus ".bmp"; ConvertBack returns its
 * input unchanged.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace TorriMex.Studio.Program.FrameSets.Converters
{
    /// <summary>
    /// Maps a layout name to its thumbnail path in the TorriMex.Studio assembly resources.
    /// </summary>
    public class ImagePathConveter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            // For example, "HorizSplitLeft" becomes ".../Resources/HorizSplitLeft.bmp"; a null
            // value throws here.
            string s =  "pack://application:,,,/TorriMex.Studio;component/Resources/" + value.ToString() + ".bmp";

            // Constructing the Uri rejects a malformed string before it is returned as text.
            Uri uri = new Uri(s);
            return uri.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
        #endregion
    }
}
