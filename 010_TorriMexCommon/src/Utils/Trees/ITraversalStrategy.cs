using TorriMex.Common.Utils;

namespace TorriMex.Common.Utils.Trees
{
	/// <summary>
	/// Specifies an interface for traversal strategies for trees
	/// </summary>
	public interface ITraversalStrategy
	{
		/// <summary>
		/// Determines the next action to be executed for a specific index counter.
		/// </summary>
		/// <param name="elementIndexer"></param>
		/// <returns></returns>
		TraversalAction GetNextAction(ICounter elementIndexer);

		/// <summary>
		/// Resets the traversal strategy to its initial state. Should be called when there are upper bound changes in the collection being searched.
		/// </summary>
		void Reset();
	}
}
