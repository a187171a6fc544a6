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
         get { return LogFont.lfOrientation; }
      }

      public FontDescription(Font font)
      {
         Font = font ?? SystemFonts.DefaultFont;
         NativeWindowCommon.LOGFONT logFont = new NativeWindowCommon.LOGFONT();
         logFont.lfFaceName = Font.Name;
         // a negative height is the character height in pixels (points at 96 dpi)
         logFont.lfHeight = -(int)Math.Round(Font.SizeInPoints * 96f / 72f);
         logFont.lfWeight = Font.Bold ? 700 : 400;
         logFont.lfItalic = (byte)(Font.Italic ? 1 : 0);
         logFont.lfUnderline = (byte)(Font.Underline ? 1 : 0);
         logFont.lfStrikeOut = (byte)(Font.Strikeout ? 1 : 0);
         logFont.lfCharSet = Font.GdiCharSet;
         LogFont = logFont;
      }

      public FontDescription(NativeWindowCommon.LOGFONT logFont)
      {
         LogFont = logFont;
         FontStyle style = (logFont.lfWeight >= 700 ? FontStyle.Bold : FontStyle.Regular) |
                           (logFont.lfItalic != 0 ? FontStyle.Italic : FontStyle.Regular) |
                           (logFont.lfUnderline != 0 ? FontStyle.Underline : FontStyle.Regular) |
                           (logFont.lfStrikeOut != 0 ? FontStyle.Strikeout : FontStyle.Regular);
         float size = logFont.lfHeight != 0 ? Math.Abs(logFont.lfHeight) * 72f / 96f : SystemFonts.DefaultFont.SizeInPoints;
         // a face that is not installed falls back to the default face in the same size and style
         Font = new Font(string.IsNullOrEmpty(logFont.lfFaceName) ? SystemFonts.DefaultFont.Name : logFont.lfFaceName,
                         size, style, GraphicsUnit.Point, logFont.lfCharSet);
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
