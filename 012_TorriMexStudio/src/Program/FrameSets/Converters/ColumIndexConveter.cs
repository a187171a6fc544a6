/*
 * Converts a frame layout name into a grid column index: center layouts map to 0, left layouts to
 * 1 and right layouts to 2.
 */
using System;
using System.Windows.Data;
using com.torrimex.util;
using System.Windows;

namespace TorriMex.Studio.Program.FrameSets.Converters
{
    public class ColumIndexConveter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Parsing ignores case, so "verticalsplitleft" gives VerticalSplitLeft and then column
            // 1. A null value or a name that is not a member makes this throw.
            FrameLayoutTypes type = (FrameLayoutTypes)Enum.Parse(typeof(FrameLayoutTypes), value.ToString(), true);
            switch (type)
            {
                case FrameLayoutTypes.HorizSplitCenter:
                case FrameLayoutTypes.VerticalSplitCenter:
                    return 0;
                case FrameLayoutTypes.HorizSplitLeft:
                case FrameLayoutTypes.VerticalSplitLeft:
                    return 1;
                case FrameLayoutTypes.HorizSplitRight:
                case FrameLayoutTypes.VerticalSplitRight:
                    return 2;
            }
            // Any other FrameLayoutTypes member returns the input unchanged.
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // ConvertBack hands the value back unchanged.
            return value;
        }
    }
}
