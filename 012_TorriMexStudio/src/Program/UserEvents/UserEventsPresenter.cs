/*
 * Shows a task's user events in an editable pick list grid built by UserEventsColumnBuilder. The
 * toolbar appears only when the grid serves as a selection table. Picking requires an editable
 * grid, a selected row, and a current row that is not the task header. Zooming into parameters
 * hands the current user event to the zoom while other zooms get the task, and collection changes
 * from other tasks refresh the view.
 */
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms.Dialog;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Program.UserEvents
{
    public class UserEventsPresenter : EditablePicklistPresenter
    {
        public Task task { get; set; }

		protected override bool NotifyOtherPresenters
		{
			get { return true; }
		}

		public override bool IsPickListHelpContext
		{
			get
			{
				// Counts as a pick-list help context only in read-only mode.
				if (!IsReadOnly())
				{
					return false;
				}
				return true;
			}
		}

		public UserEventsPresenter(Task task, bool selectionTable)
            : base(new UserEventsColumnBuilder(task), 0L, selectionTable)
        {
            DisplayToolBar = selectionTable;

            BaseDataGrid.RowStyleSelector = new TaskItemRowStyleSelector();
            this.task = task;
            // Virtualization stays on but in Standard mode, which creates and discards row
            // containers instead of recycling them.
            BaseDataGrid.SetValue(VirtualizingStackPanel.VirtualizationModeProperty, VirtualizationMode.Standard);
        }

        public override void PickItem_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = !this.IsInReadOnlyMode && !(this.MultipleElementManagerViewModel.CurrentTableElement is TaskHeader)
                && SelectedItems.Count > 0;
            args.Handled = true;
        }

		protected override object GetZoomExtraData(ZoomType zoomType)
		{
			if (zoomType == ZoomType.EventParameters)
			{
				// Null when the current row is not a user event, for example the task header.
				return MultipleElementManagerViewModel.CurrentTableElement as UserEvent;
			}
			else
			{
				return this.task;
			}
		}
		
		public override void Refresh()
		{
			// Replaces the data context with a plain view model over the task's user events, not
			// the composite one the factory sets.
			this.DataContext = new MultipleElementManagerViewModel(this.task.UserEvents);
		}

		public override void RefreshDisplayBindings(DataChangeEventArgs e)
		{
			CollectionDataChangeEventArgs collectionDataChangeEventArgs = e as CollectionDataChangeEventArgs;
			if (collectionDataChangeEventArgs != null)
				if (this.task != collectionDataChangeEventArgs.Task)
				{
					// Reached only for collection changes from a different task; changes from the
					// grid's own task, and changes that are not collection changes, are ignored. A
					// change to the same kind of collection refreshes the view, and any other goes
					// to the base handling.
					if (collectionDataChangeEventArgs.CollectionIdentifier == MultipleElementManager.DllObjectType)
					{
						((ICollectionView)MultipleElementManagerViewModel).Refresh();
					}
					else
					{
						base.RefreshDisplayBindings(e);
					}
				}

		}
    }
}
