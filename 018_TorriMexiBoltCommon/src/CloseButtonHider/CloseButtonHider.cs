using System;
using System.Windows;
using System.Windows.Interop;
using com.torrimex.win32;

namespace Torrimex.iBolt.Common.CloseButtonHider
{
    /// <summary>
    /// Hides and shows a window's title bar buttons by clearing and restoring WS_SYSMENU in its
    /// window style. The window must have a handle (be shown) when Hide or Show is called.
    /// </summary>
    public class SystemMenuController
    {
        private const int WS_SYSMENU = 0x80000;
        private readonly Window window;

        public SystemMenuController(Window window)
        {
            this.window = window;
        }

        public void Hide()
        {
            SetSystemMenu(false);
        }

        public void Show()
        {
            SetSystemMenu(true);
        }

        private void SetSystemMenu(bool visible)
        {
            IntPtr hwnd = new WindowInteropHelper(window).Handle;
            if (hwnd == IntPtr.Zero)
                return;
            int style = NativeWindowCommon.GetWindowLong(hwnd, NativeWindowCommon.GWL_STYLE);
            style = visible ? style | WS_SYSMENU : style & ~WS_SYSMENU;
            NativeWindowCommon.SetWindowLong(hwnd, NativeWindowCommon.GWL_STYLE, style);
        }
    }

    /// <summary>
    /// Hides a window's close button (HideCloseButtonBehaiviour); the window's system menu goes
    /// with it.
    /// </summary>
    public class CloseButtonHider : SystemMenuController
    {
        public CloseButtonHider(Window window) : base(window)
        {
        }
    }
}
