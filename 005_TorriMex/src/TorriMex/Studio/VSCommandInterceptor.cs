using System;
using EnvDTE;

namespace TorriMex.Studio
{
	/// <summary>
	/// Listens to one Visual Studio command (for example Debug.Start) through the DTE command
	/// events and raises AfterExecute once the shell has run it.
	/// </summary>
	public class VSCommandInterceptor : IDisposable
	{
		private CommandEvents commandEvents;

		public event EventHandler AfterExecute;

		public VSCommandInterceptor(DTE dte, Guid commandGroup, int commandId)
		{
			// The events object is kept in a field; DTE stops raising events for objects it frees.
			commandEvents = dte.Events.CommandEvents[commandGroup.ToString("B"), commandId];
			commandEvents.AfterExecute += commandEvents_AfterExecute;
		}

		private void commandEvents_AfterExecute(string guid, int id, object customIn, object customOut)
		{
			var handler = AfterExecute;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public void Dispose()
		{
			if (commandEvents != null)
			{
				commandEvents.AfterExecute -= commandEvents_AfterExecute;
				commandEvents = null;
			}
		}
	}
}
