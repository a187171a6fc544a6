using System.Windows;

namespace Torrimex.iBolt.Common.Navigation
{
	/// <summary>
	/// HandleResultNotFound must be implemented, while HandleObjectContainsError is optional.
	/// Callers may pass a null message to either.
	/// </summary>
	public abstract class NavigationErrorHandlerBase
	{
		/// <summary>
		/// Handle results not found case
		/// </summary>
		/// <param name="message">message to present to the user</param>
		public abstract void HandleResultNotFound(string message = null);

		/// <summary>
		/// Handle objects that contains errors.
		/// </summary>
		/// <param name="message">message to present to the user</param>
		public virtual void HandleObjectContainsError(string message = null)
		{
			
		}
	}
}
