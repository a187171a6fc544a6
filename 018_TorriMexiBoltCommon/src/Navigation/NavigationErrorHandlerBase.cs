using System.Windows;
using Torrimex.iBolt.Infra.Logger;
using Torrimex.iBolt.Common.Events;
using Torrimex.iBolt.Infra;
using Torrimex.iBolt.Infra.HelpInfra;
using Torrimex.iBolt.Infra.Events;

namespace Torrimex.iBolt.Common.Navigation
{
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
