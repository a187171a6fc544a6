/*
 * Holds process-wide language flags that callers set. From those flags and the current culture it
 * derives whether double-byte East Asian handling applies and which default proportional or
 * fixed-width font name to use.
 */
namespace TorriMex.Common.Utils
{
    using System.Globalization;

    public static class CommonEnvironment
    {
        public static bool IsJapanese { get; set; }

        public static bool IsChinese { get; set; }

        public static bool IsKorean { get; set; }

        /// <summary>
        /// Is Japanese, Chinese or Korean
        /// </summary>
        public static bool IsDBCSLanguage
        {
            get { return CommonEnvironment.IsJapanese || CommonEnvironment.IsChinese || CommonEnvironment.IsKorean; }
        }

        public static bool IsSimplifiedChinese
        {
            get
            {
                // Simplified Chinese requires both IsChinese and a current culture LCID of 2052 or
                // 4100. With IsChinese set, any other LCID counts as Traditional.
                return (CommonEnvironment.IsChinese &&
                        (System.Globalization.CultureInfo.CurrentCulture.LCID == 2052 ||
                         System.Globalization.CultureInfo.CurrentCulture.LCID == 4100));
            }
        }

        public static bool IsTraditionalChinese
        {
            get { return (CommonEnvironment.IsChinese && !CommonEnvironment.IsSimplifiedChinese); }
        }


        /// <summary>
        /// Flags are checked Japanese first, then Chinese, so Japanese wins if several are set.
        /// Korean has no branch of its own and gets the Western fonts. Example: IsChinese true,
        /// LCID 2052 and proportional false gives NSimSun.
        /// </summary>
        public static string GetDefaultFontName(bool proportional = true)
        {
            if (proportional)
            {
                if (IsJapanese) return "Meiryo"; //for Japanese
                if (IsChinese)
                {
                    if (IsSimplifiedChinese) return "Microsoft YaHei"; //for Simplified Chinese
                    else return "Microsoft JhengHei"; //for Traditional Chinese
                }
                else return "Segoe UI"; //for West and Korean
            }
            else
            {
                if (IsJapanese) return "MS Gothic"; //for Japanese
                if (IsChinese)
                {
                    if (IsSimplifiedChinese) return "NSimSun";
                    else
                    {
                        return "MingLiU";
                    }
                }
                return "Consolas";
            }

        }
    }
}
