using com.torrimex.util;
using System;
using System.Windows.Media.Imaging;

namespace TorriMex.Studio.Program.MobilePreview.Utils
{
    /// <summary>
    /// A converter for mapping OSType enum to their respective system images for Android and iOS.
    /// </summary>
    public class OSTypeToImageConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// These images are loaded once when the type is first used and shared by every conversion.
        /// </summary>
        private static readonly System.Windows.Media.Imaging.BitmapImage androidImage = new BitmapImage(new Uri("pack://application:,,,/Torrimex.Studio;component/Resources/Android.png"));
        private static readonly System.Windows.Media.Imaging.BitmapImage iosImage = new BitmapImage(new Uri("pack://application:,,,/Torrimex.Studio;component/Resources/ios.png"));
        /// <summary>
        /// An empty bitmap is returned for null or unknown values, so bindings always get an image
        /// object.
        /// </summary>
        private static readonly System.Windows.Media.Imaging.BitmapImage defaultImage = new BitmapImage();

        /// <summary>
        /// Converts OSType value to its corresponding image path.
        /// </summary>
        /// <param name="value">The OSType value to convert.</param>
        /// <param name="targetType">The target data type.</param>
        /// <param name="parameter">Optional parameter.</param>
        /// <param name="culture">The culture to use.</param>
        /// <returns>An image for the corresponding OSType value.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // A non-null value that is not an OSType throws InvalidCastException here.
                OSType os = (OSType)value;
                switch (os)
                {
                    case OSType.ANDROID: 
                        return androidImage;
                    case OSType.IOS:     
                        return iosImage;
                    default:
                        return defaultImage;
                }
            }
            else
            {
                return defaultImage;
            }
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The binding is one-way only, so converting back always throws.
            throw new NotSupportedException();
        }
    }
}
