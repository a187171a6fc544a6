/*
 * Runs the subtask selection dialog and records whether it ended with a request to create a new
 * subtask. On that path it unregisters the pick list and sets `ExitByCreate`. It also stores the
 * display index of the current row so a caller can insert the new task after it. A create request
 * from the list closes the dialog through `CancelCommand` with `CloseDialogType.CreateNew`.
 */
using System;
using System.Windows;
using System.Windows.Input;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Expressions;

namespace TorriMex.Studio.Forms
{
    public class SubTaskSelectionDialogContentProvider : SelectionDialogContentProvider
    {
        public Task task { get; set; }
        public bool ExitByCreate { get; set; }
        /// <summary>
        /// Display index of the row that was current when creation was requested; it is set only on
        /// the create path.
        /// </summary>
        public int createNewTaskAfterIndexTask { get; set; }
        public SubTaskSelectionDialogContentProvider(Task task, INotifyNewSelection selectionContentPresenter) : base(selectionContentPresenter, true)
        {
            this.task = task;
            this.ExitByCreate = false;
            // Requires the base `ContentPresenter` to be a `SubTaskDialogPresenter` whose list is
            // a `SubTaskPickListPresenter`.
            this.SubTaskPickListPresenter.CreateSubTaskEventHandler += new EventHandler(SubTaskSelectionDialogContentProvider_createSubTask);
        }

        private SubTaskPickListPresenter SubTaskPickListPresenter
        {
            get { return (ContentPresenter as SubTaskDialogPresenter).PickListPresenter as SubTaskPickListPresenter; }
        }

        private void SubTaskSelectionDialogContentProvider_createSubTask(object sender, EventArgs e)
        {
            PrepeareCloseByCreate();
            // Closing through `CancelCommand` with `CreateNew` lets the dialog's result tell
            // creation apart from a plain cancel.
            CommonCommands.CancelCommand.Execute(CloseDialogType.CreateNew, null);
        }

        public override bool CanExecuteCommand(ICommand cmd)
        {
            // Every command except picking in read-only mode is enabled; the base rules are not
            // consulted.
            if (cmd == CommonCommands.PickItemCommand && this.SubTaskPickListPresenter.IsInReadOnlyMode)
                return false;

            return true;
        }

        public override CommandResult ExecuteCommand(DialogWindow d, ICommand cmd)
        {
            if (cmd == CommonCommands.PickItemCommand)
            {
                // Accepts only when the pick command can run on the list presenter; otherwise the
                // dialog stays open.
                if (CommonCommands.PickItemCommand.CanExecute(null, this.SubTaskPickListPresenter))
                    return CommandResult.Accepted;
                return CommandResult.NotExecuted;
            }
            else if (cmd == CommonCommands.CreateItemCommand)
            {
                PrepeareCloseByCreate();
                return CommandResult.Closed;
            }
            else
                return base.ExecuteCommand(d, cmd);
        }

        private void PrepeareCloseByCreate()
        {
            // Unregisters the pick list before the dialog closes by create rather than by a normal
            // pick.
            UnregisterPickList();
            this.ExitByCreate = true;
            ItemsPresenter pI = this.SubTaskPickListPresenter;
            if (pI != null)
            {
                ITableElement ite = pI.MultipleElementManagerViewModel.CurrentTableElement;
                // Converts the current row into its position in the displayed collection, for
                // example the third visible row.
                this.createNewTaskAfterIndexTask = pI.MultipleElementManagerViewModel.DataElementCollection.DisplayIdxByItem(ite);
            }
        }
    }
}
