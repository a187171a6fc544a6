/*
 * Drives the host main window through Win32 calls: hiding, showing, removing it from the taskbar,
 * raising whichever dialog is current, and replacing its window procedure. Static flags and
 * handles, set by other code, record which dialogs are open, and CurrentWindowHwnd picks one
 * handle from them in a fixed priority. Subclassing is two steps. SubclassVSMainWindow installs a
 * temporary procedure that swallows non-client activate, non-client paint and size messages.
 * ReSubclassVSMainWindow then installs a procedure that turns close, minimize and WM_COPYDATA into
 * calls to HideMainWindow. Both pass every other message to the original procedure saved in
 * OrigWndProc.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections.Generic;
using System.Windows.Interop;
using System.Reflection;
using log4net;
using TorriMex.Common.Forms;
using TorriMex.Studio.Utils;


namespace TorriMex.Studio.Project {
    using System.Windows.Forms;
    using com.torrimex.win32;

    public sealed class MainWindowHelper {

        // type definitions
        #region types definitions

        public delegate bool HideMainWindowDelegate();

        #endregion

        // Fields
        #region Fields

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Created lazily by Instance.
        /// </summary>
        private static MainWindowHelper instance = null;
        /// <summary>
        /// The main window's original procedure, saved on the first subclass. Both replacement
        /// procedures forward unhandled messages to it.
        /// </summary>
        private IntPtr OrigWndProc = IntPtr.Zero;
        public delegate int HybridWndProc(IntPtr hwnd, uint msg, uint wParam, int lParam);
        /// <summary>
        /// Keeping the delegate in a field stops the garbage collector from freeing it while
        /// Windows still calls through its function pointer.
        /// </summary>
        private HybridWndProc proc;

        #endregion

        // Constructors
        #region Constructors

        private MainWindowHelper() {
        }

        #endregion

        // Properties
        #region Properties

        static public HybridSendMessage HybridSendMessage { get; set; }
        static public IntPtr MainWindowHwnd { get { return (IntPtr)ProjectManager.VsMainWindow; } }
        static public bool OldStudioDialogIsOpened { get; set; }
        /// <summary>
        /// Priority order: the code editor dialog, then the current WPF DialogWindow, then the
        /// integration dialog, and finally the main window.
        /// </summary>
        static public IntPtr CurrentWindowHwnd
        {
            get
            {
                if (CodeEditorDialogHandle != IntPtr.Zero)
                {
                    return CodeEditorDialogHandle;
                }
                else if (DialogWindow.Current != null)
                {
                    return new WindowInteropHelper(DialogWindow.Current).Handle;
                }
                else if (IsIntegrationDialogOpended)
                {
                    return HWNDIntegrationDialogOpended;
                }

                return MainWindowHwnd;
            }
        }
        static public bool IsMessageBoxOpended { get; set; }
        static public bool IsPropertiesDialogOpended { get; set; }
        static public bool IsControlHtmlWindowOpened { get; set; }

        static public IntPtr CodeEditorDialogHandle { get; set; }
        /// <summary>
        /// An integration dialog counts as open whenever a nonzero handle is stored for it.
        /// </summary>
        static public bool IsIntegrationDialogOpended
        {
            get
            {
                return (HWNDIntegrationDialogOpended != IntPtr.Zero);
            }
        }
        static public IntPtr HWNDIntegrationDialogOpended { get; set; }

        /// <summary>
        /// True if any single dialog flag or handle shows a dialog open.
        /// </summary>
        static public bool IsDialogWindowOpended => OldStudioDialogIsOpened || IsIntegrationDialogOpended || IsMessageBoxOpended || DialogWindow.Current != null || CodeEditorDialogHandle != IntPtr.Zero || IsPropertiesDialogOpended || IsControlHtmlWindowOpened;

        #endregion

        // Properties
        #region Singleton

        public static MainWindowHelper Instance {
            // Double-checked locking: the second null test inside the lock stops two threads from
            // each creating an instance.
            get {
                if(instance == null) {
                    lock(typeof(MainWindowHelper)) {
                        if(instance == null) {
                            instance = new MainWindowHelper();
                        }
                    }
                }

                return instance;
            }
        }
        #endregion

        // Methods
        #region Methods

        public static void RemoveFromTaskBar() {
            const int GWL_EXSTYLE = -20;
            int exStyle = NativeWindowCommon.GetWindowLong(MainWindowHwnd, GWL_EXSTYLE);

            // Clearing the app-window style and adding the tool-window style keeps the window's
            // button off the taskbar.
            exStyle &= ~0x40000; // Remove WS_EX_APPWINDOW
            exStyle |= 0x80; // Add WS_EX_TOOLWINDOW

            NativeWindowCommon.SetWindowLong(MainWindowHwnd, GWL_EXSTYLE, exStyle);
        }
        
        public static void Hide() {
            NativeWindowCommon.ShowWindow((int)MainWindowHwnd, NativeWindowCommon.SW_HIDE);
        }

        public static void Show() {
            int style = NativeWindowCommon.GetWindowLong(MainWindowHwnd, NativeWindowCommon.GWL_STYLE);
            // A minimized window is restored first, because SW_SHOW alone would leave it
            // minimized.
            if((style & NativeWindowCommon.WS_MINIMIZE) == NativeWindowCommon.WS_MINIMIZE) {
                NativeWindowCommon.SendMessage(MainWindowHwnd, NativeWindowCommon.WM_SYSCOMMAND, NativeWindowCommon.SC_RESTORE, 0);
            }
            NativeWindowCommon.ShowWindow((int)MainWindowHwnd, NativeWindowCommon.SW_SHOW);
        }

        public static IntPtr GetParentWindow(IntPtr hwnd) {
            return NativeWindowCommon.GetParent(hwnd);
        }

        /// <summary>
        /// Both windows get a frame refresh without being moved, resized or activated. Focus then
        /// goes to hwndToPark only if it is neither the integration dialog nor the main window
        /// handle the dialog slot may hold.
        /// </summary>
        static private void BringToForegroundIntegrationDialog(IntPtr hwndToPark) {
            NativeWindowCommon.SetWindowPos(
                    MainWindowHelper.MainWindowHwnd,
                    IntPtr.Zero,
                    0, 0, 0, 0,
                    0x33); // SWP_NOSIZE | SWP_NOMOVE | SWP_NOACTIVATE | SWP_FRAMECHANGED

            NativeWindowCommon.SetWindowPos(
                    MainWindowHelper.HWNDIntegrationDialogOpended,
                    System.IntPtr.Zero,
                    0, 0, 0, 0,
                    0x33); // SWP_NOSIZE | SWP_NOMOVE | SWP_NOACTIVATE | SWP_FRAMECHANGED

            if(MainWindowHelper.HWNDIntegrationDialogOpended != hwndToPark &&
                MainWindowHelper.HWNDIntegrationDialogOpended != MainWindowHelper.MainWindowHwnd)
                NativeWindowCommon.SetForegroundWindow(hwndToPark);
        }

        /// <summary>
        /// An open message box takes precedence over CurrentWindowHwnd. Integration dialogs go
        /// through the z-order path, and anything else is simply brought to the foreground.
        /// </summary>
        public static void BringToForeground() {
            IntPtr hwndToPark = CurrentWindowHwnd;

            if(MainWindowHelper.IsMessageBoxOpended) {
                hwndToPark = MgMessageBox.GetMessageBoxHwnd();
            }

            if(MainWindowHelper.IsIntegrationDialogOpended) {
                BringToForegroundIntegrationDialog(hwndToPark);
            } else {
                NativeWindowCommon.SetForegroundWindow(hwndToPark);
            }
        }

        public void SubclassVSMainWindow(IntPtr hWnd) {
            // Runs only while no procedure is installed, so calling it twice does not save the
            // temporary procedure as the original.
            if(proc == null) {
                proc = TemporaryWindowProc;
                OrigWndProc = (IntPtr)NativeWindowCommon.SetWindowLong(hWnd, NativeWindowCommon.GWL_WNDPROC,
                Marshal.GetFunctionPointerForDelegate(proc).ToInt32());
            }
        }

        /// <summary>
        /// Always installs WindowProc. OrigWndProc keeps the first saved procedure, so forwarding
        /// skips the temporary one; it takes the replaced one only if nothing was saved before.
        /// </summary>
        public void ReSubclassVSMainWindow(IntPtr hWnd) {
            proc = WindowProc;
            IntPtr OldWndProc = (IntPtr)NativeWindowCommon.SetWindowLong(hWnd, NativeWindowCommon.GWL_WNDPROC,
                Marshal.GetFunctionPointerForDelegate(proc).ToInt32());
            if(OrigWndProc == IntPtr.Zero)
                OrigWndProc = OldWndProc;
        }

        /// <summary>
        /// Returning 0 for these messages keeps the original procedure from handling activation,
        /// painting and resizing while the temporary procedure is installed.
        /// </summary>
        int TemporaryWindowProc(IntPtr hwnd, uint msg, uint wParam, int lParam) {
            if(msg == 0x86 // WM_NCACTIVATE
            || msg == 0x85 // WM_NCPAINT
            || msg == NativeWindowCommon.WM_SIZE) {
                return 0;
            } else {
                return NativeWindowCommon.CallWindowProc(OrigWndProc, hwnd, msg, wParam, lParam);
            }
        }

        static public HideMainWindowDelegate HideMainWindow { get; set; }
        static public HideMainWindowDelegate CloseMainWindow { get; set; }

        /// <summary>
        /// Close, minimize and WM_COPYDATA all return 0, so the original procedure never closes or
        /// minimizes the window. For WM_COPYDATA the message is stored before HideMainWindow runs
        /// and cleared if the delegate returns false. For close and minimize the delegate's result
        /// is ignored.
        /// </summary>
        int WindowProc(IntPtr hwnd, uint msg, uint wParam, int lParam) {
            const uint WM_COPYDATA = 0x4A;
            const uint SC_MINIMIZE = 0xF020;

            if(msg == NativeWindowCommon.WM_CLOSE ||
              (msg == NativeWindowCommon.WM_SYSCOMMAND && wParam == SC_MINIMIZE) ||
              msg == WM_COPYDATA) {

                if(msg == WM_COPYDATA) {
                    HybridSendMessage = new HybridSendMessage((int)msg, (int)wParam, lParam);
                }

                if(msg == WM_COPYDATA) {
                    if (!HideMainWindow())
                    {
                        HybridSendMessage = null;
                    }
                } else {
                    HideMainWindow();
                }

                return 0; 
            } else {
                return NativeWindowCommon.CallWindowProc(OrigWndProc, hwnd, msg, wParam, lParam);
            }
        }

        static public string GetWindowText(IntPtr hWnd) {
            int length = NativeWindowCommon.GetWindowTextLength(hWnd);

            // The test uses the length before the increment; the extra slot is for the terminating
            // null. Example: a title of 3 characters gives a buffer of capacity 4. A length of 0
            // returns an empty string.
            if(length++ > 0) {
                StringBuilder sbTemp = new StringBuilder(length);
                NativeWindowCommon.GetWindowText(hWnd, sbTemp, sbTemp.Capacity);

                return sbTemp.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// EnumWindows visits top-level windows. A window is kept when its title contains titleText
        /// (case-sensitive) and GetParent returns parentHwnd. The callback returns true so the
        /// enumeration continues.
        /// </summary>
        public static List<IntPtr> FindWindowsWithText(IntPtr parentHwnd, string titleText) {
            List<IntPtr> windows = new List<IntPtr>();

            NativeWindowCommon.EnumWindows(delegate(IntPtr hWnd, IntPtr param) {
                string title = GetWindowText(hWnd);
                if(title != null && title.Contains(titleText) && parentHwnd == GetParentWindow(hWnd)) {
                    windows.Add(hWnd);
                }
                return true;
            }, IntPtr.Zero);

            return windows;
        }

        #endregion

    }
}
