using System;

namespace com.torrimex.util
{
    /// <summary>
    /// Font style bits; the Studio sets and clears them with | and &amp; ~ and reads them with
    /// HasFlag, so each is a bit of its own. Zero is a plain font.
    /// </summary>
    [Flags]
    public enum FontAttributes
    {
        FONT_BOLD = 1,
        FONT_ITALIC = 2,
        FONT_UNDERLINE = 4,
        FONT_STRIKE = 8,
        FONT_ATTR_UNDERLINE = FONT_UNDERLINE,
        FONT_ATTR_STRIKE = FONT_STRIKE,
    }
}
