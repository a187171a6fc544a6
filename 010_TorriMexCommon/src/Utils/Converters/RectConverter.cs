/*
 * Builds a Rect from bound numbers: two values give a size at the origin and four give x, y, width
 * and height. Any other input gives an empty Rect.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace TorriMex.Common.Utils.Converters
{
    public class RectConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (AreAllDouble(values))
            {
                // Example: (30, 40) gives Rect(0,0,30,40), and (5, 6, 30, 40) gives a 30 by 40
                // rect at (5,6). Rect throws on a negative width or height.
                switch (values.Length)
                {
                    case 2: return new Rect(0, 0, (double)values[0], (double)values[1]);
                    case 4: return new Rect((double)values[0], (double)values[1], (double)values[2], (double)values[3]);
                    default: break;
                }
            }
            return new Rect(0, 0, 0, 0);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A null, a non-double, NaN or infinity among the values rejects the whole set and leads
        /// to the empty fallback.
        /// </summary>
        private bool AreAllDouble(object[] values)
        {
            foreach (object value in values)
            {
                if (value is double == false)
                    return false;
                if (double.IsNaN((double)value))
                    return false;
                if (double.IsInfinity((double)value))
                    return false;

            }
            return true;
        }
    }
}
