/*
 * Supplies the event pick list with its categories, its items and the category filters to offer,
 * all driven by the task flow given to the constructor. GetCategories lists every EventsCategories
 * value with its localized text. GetItems walks every Events value and keeps it only if its
 * category attribute has a nonzero category bitmask. It must also pass the toolkit test and not be
 * masked out for the current task type.
 */
using System.Collections.Generic;
using com.torrimex.util;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Program;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;


namespace TorriMex.Studio.Forms
{
	public class CategorizedEventsPickListViewModel : CategorizedPickListViewModelBase
	{
        /// <summary>
        /// Category ids offered as filters for the runtime client task flow. GetFilterCategories
        /// returns this array directly.
        /// </summary>
        private static readonly int[] richClientFilterCategories = 
		{
            (int)EventsCategories.Java,
            (int)EventsCategories.ActiveX,
            (int)EventsCategories.RichClient,
            (int)EventsCategories.Native,
            (int)EventsCategories.RestServices
        }; 
        /// <summary>
        /// Smaller filter set shared by the three server task flows.
        /// </summary>
        private static readonly int[] nonRichClientFilterCategories = 
		{ 
            (int)EventsCategories.ActiveX,
            (int)EventsCategories.RichClient,
            (int)EventsCategories.RestServices
        };
        
        public CategorizedEventsPickListViewModel(int selectedItemValue, TaskFlow taskType)
			: base(selectedItemValue, taskType)
		{ }

        protected override ItemCategoryInfo[] GetCategories()
        {
            List<ItemCategoryInfo> categories = new List<ItemCategoryInfo>();

            foreach (EventsCategories category in ((EventsCategories[])System.Enum.GetValues(typeof(EventsCategories))))
            {
                categories.Add(new ItemCategoryInfo((int)category, category.GetLocalizedDescription()));
            }

            return categories.ToArray();
        }

		protected override ItemInfo[] GetItems()
		{
			List<ItemInfo> items = new List<ItemInfo>();

			foreach (Events item in (Events[])System.Enum.GetValues(typeof(Events)))
			{
				// Copied to a local because a foreach iteration variable cannot be passed by ref.
				Events tmp = item;
				ItemCategoryAttribute category = ItemCategoryAttribute.GetItemCategoryDetails(ref tmp);

				// Items with no attribute, no category value, or a zero bitmask belong to no
				// category and are left out of the list.
				if (category == null || category.Categories == null || category.Categories.Value == 0)
					continue;

				// Without the new toolkit, an item stays only if its bitmask, with the Blaze bit
				// added, shares a bit with ActiveX or with Connectivity.
				if (!StudioEnvironment.EnvironmentItem.IsNewToolkit && ((category.Categories.Value | (int)EventsCategories.Blaze) & (int)EventsCategories.ActiveX) == 0 &&
					((category.Categories.Value | (int)EventsCategories.Blaze) & (int)EventsCategories.Connectivity) == 0)
				{
					continue;
				}

				// Each task flow hides the items whose mask carries its flag. For example, an item
				// with EventProxy is hidden for SEVER_ONLY and SERVER_PROXY. Other task flows
				// apply no mask filter.
				switch (taskType)
				{
					case TaskFlow.RUNTIME_CLIENT:
						if (category.Mask.HasFlag(ItemMasks.EventRC))
							continue;
						break;
					case TaskFlow.SERVER:
						if (category.Mask.HasFlag(ItemMasks.EventOther))
							continue;
						break;
					case TaskFlow.SEVER_ONLY:
					case TaskFlow.SERVER_PROXY:
						if (category.Mask.HasFlag(ItemMasks.EventProxy))
							continue;
						break;
				}

				// The full bitmask is stored, so one item can appear under several categories.
				items.Add(new ItemInfo(category.Categories.Value, (int)item, item.GetLocalizedDescription()));
			}

			return items.ToArray();
		}

		protected override int[] GetFilterCategories()
		{
			switch (taskType)
			{
				case TaskFlow.RUNTIME_CLIENT:
					return richClientFilterCategories;
				case TaskFlow.SERVER:
				case TaskFlow.SEVER_ONLY:
				case TaskFlow.SERVER_PROXY:
					return nonRichClientFilterCategories;
				default:
					// Unknown task flows get a new empty array, which means no filter categories.
					return new int[]{};
			}
		}

		#region Properties

		public override string Title
		{
			get { return Resources.EventListDialogTitle_s; }
		}
		
		#endregion
	}
}
