/*
 * Maps between the keys and values of DataTypeHelper.Instance.DataTypeDictionary for a WPF
 * binding. Convert finds the key that matches the bound string and returns its value, and
 * ConvertBack finds the value and returns its key. Both compare case-insensitively, take the first
 * match in the dictionary's enumeration order, and return null when nothing matches.
 */
namespace Torrimex.iBolt.Common.DataTypes
{
    #region Using Directives

    using System;
    using System.Globalization;
    using System.Windows.Data;

    #endregion

    public class DataTypeConverter: IValueConverter
    {
        #region Public Methods and Operators

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            foreach (var item in DataTypeHelper.Instance.DataTypeDictionary)
            {
                // A non-string value makes the cast throw InvalidCastException. A null value
                // matches no key, so the whole dictionary is scanned and null is returned.
                if (item.Key.Equals((string) value, StringComparison.OrdinalIgnoreCase))
                {
                    return item.Value;
                }
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            foreach (var item in DataTypeHelper.Instance.DataTypeDictionary)
            {
                // If two entries hold values that differ only in case, the key of the first one
                // enumerated is returned.
                if (item.Value.Equals((string) value, StringComparison.OrdinalIgnoreCase))
                {
                    return item.Key;
                }
            }

            return null;
        }

        #endregion
    }
}
