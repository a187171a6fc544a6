/*
 * Carries a window message number with its wParam and lParam; MainWindowHelper stores one when the
 * main window receives WM_COPYDATA.
 */
namespace TorriMex.Studio.Project {
    using com.torrimex.win32;

    public class HybridSendMessage {
        public HybridSendMessage(int msg, int wParam, int lparam) {
            Msg = msg;
            lParam = lparam;
            this.wParam = wParam;
        }
        public int Msg { get; set; }
        public int lParam { get; set; }
        public int wParam { get; set; }
    }
}
