using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using com.torrimex.util;
using log4net;

namespace com.torrimex.controls.utils
{
   /// <summary>
   /// Helpers of the controls: font metrics and resolution of a window, keys sent to a window,
   /// and the environment settings that change how controls are drawn.
   /// </summary>
   public static class Utils
   {
      private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

      const int WM_KEYDOWN = 0x0100;
      const int WM_KEYUP = 0x0101;
      const string AVERAGE_WIDTH_SAMPLE = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";

      /// <summary>edits on the classic theme are drawn flat</summary>
      public static bool SpecialFlatEditOnClassicTheme { get; set; }

      /// <summary>radio buttons keep the spacing of version 9</summary>
      public static bool SpecialRadioSpacingV9Compatibility { get; set; }

      [DllImport("user32.dll")]
      static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

      /// <summary>
      /// posts a key press (key down, and key up when keyUp) to the window
      /// </summary>
      public static void SendKey(IntPtr hwnd, int key, bool keyUp)
      {
         try
         {
            PostMessage(hwnd, WM_KEYDOWN, (IntPtr)key, IntPtr.Zero);
            if (keyUp)
               PostMessage(hwnd, WM_KEYUP, (IntPtr)key, (IntPtr)unchecked((int)0xC0000001));
         }
         catch (Exception ex)
         {
            // no user32 (e.g. under Mono): the key is not sent
            log.Warn("key " + key + " could not be sent", ex);
         }
      }

      /// <summary>
      /// the font of an MgFont (face, size in points, attributes)
      /// </summary>
      public static Font MgFontToFont(MgFont mgFont)
      {
         FontStyle style = FontStyle.Regular;
         if ((mgFont.Style & FontAttributes.FONT_BOLD) != 0)
            style |= FontStyle.Bold;
         if ((mgFont.Style & FontAttributes.FONT_ITALIC) != 0)
            style |= FontStyle.Italic;
         if ((mgFont.Style & FontAttributes.FONT_UNDERLINE) != 0)
            style |= FontStyle.Underline;
         if ((mgFont.Style & FontAttributes.FONT_STRIKE) != 0)
            style |= FontStyle.Strikeout;
         return new Font(mgFont.TypeFace, Math.Max(1, mgFont.Size), style, GraphicsUnit.Point, (byte)mgFont.CharSet);
      }

      /// <summary>
      /// average character width (X) and height (Y) in pixels of the font on the control
      /// </summary>
      public static PointF GetFontMetricsByMgFont(Control control, MgFont mgFont)
      {
         using (Font font = MgFontToFont(mgFont))
         using (Graphics graphics = control.CreateGraphics())
         {
            Size size = TextRenderer.MeasureText(graphics, AVERAGE_WIDTH_SAMPLE, font, Size.Empty, TextFormatFlags.NoPadding);
            return new PointF((float)size.Width / AVERAGE_WIDTH_SAMPLE.Length, font.GetHeight(graphics));
         }
      }

      /// <summary>
      /// the colour the device of graphics shows for color
      /// </summary>
      public static Color GetNearestColor(Graphics graphics, Color color)
      {
         return color.A == 0 ? color : graphics.GetNearestColor(color);
      }

      /// <summary>
      /// dots per inch of the control's display (X and Y)
      /// </summary>
      public static Point GetResolution(Control control)
      {
         using (Graphics graphics = control.CreateGraphics())
            return new Point((int)Math.Round(graphics.DpiX), (int)Math.Round(graphics.DpiY));
      }
   }
}
