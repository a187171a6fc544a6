/*
 * Converts a frame layout name into a grid row index: Horiz layouts map to row 0 and Vertical
 * layouts to row 1.
 */
using System;
using System.Windows.Data;
using com.torrimex.util;
using System.Windows;

namespace TorriMex.Studio.Program.FrameSets.Converters
{
    public class RowIndexConveter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Parsing ignores case. Together with ColumIndexConveter, each of the six layouts gets
            // its own cell across rows 0–1 and columns 0–2; for example, HorizSplitRight maps to
            // row 0, column 2.
            FrameLayoutTypes type = (FrameLayoutTypes)Enum.Parse(typeof(FrameLayoutTypes), value.ToString(), true);
            switch (type)
            {
                case FrameLayoutTypes.HorizSplitLeft:
                case FrameLayoutTypes.HorizSplitCenter:
                case FrameLayoutTypes.HorizSplitRight:
                    return 0;
                case FrameLayoutTypes.VerticalSplitLeft:
                case FrameLayoutTypes.VerticalSplitCenter:
                case FrameLayoutTypes.VerticalSplitRight:
                    return 1;
            }
            // Members outside these six return the input unchanged.
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
