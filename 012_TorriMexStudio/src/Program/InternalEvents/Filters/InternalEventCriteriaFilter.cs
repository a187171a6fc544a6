/*
 * Offers a category drop-down for filtering internal events and hides events that lack the chosen
 * category. The constructor builds the list once from every EventsCategories value, drops value 0
 * and the categories that do not apply to the task's flow type, and then sorts the rest by name
 * with CategoryComparer. ShouldAccept reads the selected criterion on each call, so a new
 * selection takes effect at the next evaluation. InternalEventsFilterFactory builds a fresh chain
 * of this filter followed by a NameFilter every time it is asked.
 */
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Utils;
using DialogFilters = TorriMex.Studio.Forms.Dialog.Filters;

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System;

namespace TorriMex.Studio.Program.InternalEvents.Filters
{
	class InternalEventCriteriaFilter : CriteriaFilter
	{
		private Task task;
		List<ItemCategoryInfo> categories = new List<ItemCategoryInfo>();

		static readonly int[] richClientFilterCategories = new int[]
		{
			(int)EventsCategories.NOT_FOR_RICH_CLIENT,
			(int)EventsCategories.PROGRAM,
			(int)EventsCategories.USER,
			(int)EventsCategories.RECORD,
			(int)EventsCategories.REMOTE_CALL,
			(int)EventsCategories.STANDARD_ACTION
		};

		static readonly int[] nonRichClientFilterCategories = new int[]
		{
			(int)EventsCategories.PROGRAM,
			(int)EventsCategories.USER,
			(int)EventsCategories.REMOTE_CALL,
			(int)EventsCategories.NOT_SUPPORTED,
			(int)EventsCategories.STANDARD_ACTION,
		};

		public InternalEventCriteriaFilter(Task task, FilterBase nextFilter)
			: base(nextFilter)
		{
			this.task = task;
			// AddCategories reads task.TaskHeader, so the task field must be assigned before this
			// call.
			AddCategories();
		}

		protected void AddCategories()
		{
			foreach (EventsCategories cat in Enum.GetValues(typeof(EventsCategories)))
			{
				categories.Add(new ItemCategoryInfo((int)cat, Localization.GetLocalizedDescription(cat, true)));
			}

			// Entries with value 0 are removed for every task type, before the type-specific
			// pruning below.
			categories.RemoveAll(x => x.Value == 0);

			//If it's a rich-client project, remove the categories below. 
			//If not - remove only the rich-client categories.
			switch (task.TaskHeader.TaskType)
			{
				case com.torrimex.util.TaskFlow.RICH_CLIENT:
					categories.RemoveAll(x => richClientFilterCategories.Contains(x.Value));
					break;
				case com.torrimex.util.TaskFlow.MAIN_PROGRAM:
				case com.torrimex.util.TaskFlow.SUB_ONLINE:
				case com.torrimex.util.TaskFlow.SUB_BATCH:
					categories.RemoveAll(x => nonRichClientFilterCategories.Contains(x.Value));
					break;
			}

			categories.Sort(new CategoryComparer());
		}


		public override ObservableCollection<object> CriteriaCollection
		{
			get
			{
				// Each read returns a new collection copied from the list, so changes made to it
				// leave the stored categories untouched.
				return new ObservableCollection<object>(categories);
			}
		}

		public override bool? ShouldAccept(object obj)
		{
			ItemInfo itemInfo = ((HierarchyItemView)obj).Data as ItemInfo;
			// When nothing is selected, the selection is not a category, or AllEvents is selected,
			// every item is left unrejected.
			if (SelectedCriteria is ItemCategoryInfo
				&&((ItemCategoryInfo)SelectedCriteria).Value != (int)EventsCategories.AllEvents)
			{
				// An item without the category gets false and is rejected. An item with it gets
				// null, which leaves the decision open rather than accepting the item.
				if (itemInfo.HasCategory(((ItemCategoryInfo)SelectedCriteria).Value))
				{
					return null;
				}
				return false;
			}
			return null;
		}
	}

	internal class CategoryComparer : IComparer<ItemCategoryInfo>
	{
		public int Compare(ItemCategoryInfo x, ItemCategoryInfo y)
		{
			// Null names sort first: two nulls compare equal, and a null name is lower than any
			// non-null name.
			if (x.Name == null)
			{
				if (y.Name == null)
					return 0;
				else
					return -1;
			}
			else
			{
				if (y.Name == null)
					return 1;
				else
					return x.Name.CompareTo(y.Name);
			}
		}
	}


	class InternalEventsFilterFactory : DialogFilters.IFilterFactory
	{
		Task task;

		public InternalEventsFilterFactory(Task task)
		{
			this.task = task;
		}

		public TorriMex.Common.ViewModel.FilterBase CreateFilter()
		{
			return new InternalEventCriteriaFilter(task, new DialogFilters.NameFilter(null));
		}
	}
}
