/*
 * Keeps one progress window for the application and counts show requests so that nested callers
 * share it. The first show creates a borderless, transparent window that hosts a
 * LinearProgressBar. It gives the window the active window, or failing that the main window, as
 * owner, and shows it modal or modeless. Later shows while the window is open only raise the
 * count. Each close lowers a positive count, and the window is closed and discarded once the count
 * reaches zero.
 */
using System.Windows;
using System.Windows.Media;
using System.Threading;
using Torrimex.iBolt.Common.Controls;

namespace Torrimex.iBolt.Common
{
    public sealed class ProgressBarSingleton
    {
        private static ProgressBarSingleton _sValue;
        private Window _progressWindow;
        private bool _windowIsOpen;
        private int _houreglassWindowRefs; // avoids unncecessary closing of the window, when multiple messages are active

        private readonly object _lock = new object();

        #region Ctor

        private ProgressBarSingleton()
        {
            this._windowIsOpen = false;
            this._houreglassWindowRefs = 0;
        }

        public static ProgressBarSingleton GetInstance()
        {
            if (_sValue != null)
                return _sValue;

            var value = new ProgressBarSingleton();

            // If another thread stored an instance first, the exchange leaves that instance in
            // place and this call's spare object is dropped, so every caller gets back the same
            // instance.
            Interlocked.CompareExchange(ref _sValue, value, null);

            return _sValue;
        }

        #endregion

        /// <summary>
        /// Show or close the progress window.
        /// </summary>
        /// <param name="onOff"></param>
        /// <param name="isModal"></param>
        /// <param name="isTooltip"></param>
        /// <param name="message"></param>
        public void ShowProgressBar(bool onOff, bool isModal = false, bool isTooltip = true, string message = null)
        {
            if (onOff)
                ShowProgressBarWindow(isModal, isTooltip, message);
            else
                CloseProgressBarWindow();
        }


        /// <summary>
        /// Show the progress control in a new window 
        /// </summary>
        /// <param name="isModal"></param>
        /// <param name="isTooltip"></param>
        /// <param name="message"></param>
        private void ShowProgressBarWindow(bool isModal, bool isTooltip, string message = null)
        {
            if (!this._windowIsOpen)
            {
                lock (this._lock)
                {
                    // The window is reused while it exists. Because a full close sets it back to
                    // null, the next show after a full close builds a new window with that call's
                    // isTooltip and message.
                    if (this._progressWindow == null)
                    {
                        this._progressWindow = new Window
                        {
                            AllowsTransparency = true,
                            ShowInTaskbar = false,
                            WindowStartupLocation = WindowStartupLocation.CenterOwner,
                            WindowStyle = WindowStyle.None,
                            Content = new LinearProgressBar(isTooltip, message),
                            ResizeMode = ResizeMode.NoResize,
                            Height = 130,
                            Width = 440,
                            Background = new SolidColorBrush(Colors.Transparent)
                        };
                    }

                    var application = Application.Current;
                    var mainWindow = application.MainWindow;

                    // Find the active window so the hourglass will popup in his relative position.
                    foreach (Window window in application.Windows)
                    {
                        // The last active window found wins. If none is active, the owner stays
                        // the application's main window.
                        if (window.IsActive)
                            mainWindow = window;
                    }
                    this._progressWindow.Owner = mainWindow;

                    this._windowIsOpen = true;
                    this._houreglassWindowRefs++;

                    // show an overlay, disable other controls
                    if (isModal)
                    {
                        // ShowDialog does not return until the window is closed, so in modal mode
                        // this call stays inside the lock until then.
                        this._progressWindow.ShowDialog();
                    }
                        // shows window, doesn't disable other controls
                    else
                    {
                        this._progressWindow.Show();
                        // Activating the owner again keeps focus on the application window instead
                        // of the progress window.
                        this._progressWindow.Owner.Activate();
                    }
                }
            }
            else
                this._houreglassWindowRefs++;
        }

        /// <summary>
        ///  Close the window when no more references remain.
        /// </summary>
        private void CloseProgressBarWindow()
        {
            // Example: two shows give a count of 2. The first close drops it to 1 and returns
            // early. The second close drops it to 0 and closes the window. A close with the count
            // already at 0 leaves it at 0.
            if (this._houreglassWindowRefs > 0)
                this._houreglassWindowRefs--;
            if (!this._windowIsOpen || this._progressWindow == null || this._houreglassWindowRefs != 0) return;
            if (this._progressWindow != null && this._houreglassWindowRefs == 0)
            {
                this._progressWindow.Close();
                this._windowIsOpen = false;
                this._progressWindow = null;
            }
        }
    }
}
