namespace TorriMex.Common.Utils
{
	/// <summary>
	/// Specifies an interface for types which can move sequentially 
	/// between their lower bound (inclusive) and their upper bound (exclusive)
	/// </summary>
	public interface ICounter
	{
		/// <summary>
		/// Gets the current indexer value
		/// </summary>
		int CurrentValue { get; }

		/// <summary>
		/// Gets the distance from the end. Useful in searches.
		/// </summary>
		int DistanceFromEnd { get; }

		/// <summary>
		/// Attempts to change the current value,
		/// Returns true if the value could be incremented within the specified bounds
		/// Returns false if the value could not be incremented because it would go out of bounds
		/// </summary>
		bool MoveNext();

		/// <summary>
		/// Resets the indexer to its initial state
		/// </summary>
		void Reset();
	}
}
