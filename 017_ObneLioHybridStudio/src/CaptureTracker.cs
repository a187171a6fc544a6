/*
 * Tracks whether a WPF menu is open, or a combobox or code-editor dropdown is open, so callers can
 * tell whether a mouse down follows a released capture. Initialize must run before Instance is
 * used, because Instance returns null until then. The constructor subscribes to InputManager
 * menu-mode events and assigns static callbacks on the menu command base, combobox and code
 * editor. Leaving menu mode clears the flag only after a 20 ms timer fires.
 */
namespace ObneLio.HybridStudio
{
    using System;
    using System.Windows.Input;
    using System.Windows.Threading;

    using TorriMex.Common.VisualStudio.Controls;
    using TorriMex.Studio.Controls;
    using TorriMex.Studio.Designer.Menu;

    /// <summary>
    /// Helps track which controls had mouse captured before mouse down
    /// </summary>
    class CaptureTracker
    {
        bool comboboxIsOpen;
        bool isInMenuMode;
        DispatcherTimer beginEditTimer;
        bool ignoreMenuMode;

        static CaptureTracker instance;

        CaptureTracker()
        {
            InputManager.Current.EnterMenuMode += Current_EnterMenuMode;
            InputManager.Current.LeaveMenuMode += Current_LeaveMenuMode;
            // Plain assignment replaces any delegate already stored in these static hooks.
            MgOleMenuCommandBase.BeforeInvoke = IgnoreMenuMode;
            CaptureNotifyingComboBox.NotifyDropOpened = NotifyDropOpened;
            CaptureNotifyingComboBox.NotifyDropClosed = NotifyDropClosed;
            CodeEditor.NotifyDropOpened = NotifyDropOpened;
            CodeEditor.NotifyDropClosed = NotifyDropClosed;
        }

        void NotifyDropOpened()
        {
            comboboxIsOpen = true;
        }

        void NotifyDropClosed()
        {
            comboboxIsOpen = false;
        }

        void Current_EnterMenuMode(object sender, EventArgs e)
        {
            isInMenuMode = true;
            ignoreMenuMode = false;
        }

        void Current_LeaveMenuMode(object sender, EventArgs e)
        {
            // A new timer is made on each leave, so isInMenuMode stays true about 20 ms after the
            // menu closes and the click that closed it still reads as captured.
            beginEditTimer = new DispatcherTimer(
                TimeSpan.FromMilliseconds(20),
                DispatcherPriority.Normal,
                MenuLeaveTimerCallback,
                Dispatcher.CurrentDispatcher);
            beginEditTimer.Start();
        }

        void MenuLeaveTimerCallback(object sender, EventArgs e)
        {
            ((DispatcherTimer)sender).Stop();
            isInMenuMode = false;
            ignoreMenuMode = false;
        }

        /// <summary>
        /// Used when executing menu command because we don't want to start editing </summary>
        public void IgnoreMenuMode()
        {
            // The flag is cleared again by the next EnterMenuMode or by the leave timer.
            ignoreMenuMode = true;
        }

        public bool CaptureJustReleased
        {
            // Example: in menu mode after IgnoreMenuMode this is false, unless a dropdown is open,
            // which alone makes it true.
            get { return (isInMenuMode && !ignoreMenuMode) || comboboxIsOpen; }
        }

        public static CaptureTracker Instance
        {
            get { return instance; }
        }

        public static void Initialize()
        {
            // A second call leaves the existing instance in place.
            if (instance == null)
            {
                instance = new CaptureTracker();
            }
        }
    }
}
