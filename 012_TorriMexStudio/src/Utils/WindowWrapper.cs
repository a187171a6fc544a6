using System;
using System.Windows.Forms;


namespace TorriMex.Studio.Utils
{
    // Handles the setting of an owner window for a form.
    public class WindowWrapper : IWin32Window
    {
        /// <summary>
        /// Holds the raw handle only; this wrapper never creates or releases the window.
        /// </summary>
        private IntPtr _hwnd;

        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }

        public IntPtr Handle
        {
            get { return _hwnd; }
        }
    }
}
