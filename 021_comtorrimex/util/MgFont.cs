using System;

namespace com.torrimex.util
{
    /// <summary>
    /// A font of the font table: its entry, face, size, style bits, orientation and character set.
    /// </summary>
    public class MgFont
    {
        public MgFont(int index, String typeFace, int size, FontAttributes style, int orientation, int charSet)
        {
            EntryID = index;
            TypeFace = typeFace;
            Size = size;
            Style = style;
            Orientation = orientation;
            CharSet = charSet;
        }

        /// <summary>The font's entry in the font table (0 for a font that has none).</summary>
        public int EntryID { get; private set; }

        public String TypeFace { get; private set; }

        /// <summary>Size in points.</summary>
        public int Size { get; private set; }

        public FontAttributes Style { get; private set; }

        /// <summary>Angle of the text in tenths of a degree.</summary>
        public int Orientation { get; private set; }

        public int CharSet { get; private set; }
    }
}
