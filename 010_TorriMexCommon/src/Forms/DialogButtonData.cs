using System.Windows.Controls;
using System.Windows.Input;

namespace TorriMex.Common.Forms
{
    /// <summary>
    /// Describes a button of the DialogWindow: its place, text, command and roles. The dialog
    /// creates the button from it and keeps the button in controlButton.
    /// </summary>
    public class DialogButtonData
    {
        /// <summary>
        /// Position among the buttons of the same side, and the button's tab index.
        /// </summary>
        public int order;

        public DockSide dockSide;

        public object content;

        public ICommand command;

        public bool isCancel;

        public bool isDefault;

        public bool isTabStop;

        /// <summary>
        /// The button created for this descriptor, set when the dialog adds its buttons.
        /// </summary>
        public Button controlButton;

        public DialogButtonData(int order, DockSide dockSide, object content, ICommand command, bool isCancel = false, bool isDefault = false, bool isTabStop = true)
        {
            this.order = order;
            this.dockSide = dockSide;
            this.content = content;
            this.command = command;
            this.isCancel = isCancel;
            this.isDefault = isDefault;
            this.isTabStop = isTabStop;
        }

        public object CommandParameter { get; set; }

        /// <summary>
        /// True when the command already has a binding, so the dialog adds none for it.
        /// </summary>
        public bool IsCommandBound { get; set; }

        public override string ToString()
        {
            return string.Format("{0} ({1}, {2})", content, dockSide, order);
        }
    }
}
