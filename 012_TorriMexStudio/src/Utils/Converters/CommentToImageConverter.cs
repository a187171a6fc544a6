/*
 * Chooses between two packaged icons depending on whether a comment string has text, for one-way
 * display bindings.
 */
using com.torrimex.util;
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace TorriMex.Studio.Utils.Converters
{
    public class CommentToImageConverter : IValueConverter
    {
        /// <summary>
        /// Holds the image from the latest Convert call, and each call replaces it with a newly
        /// loaded bitmap.
        /// </summary>
        public BitmapImage image;
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null and empty strings both pick the not-available icon, and any other text,
            // including whitespace, picks the available one.
            if (!String.IsNullOrEmpty((String)value))
            {
                this.image = new BitmapImage(new Uri(@"pack://application:,,,/Torrimex.Studio;component/Resources/CommentAvailable.png"));
            }
            else
            {
                this.image = new BitmapImage(new Uri(@"pack://application:,,,/Torrimex.Studio;component/Resources/CommentNotAvailable.png"));
            }
            return image;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
}
