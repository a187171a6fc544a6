/*
 * Stores which Visual Studio window is open and the task path from before it opened; a new
 * instance starts at WindowOpenType.None with no path.
 */
using ObneLio.HybridStudio;
using ObneLio.HybridStudio.Bridge;
using TorriMex.Studio.Program;

namespace ObneLio.HybridStudio
{
	public class VisualStudioWindowInfo
	{
		public VisualStudioWindowInfo()
		{
			WindowOpen = HybridStudioConnector.WindowOpenType.None;
			TaskPathBeforeVSOpened = null;
		}

		public HybridStudioConnector.WindowOpenType WindowOpen
		{
			get;
			set;
		}

		public TaskPath TaskPathBeforeVSOpened
		{
			get;
			set;
		}
	}
}
