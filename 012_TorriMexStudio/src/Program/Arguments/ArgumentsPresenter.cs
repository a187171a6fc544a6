/*
 * Presents the editable argument grid inside the arguments dialog. Its columns come from an
 * ArgumentsColumnBuilder chosen by the internal event code, and its data context wraps the
 * dialog's ArgumentsManager. It caps line creation at MaxArgumentsCount and supplies context for
 * zooms. It can act as scroll master for a ParameterPresenter, and it clears Skip on the first
 * line of a web client route event after deletions.
 */
using System;
using System.Linq;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program;
using TorriMex.Common.Controls.DataGrid;
using TorriMex.Common.Utils;
using TorriMex.Common.Controls;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Project;
using System.Collections.Specialized;

namespace TorriMex.Studio.Program.Arguments
{
    class ArgumentsPresenter : MultipleElementsManagerPresenterBase
    {
        public override HelpWindowId HelpWindowId { get { return HelpWindowId.Arguments; } }

        /// <summary>
        /// Lines of a web client route event's argument list, by display index: the first line
        /// names the route and is never skipped.
        /// </summary>
        internal enum Columns
        {
            Skip = 1
        }

        public int MaxArgumentsCount { get; set; }

        /// <summary>
        /// Kept from InternalEventCode and compared against Events.WebclientRoute after collection
        /// changes.
        /// </summary>
        private int eventCode;

        public Task CurrentTask { get; set; }

        public ArgumentsPresenter(ArgumentsDialogData dialogData) : 
            base(new ArgumentsColumnBuilder(dialogData.InternalEventCode))
        {
            CurrentTask = dialogData.CurrentTask;
            eventCode = dialogData.InternalEventCode;

            this.DataContext = new MultipleElementManagerViewModel(dialogData.ArgumentList);
            SetEditMode(DataGridEditMode.Cell);
        }

        /// <summary>
        /// Variable selection zooms use the calling task when one is set; every other zoom, or a
        /// missing current task, uses the manager's own task.
        /// </summary>
        protected override object GetZoomExtraData(ZoomType zoomType)
        {
            if (zoomType == ZoomType.SelectVariable && CurrentTask != null)
                return CurrentTask;

            return ((ArgumentsManager)MultipleElementManagerViewModel.MultipleElementManager).Task;
        }

        public void UnRegisterEventhandlers()
        {
            foreach (ITableElement line in MultipleElementManager.Items)
                MultipleElementManager.UnregisterLineEventHandlers(line);
        }

        /// <summary>
        /// MaxArgumentsCount 0 means no limit. With a limit of 3 and 3 lines, both create commands
        /// are disabled; with 2 lines they are enabled. Other commands depend only on the base
        /// check.
        /// </summary>
        public override bool CanExec(CommandType command, IUIContext context)
        {
            if (!base.CanExec(command, context))
                return false;

            StudioCommand commandID = command.ID;

            return (commandID != StudioCommand.CreateLine && commandID != StudioCommand.CreateLineBefore)
                || MaxArgumentsCount == 0 || MultipleElementManagerViewModel.Count < MaxArgumentsCount;
        }


        /// <summary>
        /// Hands this grid to the parameter presenter so it follows this grid's vertical scrolling.
        /// </summary>
        public void SetAsMasterViewOf(ParameterPresenter slavePresenter)
        {
            slavePresenter.AttachToMasterDataGrid(BaseDataGrid);
        }

        protected override void UpdateStateAfterChange(object sender, CollectionChangeEventArgs eventArgs)
        {
            base.UpdateStateAfterChange(sender, eventArgs);
            // Applies only to removals, only for a web client route event on a web client task,
            // and only while at least one line remains.
            if (eventArgs.Action == NotifyCollectionChangedAction.Remove  && eventCode == (int)Events.WebclientRoute && CurrentTask.IsTaskWebClient && MultipleElementManagerViewModel.DataElementCollection.Items.Count >= 1)
            {
                Argument arg = MultipleElementManagerViewModel.DataElementCollection.ByDisplayIndex(1) as Argument;
                arg.Skip = false;
            }
        }
    }
}
