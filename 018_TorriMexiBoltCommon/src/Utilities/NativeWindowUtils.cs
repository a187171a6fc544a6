using com.torrimex.win32;
using System;

namespace Torrimex.iBolt.Common.Utilities
{
    /// <summary>
    /// Posts a key press and release to a window; both messages are queued, so the call returns
    /// before the window handles them.
    /// </summary>
    public static class NativeWindowUtils
    {
        public static void SendKey(IntPtr hwnd, int keyCode, bool extended)
        {
            uint lScanCode;
            uint lParam;

            // properties of the specified key
            lScanCode = NativeWindowCommon.MapVirtualKey((uint)keyCode, 0);

            // build parameteres for the key event function 
            lParam = (1 | (lScanCode << 16));
            // Bit 24 of lParam marks an extended key; the low word is a repeat count of 1 and bits
            // 16-23 hold the scan code.
            if (extended)
            {
                lParam |= 0x1000000; // extended key flag
            }

            // key messages
            NativeWindowCommon.PostMessage(hwnd, NativeWindowCommon.WM_KEYDOWN, keyCode, (int)lParam);
            NativeWindowCommon.PostMessage(hwnd, NativeWindowCommon.WM_KEYUP, keyCode, (int)lParam);
        }
    }
}
