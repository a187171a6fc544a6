/*
 * Offers variables for picking, with read-only folder styling and no row index column. When
 * looking for a parkable row, it prefers a selectable item that belongs to the given task.
 * VariablePickListPresenter wraps it in a pick list with description and always creates it with
 * editing off.
 */
using System;
using log4net;
using System.Windows;
using System.Windows.Controls;
using TorriMex.Common.Controls;
using TorriMex.Common.ViewModel;
using TorriMex.Common.Utils;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;
using TorriMex.Studio.Program;
using Keyboard = System.Windows.Input.Keyboard;
using ModifierKeys = System.Windows.Input.ModifierKeys;

namespace TorriMex.Studio.Forms
{
	class VariablesPresenter : PickListPresenter
	{
		private Program.Task task;

		public VariablesPresenter(IColumnBuilder columnBuilder,
			bool isEditing, Predicate<object> initialSelectionMatch,
			HelpWindowId helpWindowId,TorriMex.Studio.Program.Task task) :
			base(columnBuilder, isEditing, initialSelectionMatch, helpWindowId)
		{
			this.task = task;
			RowStyleSelector = new RepositoryRowStyleSelector(true);
			RowIndexVisibility = Visibility.Collapsed;
		}

		protected override int FindNextParkableItem(Predicate<object> match)
		{			
			// Finds the first selectable non-header row whose data element's task id matches. For
			// example, a header at 0, a non-selectable variable of the task at 1 and a selectable
			// one at 2 gives 2.
			int index = ((IIndexedCollectionView) MultipleElementManagerViewModel).FindIndex(x => ((HierarchyItemView)x).CanBeSelected && !((HierarchyItemView)x).IsHeader && ((ITaskElement)((HierarchyItemView)x).Data).Task.TaskId == task.TaskId);
			if (index < 0)
			{
				// With no matching variable, the last header row is used; if there are no headers
				// either, -1 is returned.
				index = ((IIndexedCollectionView)MultipleElementManagerViewModel).FindLastIndex(x => ((HierarchyItemView)x).IsHeader);
			}

			return index;
		}
	}

	class VariablePickListPresenter : PickListWithDescription
	{
		public VariablePickListPresenter(IColumnBuilder columnBuilder, bool isEditing, System.Predicate<object> initialSelectionMatch,
			HelpWindowId helpWindowId, TorriMex.Studio.Program.Task task)
			: base(columnBuilder, isEditing, initialSelectionMatch, helpWindowId, task)
		{
		}

		protected override MultipleElementsManagerPresenterBase CreatePicklistPresenter(IColumnBuilder columnBuilder,
			bool allowEditing, Predicate<object> initialSelectionMatch, HelpWindowId helpWindowId,
			TorriMex.Studio.Program.Task task)
		{
			// The allowEditing argument is not passed on; false is given instead, so the inner
			// grid is read-only.
			return new VariablesPresenter(columnBuilder, false, initialSelectionMatch, helpWindowId, task);
		}

	}
}
