using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;

namespace TorriMex.Studio.Designer.Menu
{
    /// <summary>
    /// Dialog content that shows the HTML generated for one control, read-only so it can be
    /// selected and copied, with a single Close button.
    /// </summary>
    internal class ControlGeneratedHTML : UserControl, IDialogContentProvider
    {
        private readonly TextBox generatedTextBox = new TextBox
        {
            IsReadOnly = true,
            AcceptsReturn = true,
            TextWrapping = TextWrapping.NoWrap,
            HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto
        };

        public ControlGeneratedHTML()
        {
            Content = generatedTextBox;
            ButtonsData = new List<DialogButtonData>
            {
                new DialogButtonData(0, DockSide.Right, TorriMex.Studio.Properties.Resources.Close_s, CommonCommands.CloseCommand, isDefault: true, isCancel: false)
            };
            PreferredSize = new Size(600, 400);
        }

        /// <summary>
        /// The generated HTML the dialog shows.
        /// </summary>
        public string GeneratedText
        {
            get { return generatedTextBox.Text; }
            set { generatedTextBox.Text = value; }
        }

        #region IDialogContentProvider

        public List<DialogButtonData> ButtonsData { get; set; }

        public CallDefaultButtonCommandDelegate CallDefaultButtonCommand { get; set; }

        public Control ContentPresenter
        {
            get { return this; }
        }

        public object Data
        {
            get { return GeneratedText; }
        }

        public Size PreferredSize { get; set; }

        public Size PreferredMinimumSize { get; set; }

        public string Title
        {
            get { return "HTML"; }
        }

        public void PrepareToShowDialog()
        {
        }

        public bool CanExecuteCommand(ICommand cmd)
        {
            return true;
        }

        public CommandResult ExecuteCommand(DialogWindow d, ICommand cmd)
        {
            return CommandResult.Closed;
        }

        #endregion
    }
}
