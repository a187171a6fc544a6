/*
 * Relays a combo box's drop-down opening and closing to two static hooks shared by every instance,
 * so one listener hears all such boxes. NotifyDropDownClosed lets code raise the closed hook
 * without the drop-down closing.
 */
using System.Windows.Controls;
using System;
using TorriMex.Common.Utils;

namespace TorriMex.Studio.Controls
{
    public class CaptureNotifyingComboBox : System.Windows.Controls.ComboBox
    {
        /// <summary>
        /// Static, so assigning either hook replaces the listener for all instances. While a hook
        /// is null, that event goes unreported.
        /// </summary>
        public static Action NotifyDropOpened;
        public static Action NotifyDropClosed;

        public CaptureNotifyingComboBox()
        {
            this.DropDownOpened += new EventHandler(CaptureNotifyingComboBox_DropDownOpened);
            this.DropDownClosed += new EventHandler(CaptureNotifyingComboBox_DropDownClosed);
        }

        void CaptureNotifyingComboBox_DropDownClosed(object sender, EventArgs e)
        {
            if (NotifyDropClosed != null)
            {
                NotifyDropClosed();
            }
        }

        void CaptureNotifyingComboBox_DropDownOpened(object sender, EventArgs e)
        {
            if (NotifyDropOpened != null)
            {
                NotifyDropOpened();
            }
        }

        public void NotifyDropDownClosed()
        {
            if (NotifyDropClosed != null)
            {
                NotifyDropClosed();
            }
        }
    }
}
