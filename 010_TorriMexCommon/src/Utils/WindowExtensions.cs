/*
 * Extension method that hides a WPF window's minimize button by changing its native window style
 * through user32 calls. It reads the style value, clears one bit and writes the value back.
 */
using System;
using System.Windows.Interop;

namespace TorriMex.Common.Utils
{
   public static class WindowExtensions
   {
      // from winuser.h
      private const int GWL_STYLE      = -16;
      /// <summary>
      /// Bit cleared from the GWL_STYLE value.
      /// </summary>
      private const int WS_MINIZEBOX   = 0x00020000;

      /// <summary>
      /// Sets the window attribute.
      /// </summary>
      #pragma warning disable CS1591, CA1050
      [System.Runtime.InteropServices.DllImport("user32.dll")]
      internal static extern int SetWindowLong(IntPtr hwnd, int index, int value);

      [System.Runtime.InteropServices.DllImport("user32.dll")]
      internal static extern int GetWindowLong(IntPtr hwnd, int index);
      #pragma warning restore CS1591, CA1050

      /// <summary>
      /// Hide minimize button.
      /// </summary>
      internal static void HideMinimizeButton(this System.Windows.Window window) {
         // The handle is IntPtr.Zero until the native window exists, so call this after the window
         // is created.
         IntPtr hwnd = new WindowInteropHelper(window).Handle;
         // Reading and then masking keeps every other style bit as it was.
         var value = GetWindowLong(hwnd, GWL_STYLE) & ~WS_MINIZEBOX;
         SetWindowLong(hwnd, GWL_STYLE, value);
      }

   }
}
