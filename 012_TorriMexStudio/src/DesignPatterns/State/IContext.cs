/*
 * Context contract with a Setup call and a matching Cleanup call.
 */
namespace TorriMex.Studio.DesignPatterns.State
{
	public interface IContext
	{
		void Setup();
		void Cleanup();
	}
}
