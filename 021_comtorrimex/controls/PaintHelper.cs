using System;
using System.Drawing;
using System.Windows.Forms;
using com.torrimex.win32;

namespace com.torrimex.controls
{
   /// <summary>
   /// Unit conversions of painting.
   /// </summary>
   public static class PaintHelper
   {
      const int TWIPS_PER_INCH = 1440;

      /// <summary>
      /// the height of the LOGFONT as a font size in twips (CHARFORMAT's yHeight), at the
      /// resolution of the control's display
      /// </summary>
      public static int LogFontHeightToFontSize(NativeWindowCommon.LOGFONT logFont, Control control)
      {
         float dpiY;
         using (Graphics graphics = control.CreateGraphics())
            dpiY = graphics.DpiY;
         return (int)Math.Round(Math.Abs(logFont.lfHeight) * TWIPS_PER_INCH / dpiY);
      }
   }
}
