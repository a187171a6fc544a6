using System;
using System.Drawing;
using com.torrimex.win32;

namespace Controls.com.torrimex.support
{
   /// <summary>
   /// A font together with the LOGFONT it was made from, so that its orientation (escapement)
   /// survives; controls paint their text through it.
   /// </summary>
   public class FontDescription
   {
      public Font Font { get; private set; }

      public NativeWindowCommon.LOGFONT LogFont { get; private set; }

      /// <summary>orientation of the text in tenths of a degree</summary>
      public int Orientation
      {
         get { return LogFont != null ? LogFont.lfOrientation : 0; }
      }

      public FontDescription(Font font)
      {
         Font = font;
         LogFont = new NativeWindowCommon.LOGFONT();
         if (font != null)
            font.ToLogFont(LogFont);
      }

      public FontDescription(NativeWindowCommon.LOGFONT logFont)
      {
         LogFont = logFont;
         try
         {
            Font = Font.FromLogFont(logFont);
         }
         catch (ArgumentException)
         {
            // a face GDI+ can't use (no TrueType): the size and style are kept on the default face
            float size = logFont.lfHeight != 0 ? Math.Abs(logFont.lfHeight) * 72f / 96f : SystemFonts.DefaultFont.Size;
            FontStyle style = (logFont.lfWeight >= 700 ? FontStyle.Bold : FontStyle.Regular) |
                              (logFont.lfItalic != 0 ? FontStyle.Italic : FontStyle.Regular) |
                              (logFont.lfUnderline != 0 ? FontStyle.Underline : FontStyle.Regular) |
                              (logFont.lfStrikeOut != 0 ? FontStyle.Strikeout : FontStyle.Regular);
            Font = new Font(SystemFonts.DefaultFont.FontFamily, size, style);
         }
      }
   }

   /// <summary>
   /// A control whose text is painted with a FontDescription.
   /// </summary>
   public interface IFontDescriptionProperty
   {
      FontDescription FontDescription { get; set; }
   }

   /// <summary>
   /// A control whose text can be turned (orientation in tenths of a degree).
   /// </summary>
   public interface IFontOrientation
   {
      int FontOrientation { get; set; }
   }
}
