/*
 * Wraps a modal pick-list dialog over a task's hierarchy. A data object supplies the title,
 * columns, source collections, visibility test and initial-selection predicate, and this class
 * wires them into a presenter, a content provider and a DialogWindow. The window is built during
 * construction unless that is deferred, in which case InitDialogWindow must run before ShowDialog.
 * After the dialog closes, SelectedItem converts the picked table element into the value the data
 * object defines, falling back to a display index.
 */
using TorriMex.Common.Forms;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;
using System;
using System.Windows;

namespace TorriMex.Studio.Forms
{
	// This class encapsulates a dialog that lets the user select an item
	public class TaskHierarchySelectionDialog : ISelectionDialog
	{
		DialogWindow selectionWindow;
		IDialogContentProvider contentProvider;
		ITaskHierarchySelectionDialogData taskHierarchySelectionDialogData;
		/// <summary>
		/// Decides which rows may be picked; CreatePresenter sets it as the pick list's
		/// CanPickItemCallback.
		/// </summary>
		Predicate<object> dataFilter;
		ZoomType zoomType;
		/// <summary>
		/// A boxed int that identifies the initial selection. Init unboxes it, so any other type,
		/// or null, throws there.
		/// </summary>
		object selectedItem;
		protected Task Task { get; private set; }
		TorriMex.Studio.Forms.Dialog.Filters.IFilterFactory filterFactory;

		public TaskHierarchySelectionDialog(ZoomType zoomType, object selectedItem, object extraData, ITaskHierarchySelectionDialogData taskHierarchySelectionDialogData, Predicate<object> dataFilter, TorriMex.Studio.Forms.Dialog.Filters.IFilterFactory filterFactory): this(zoomType, selectedItem, extraData, taskHierarchySelectionDialogData, dataFilter, filterFactory, true){}

		public TaskHierarchySelectionDialog(ZoomType zoomType, object selectedItem, object extraData, ITaskHierarchySelectionDialogData taskHierarchySelectionDialogData, Predicate<object> dataFilter, TorriMex.Studio.Forms.Dialog.Filters.IFilterFactory filterFactory,bool executeInitDialogWindow)
		{
			this.taskHierarchySelectionDialogData = taskHierarchySelectionDialogData;
			// extraData must be a Task or null; any other type throws InvalidCastException.
			this.Task = (Task)extraData;
			this.dataFilter = dataFilter;
			this.zoomType = zoomType;
			this.selectedItem = selectedItem;		
			this.filterFactory = filterFactory;
			// Passing false leaves selectionWindow unset, so ShowDialog fails until
			// InitDialogWindow has been called.
			if(executeInitDialogWindow)
			{
				Init((int)selectedItem, zoomType, Task, filterFactory);
			}
		}

		public void InitDialogWindow() {

			Init((int)selectedItem, zoomType, Task, filterFactory);
		}

		private void Init(int selectedItem, ZoomType zoomType, Task task, TorriMex.Studio.Forms.Dialog.Filters.IFilterFactory filterFactory)
		{
            var match = taskHierarchySelectionDialogData.GetInitialSelectionPredicate(selectedItem, task);
            
            // Only HierarchyItemView rows are tested, using the element they wrap; any other row
            // never matches the initial selection.
            Predicate<object> customMatch = x => 
					x is HierarchyItemView ? match.Invoke((ITableElement)((HierarchyItemView)x).Data) : false;

			contentProvider = CreateContentProvider (CreatePresenter(task, filterFactory, customMatch));
			// The preferred size of 500 by 300 is set before the window is created from the
			// provider.
			contentProvider.PreferredSize = new Size(500, 300);
			selectionWindow = new DialogWindow(contentProvider, (IntPtr)ProjectManager.VsMainWindow, true);
		}

		/// <summary>
		/// Virtual, like CreatePresenter, so a derived dialog can replace how the content is built.
		/// The presenter must implement INotifyNewSelection, or the cast throws.
		/// </summary>
		public virtual IDialogContentProvider CreateContentProvider(PresenterBase pesenterBase) {

			return new SelectionDialogContentProvider((INotifyNewSelection)pesenterBase) { Title = taskHierarchySelectionDialogData.DialogTitle };

		}

		public virtual PresenterBase CreatePresenter(TorriMex.Studio.Program.Task task, TorriMex.Studio.Forms.Dialog.Filters.IFilterFactory filterFactory, Predicate<object> match) {

			var presenter = new Forms.Dialog.PickListWithDescription.PickListWithDescription(taskHierarchySelectionDialogData.PresenterColumnBuilder, false, match);
            // The view model shows the task hierarchy taken from the data's source collection and
            // visibility delegates, narrowed by a filter from the factory.
            var viewModel = TaskCompositeViewModelFactory.Create(task, taskHierarchySelectionDialogData.SourceCollectionDelegate, taskHierarchySelectionDialogData.IsItemShownDelegate);
            viewModel.SetFilter(filterFactory.CreateFilter());
			presenter.DataContext = new Forms.Dialog.PickListWithDescription.PickListViewModel(viewModel, new Forms.Dialog.PickListWithDescription.CommentViewModel());
			((PickListPresenter)presenter.PickListPresenter).CanPickItemCallback = dataFilter;
			((PickListPresenter)presenter.PickListPresenter).RowStyleSelector = new TaskItemRowStyleSelector();
			return presenter;
		}

		public bool? ShowDialog()
		{
			return selectionWindow.ShowDialog();
		}

		public object SelectedItem
		{
			// Recomputed on each read from the content provider's current data.
			get { return GetSelectedItem(Task, contentProvider, taskHierarchySelectionDialogData); }
		}

		public static object GetSelectedItem(Task task, IDialogContentProvider contentProvider, ITaskHierarchySelectionDialogData taskHierarchySelectionDialogData)
		{
			// Returns null when nothing was picked.
			if (contentProvider.Data == null)
				return null;

			ITableElement selectedTableElement = (ITableElement)contentProvider.Data;

			Task selectedTableElementTask = ((ITaskElement)selectedTableElement).Task;
			int relativeParentIndex = 0;
			// Starting from 0, this yields the relative parent index of the picked element's task
			// with respect to the dialog's task, which the data object uses to build its result.
			task.GetRelativeParentIndex(selectedTableElementTask, ref relativeParentIndex);

			object selectedItem = taskHierarchySelectionDialogData.SelectedItem(selectedTableElement, relativeParentIndex);

			if (selectedItem == null)
				selectedItem = taskHierarchySelectionDialogData.SourceCollectionDelegate(((ITaskElement)selectedTableElement).Task).DataElementCollection.Isn2DisplayIdx(selectedTableElement.Isn);

			return selectedItem;
		}
	}

}
