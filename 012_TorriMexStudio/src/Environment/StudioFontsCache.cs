/*
 * Single shared cache, built on ResourcesCache, that turns FontItem settings into
 * System.Drawing.Font objects. GetInstance creates the one instance lazily, and CreateInstance
 * builds each Font from a FontItem.
 */
using System;
using System.Drawing;
using com.torrimex.util;

namespace TorriMex.Studio.Environment
{
    public class StudioFontsCache : ResourcesCache<FontItem, Font>
    {
        private static StudioFontsCache _instance;

        private StudioFontsCache()
        {
        }

        public static StudioFontsCache GetInstance()
        {
            if (_instance == null)
            {
                // Locking on the type and checking again inside the lock keeps two threads from
                // creating two instances.
                lock (typeof(StudioFontsCache))
                {
                    if (_instance == null)
                    {
                        _instance = new StudioFontsCache();
                    }
                }
            }
            return _instance;
        }

        protected override Font CreateInstance(FontItem font)
        {

            // Italic font
            FontStyle fontStyle = FontStyle.Regular;
            // Each flag that is set adds one style bit to Regular; for example, Italic and Bold
            // together give FontStyle.Italic | FontStyle.Bold.
            if (font.Italic)
            {
                fontStyle |= FontStyle.Italic;
            }
            // Strike font
            if (font.Strike)
            {
                fontStyle |= FontStyle.Strikeout;
            }
            // Underline font
            if (font.Underline)
            {
                fontStyle |= FontStyle.Underline;
            }
            // Bold font
            if (font.Bold)
            {
                fontStyle |= FontStyle.Bold;
            }

            // Any exception from the Font constructor, such as one for a size of zero or less,
            // falls back to an 8-point Microsoft Sans Serif.
            try
            {
                return new Font(font.Font, font.Size, fontStyle);
            }
            catch
            {
                //in case of failed initialization of the font
                return new Font("Microsoft Sans Serif", 8);
            }
        }
    }
}
