using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using System.Windows.Controls;
using System.Windows.Input;

namespace TorriMex.Studio.JumpToRow
{
    /// <summary>
    /// This class provides DialogWindow its content, which is the jump to row screen
    /// Also provides UI by setting Title property
    /// Responds to dialog close command by executing the class command
    /// </summary>
   internal class JumpToRowDialogProvider : OKCancelContentProvider
    {
        private JumpToRowScreen manipulationEditor;

        public IMultipleElementManagerViewModel MultipleElementManagerViewModel
        {
            get { return manipulationEditor.jumpToRowData.MultipleElementManagerViewModel; }
        }

        public JumpToRowDialogProvider(Control contentPresenter, string title)
            : base(null)
        {
            Title = title;
            // contentPresenter must be a JumpToRowScreen, otherwise
            // MultipleElementManagerViewModel throws.
            manipulationEditor = contentPresenter as JumpToRowScreen;
            ContentPresenter = contentPresenter;
        }

        /// <summary>
        /// Execute close command
        /// </summary>
        /// <param name="d"></param>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public override CommandResult ExecuteCommand(DialogWindow d, ICommand cmd)
        {
            // No validation happens here; the entered row is read after closing through
            // JumpToRowDialog.SelectedItem.
            CommandResult cmdResult = base.ExecuteCommand(d, cmd);

            if (cmdResult == CommandResult.Normal)
            {
                OnCloseOk();
                cmdResult = CommandResult.Normal;
            }

            return cmdResult;
        }

        private void OnCloseOk()
        {
        }
    }

    /// <summary>
    /// Backs the jump-to-row screen; a JumpToRowObject of 0 means no row was chosen.
    /// </summary>
    public class JumpToRowData
    {
        public IMultipleElementManagerViewModel MultipleElementManagerViewModel;
        public int JumpToRowObject { get; set; }
        public JumpToRowData(IMultipleElementManagerViewModel MultipleElementManagerViewModel)
        {
            this.MultipleElementManagerViewModel = MultipleElementManagerViewModel;
            JumpToRowObject = 0;
        }
    }
}
