using System;
using System.Globalization;

namespace com.torrimex.util
{
    /// <summary>
    /// Tells the double-byte locales apart: Japanese and Korean input get special handling in the
    /// runtime (mouse wheel scrolling, IME). The default language is the current UI culture's.
    /// </summary>
    public static class UtilStrByteMode
    {
        private static readonly String _defaultLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;

        /// <summary>True when the default language is Japanese.</summary>
        public static bool isLocaleDefLangJPN()
        {
            return _defaultLanguage == "ja";
        }

        /// <summary>True when the default language is Korean.</summary>
        public static bool isLocaleDefLangKOR()
        {
            return _defaultLanguage == "ko";
        }
    }
}
