namespace TorriMex.Common.ViewModel
{
	/// <summary>
	///   Specifies an interface which provides functionality for hierarchy indexing
	/// </summary>
	/// <remarks>
	///   Classes implementing this interface can provide different strategies for indexing ItemViews in tree/hierarchy mode. For
	///   example, if might make more sense to index a multi-level hierarchy in DepthFirst order in grid-based data access, as opposed
	///   to BreadthFirst order which may be more useful in custom-ui driven views (more user-friendly when designing UI).
	///   While calls to this interface jump from one level to a different one frequently, the performance should still be acceptable
	///   becasue we can count on the following underlying collection traits:
	///   - the list of items is always sorted
	///   - the list of items is created/expanded incrementally and most of the time very few items are loaded, so the sorted array already
	///   contains items that can be directly accessed. On complex structures this can be an overhead, but visually it won't be noticeable.
	/// </remarks>
	public interface IIndexingStrategy
	{
		/// <summary>
		///   Returns the next index in sequence to satisfy the specified item.
		/// </summary>
		/// <param name="item"> The item for which to return the next available index. </param>
		/// <returns> </returns>
		int GetNextIndex(HierarchyItemView item);

		/// <summary>
		/// Returns the strategy to its starting state so that indices are handed out anew. Call
		/// this before indexing a hierarchy again from the beginning.
		/// </summary>
		void Reset();
	}
}
