using System;

namespace TorriMex.Common.ViewModel
{
    /// <summary>
    /// Callback delegate for new items creation.
    /// </summary>
    /// <param name="newItem"></param>
    /// <remarks>
    /// The IsInEditMode can be set from within the scope of a callback method.
    /// </remarks>
    public delegate void NewItemCallbackDelegate(HierarchyItemView newItem);

	/// <summary>
	///   Defines an interface for utility classes which can build HierarchyItemView structures based on provided data.
	/// </summary>
	public interface IItemHierarchyBuilder
	{
		/// <summary>
		///   Builds the initial item hierarchy for the specified HierarchyView
		/// </summary>
		/// <param name="itemsOwner"> The collection view the builder will create the item hierarchy for </param>
		/// <returns> The root item of the hierarchy for the specified collection </returns>
		HierarchyItemView Build(HierarchyView itemsOwner);

		/// <summary>
		///   Builds one item with all sub-items
		/// </summary>
		/// <param name="newItem"> Object to add.</param>
		/// <param name="parentHierarchyItem"> Parent under which the new object will be inserted. </param>
		/// <param name="indexInParent"> Position within parent's children. </param>
		/// <returns>
		///   Will return the HierarchyItemView which was added to the collection. Users of this method will always
		///   have to check if the item was actually added to the collection which was specified as the first argument, because
		///   the item hierarchy might have filters, so pay attention when working with filters and don't add "invisible" items.
		/// </returns>
		HierarchyItemView InsertItem(object newItem, HierarchyItemView parentHierarchyItem, int indexInParent);

		/// <summary>
		///   Remove one item.
		/// </summary>
		/// <param name="itemToRemove"></param>
		/// <param name="includeChildren"></param>
		void RemoveItem(HierarchyItemView itemToRemove, bool includeChildren);

		/// <summary>
		///   Creates a batch operation scope which will overried any UI Handlers defined by the class. Dispose method won't throw any exceptions.
		/// </summary>
		/// <returns> An IDisposable object which when disposed will reset the builder to it's default reaction for screen operations </returns>
		IDisposable BatchOperation();
	}
}
