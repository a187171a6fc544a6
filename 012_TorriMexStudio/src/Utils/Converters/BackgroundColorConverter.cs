/*
 * Turns a color-table number into a SolidColorBrush for a background, reading the entry from the
 * studio's shared color selection list. Only one-way conversion is supported.
 */
using TorriMex.Studio.Environment;
using com.torrimex.unipaas.management;
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace TorriMex.Studio.Utils.Converters
{
    public class BackgroundColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // The bound number is 1-based: a value of 1 reads Items[0] and a value of 5 reads
                // Items[4].
                var u = StudioEnvironment.ApplicationColorItemCollection.ColorSelectionManager.Items[(int)value - 1] as ColorItem;
                var backgroundColorValue = u.BackgroundColor;
                Color backgroundColor;
                // Transparent is tested first, so an entry flagged as both transparent and system
                // renders transparent. System entries resolve the stored value as a system color,
                // and all others resolve it as a user-defined color.
                if (u.Attribute.HasFlag(ColorUtils.ColorAttributes.BackgroundTransparent))
                {
                    backgroundColor = Colors.Transparent;
                }
                else if (u.Attribute.HasFlag(ColorUtils.ColorAttributes.BackgroundSystem))
                {
                    backgroundColor = ColorUtils.GetSystemColor(backgroundColorValue);
                }
                else
                {
                    backgroundColor = ColorUtils.GetUserDefinedColor(backgroundColorValue);
                }

                return new SolidColorBrush(backgroundColor);
            }
            // A null binding value gives no brush.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, 
            System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
