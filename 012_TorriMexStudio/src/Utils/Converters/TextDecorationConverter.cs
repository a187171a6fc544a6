/*
 * One-way converter from a FontAttributes flag mask to the WPF text decorations that draw it.
 * Strike and underline are tested separately, so a mask with both yields both decorations and a
 * mask with neither yields an empty collection. Other flags are ignored, and ConvertBack is not
 * supported.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace TorriMex.Studio.Utils.Converters
{
    /// <summary>
    /// Converter of TextDecoration
    /// </summary>

    public class TextDecorationConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Convert the underline mask to underline text decoration
        /// </summary>
        /// <param name="value">mask of flags currently FontAttributes</param>

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            // value must be a boxed FontAttributes; any other type fails the unboxing cast.
            com.torrimex.util.FontAttributes fontAttributes = (com.torrimex.util.FontAttributes)value;
            TextDecorationCollection textDecorationCollection = new TextDecorationCollection();

            if (fontAttributes.HasFlag(com.torrimex.util.FontAttributes.FONT_ATTR_STRIKE))
                textDecorationCollection.Add(TextDecorations.Strikethrough);

            if (fontAttributes.HasFlag(com.torrimex.util.FontAttributes.FONT_ATTR_UNDERLINE))
                textDecorationCollection.Add(TextDecorations.Underline);

            return textDecorationCollection;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
