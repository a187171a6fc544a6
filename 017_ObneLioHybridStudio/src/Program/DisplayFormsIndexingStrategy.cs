namespace ObneLio.HybridStudio.Program
{
	using TorriMex.Common.Utils;
	using TorriMex.Common.ViewModel;
	using TorriMex.Studio;
	using TorriMex.Studio.Bridge;

	/// <summary>
	/// Holds no state, so Reset has nothing to clear.
	/// </summary>
	class DisplayFormsIndexingStrategy : IIndexingStrategy
	{
		public void Reset()
		{}
	}
}
