using TorriMex.Common.ViewModel;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Repositories.Programs;
using System.Collections;

namespace TorriMex.Studio.Program
{
	/// <summary>
	///  ItemHierarchyBuilder to specific use of Tasks
	/// </summary>
	class TaskItemHierarchyBuilder : IndexedItemsHierarchyBuilderBase
	{
		private bool createReadOnlyItems;

		/// <summary>
		///  TaskiItemHierarchyBuilder ctor 
		/// </summary>
		/// <param name="sourceCollection"> Source collection is needed for creating the different HierarchyItemView according to item type</param>
		/// <param name="filter"> Add or block some collection item from the HierarchyItemView </param>
		/// <param name="firstDisplayIndex"> In case from collection start from higher index </param>
		public TaskItemHierarchyBuilder(IEnumerableHierarchy sourceCollection, System.Predicate<object> filter,
			int firstDisplayIndex, bool createReadOnlyItems) : base(sourceCollection, filter,
			new SelectiveIndexingStrategy(firstDisplayIndex, item => item.Data == null || item.Data is TaskHeader))
		{
			this.createReadOnlyItems = createReadOnlyItems;
		}

		/// <summary>
		/// To build tree hierarchy we need to specify this method
		/// to allow to get child elements of the item
		/// </summary>
		/// <param name="parentItem">The parent item of the current item</param>
		/// <returns>The current item children</returns>
		protected override IEnumerable GetChildItems(object parentItem)
		{
			return Enumerator.GetChildItems(parentItem);
		}


		/// <summary> Creates the HierarchyItemView </summary>
		/// <param name="item"> Represents source Collcetion item, and accordiongly create the rigth type of 
		///      HierarchyItemView  </param>
		/// <returns> HierarchyItemView that will be added as a view of the collection </returns>
		protected override HierarchyItemView CreateHierarchyItem(object item)
		{
			var newItem = new ValidatableItemView(item, x => (x is TaskHeader))
			{
				IsReadOnly = (item is TaskHeader) || createReadOnlyItems
			};

			return newItem;
		}
	}
}
