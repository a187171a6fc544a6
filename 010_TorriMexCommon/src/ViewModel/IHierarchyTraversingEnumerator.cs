using System.Collections;

namespace TorriMex.Common.ViewModel
{
	/// <summary>
	///   Specifies an interface for enumerators which provide traversing capability for the underlying collection
	/// </summary>
	public interface IHierarchyTraversingEnumerator : IEnumerator
	{
		/// <summary>
		///   Gets the root element of the underlying collection
		/// </summary>
		object RootItem { get; }

		/// <summary>
		///   Gets all child items of a specified item contained within the collection. Note that the item itself may not necessarily be
		///   in the collection.
		/// </summary>
		/// <param name="item"> The item for which to return children </param>
		/// <returns> An enumerable object containing all chilren of the specified item </returns>
		IEnumerable GetChildItems(object item);

		/// <summary>
		///   Gets the parent for an item. Note that the parent item may not necessarily be contained in the collection itself. Such
		///   items don't have an index</note>
		/// </summary>
		/// <param name="item"> The item to return a parent for. </param>
		/// <returns> A parent item of <paramref name="item" /> If there is no parent, null is returned.</returns>
		/// <note type="caution">
		///   Classes implementing this interface should never return Null for a parent item. Since null usually presents an edge case
		///   which is a problem for a lot of queries, the implementing classes should always return the root of the hierarchy as parent
		///   item for all items which don't have a parent. 
		/// </note>
		object GetParent(object item);
	}
}
