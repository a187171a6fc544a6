/*
 * A content control that stretches vertically, names itself by its content, and on any mouse press
 * moves focus within its focus scope before normal handling.
 */
using TorriMex.Studio.Utils;
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace TorriMex.Studio.Forms.SplitPanel
{
    /// <summary>
    /// Control which is childed to the SplitPanel; it actually contains the 
    /// controls.
    /// </summary>
    public class SplitPane : ContentControl
    {
        #region Constructors

        public SplitPane()
        {
            this.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
        }

        #endregion

        #region Overridden Methods

        public override String ToString()
        {
            // The doubled braces are literal, so content "Editor" gives "{SplitPane of Editor}".
            return String.Format("{{SplitPane of {0}}}", Content);
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            // The preview event tunnels, so this runs before child controls see the press.
            EnhancedFocusScope.SetFocusOnActiveElementInScope(this);
            base.OnPreviewMouseDown(e);
        }

        #endregion
    }
}
