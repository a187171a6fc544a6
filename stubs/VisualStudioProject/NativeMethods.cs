// Stand-in for the Visual Studio project framework: the Win32 calls and message ranges that a
// property page hosted by the shell's property frame uses.
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.OLE.Interop;

namespace Microsoft.VisualStudio.Project
{
    internal static class NativeMethods
    {
        public const uint WM_KEYFIRST = 0x0100;
        public const uint WM_KEYLAST = 0x0109;
        public const uint WM_MOUSEFIRST = 0x0200;
        public const uint WM_MOUSELAST = 0x020E;

        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern IntPtr SetParent(IntPtr hWnd, IntPtr hWndParent);

        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsDialogMessageA(IntPtr hDlg, ref MSG msg);
    }
}
