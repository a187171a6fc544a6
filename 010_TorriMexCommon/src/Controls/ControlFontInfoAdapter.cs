/*
 * Exposes a WPF control's font family, style, weight and size through IFontInfo. Each property
 * reads the control's current value on every access, so later font changes on the control are seen
 * without creating a new adapter.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;

namespace TorriMex.Common.Controls
{
    /// <summary>
    /// Pulls font information from a control
    /// </summary>
    public class ControlFontInfoAdapter : IFontInfo
    {
        private Control control;

        public ControlFontInfoAdapter(Control control)
        {
            this.control = control;
        }

        #region IFontInfo Members

        public FontFamily FontFamily
        {
            get { return control.FontFamily; }
        }

        public System.Windows.FontStyle FontStyle
        {
            get { return control.FontStyle; }
        }

        public System.Windows.FontWeight FontWeight
        {
            get { return control.FontWeight; }
        }

        public Double FontSize
        {
            get { return control.FontSize; }
        }
        #endregion
    }
}
