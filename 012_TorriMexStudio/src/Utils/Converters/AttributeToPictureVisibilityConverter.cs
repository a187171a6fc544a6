/*
 * Maps a storage attribute type to a boolean for one-way bindings, and conversion back is not
 * supported.
 */
using com.torrimex.util;
using System;
using System.Windows.Data;

namespace TorriMex.Studio.Utils.Converters
{
    class AttributeToPictureVisibilityConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value, or any value that is not a StorageAttributeType, skips the switch and
            // reaches the final return, which yields true.
            if (value != null && value is StorageAttributeType)
            {
                switch ((StorageAttributeType)value)
                {
                    // These seven storage types yield true, and any other enum member reaches the
                    // default branch and yields false.
                    case StorageAttributeType.ALPHA:
                    case StorageAttributeType.BLOB:
                    case StorageAttributeType.DATE:
                    case StorageAttributeType.NUMERIC:
                    case StorageAttributeType.UNICODE:
                    case StorageAttributeType.BLOB_VECTOR:
                    case StorageAttributeType.TIME:
                        {
                            return true;
                        }
                    default:
                        return false;
                }
            }
            return true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }


    }
}
