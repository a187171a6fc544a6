/*
 * Converts a font wrapper's face name into a WPF FontFamily for display, replacing symbol fonts
 * with Segoe UI so the text renders as readable letters.
 */
using TorriMex.Studio.Forms.Dialog.Font;
using System;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;

 namespace TorriMex.Studio.Utils.Converters
{
    internal class FontFamilyToNonSymbolicFontFamilyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var fontFamiluWrapper = value as LogFontWrapper;
            var fontFamily = new FontFamily(fontFamiluWrapper.LogFontFaceName);

            return IsSymbol(fontFamily) ? new FontFamily("Segoe UI") : fontFamily;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A family counts as a symbol font when its first typeface is flagged Symbol, or when no
        /// glyph typeface can be obtained at all, which also sends it to the fallback.
        /// </summary>
        private bool IsSymbol(FontFamily fontFamily)
        {
            var tmpGlyph = GetFirstGlpyhTypeface(fontFamily);
            return tmpGlyph == null ? true : tmpGlyph.Symbol;
        }

        private GlyphTypeface GetFirstGlpyhTypeface(FontFamily fontFamily)
        {
            GlyphTypeface glyphTypeface;
            // Only the first typeface of the family is inspected; the boolean result of
            // TryGetGlyphTypeface is ignored, so a failed lookup simply leaves null.
            fontFamily.GetTypefaces().First().TryGetGlyphTypeface(out glyphTypeface);
            return glyphTypeface;
        }
    }
}
