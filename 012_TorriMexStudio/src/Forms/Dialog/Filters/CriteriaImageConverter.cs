/*
 * Supplies the icon shown beside each criteria entry in the filter list. Folders get the folder
 * image, component headers get the component image, and anything else, including null, gets null
 * so no image is shown.
 */
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Repositories.CRR;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace TorriMex.Studio.Forms.Dialog.Filters
{
    public class CriteriaImageConverter : IValueConverter
    {
        #region Methods

        #region Public Methods

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // A new BitmapImage is created on each call.
                if (value is Folder)
                {
                    return new BitmapImage(new Uri("pack://application:,,,/Torrimex.Studio;component/Resources/Folder.png"));
                }
                if (value is ComponentHeader)
                {
                    return new BitmapImage(new Uri("pack://application:,,,/Torrimex.Studio;component/Resources/CRR.png"));
                }
            }

            return null;
        }

        /// <summary>
        /// Only one-way binding is supported; converting an image back to a criteria object throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion

        #endregion Methods
    }
}
