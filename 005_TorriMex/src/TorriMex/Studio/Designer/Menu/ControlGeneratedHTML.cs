using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio.Forms.Dialog;

namespace TorriMex.Studio.Designer.Menu
{
    /// <summary>
    /// Dialog content showing the HTML generated for a control, read-only so that it can be
    /// selected and copied, with a Close button.
    /// </summary>
    internal class ControlGeneratedHTML : DialogContentProviderBase
    {
        public ControlGeneratedHTML()
            : base(new TextBox
                   {
                       IsReadOnly = true,
                       AcceptsReturn = true,
                       HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
                       VerticalScrollBarVisibility = ScrollBarVisibility.Auto
                   },
                   TorriMex.Studio.Properties.Resources.DitdefStrHtml_s)
        {
            ButtonsData = new List<DialogButtonData>
                {
                    new DialogButtonData(0, DockSide.Right, TorriMex.Studio.Properties.Resources.Close_s, CommonCommands.CloseCommand, isDefault: true, isCancel: true)
                };
            PreferredSize = new Size(600, 400);
        }

        public string GeneratedText
        {
            get { return ((TextBox)ContentPresenter).Text; }
            set { ((TextBox)ContentPresenter).Text = value; }
        }

        public override object Data
        {
            get { return GeneratedText; }
        }
    }
}
