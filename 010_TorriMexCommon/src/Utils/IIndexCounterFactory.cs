namespace TorriMex.Common.Utils
{
	/// <summary>
	/// Specifies an interface for index counter factories.
	/// </summary>
	public interface IIndexCounterFactory
	{
		/// <summary>
		/// Constructs a new counter with the specified counter bounds
		/// </summary>
		ICounter CreateIndexCounter(int upperBound);
	}
}
