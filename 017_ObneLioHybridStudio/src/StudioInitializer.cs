using System;
using System.Linq;

using TorriMex.Studio.Bridge;
using TorriMex.Studio.Project;

namespace ObneLio.HybridStudio
{
	/// <summary>
	/// Starts the Studio's native engine for the package: HybridStudioPackage.InitializeStudioDll
	/// begins it, waits until the engine reports that it has loaded, and ends it.
	/// </summary>
	static class StudioInitializer
	{
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger
			(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Starts the engine with the arguments Visual Studio was started with. False when the
		/// engine refuses to start.
		/// </summary>
		public static bool BeginDllInitialization()
		{
			IntPtr dotNetService;
			string commandLine = String.Join(" ", Environment.GetCommandLineArgs().Skip(1));
			log.DebugFormat("Starting the studio dll with '{0}'", commandLine);
			return StudioDllWrapper.Instance.StudioDllInit(commandLine, out dotNetService);
		}

		/// <summary>
		/// Runs once the engine has loaded: reads the print attributes it holds.
		/// </summary>
		public static void EndDllInitialization()
		{
			StudioDllWrapper.Instance.LoadPrintAttributeCollection();
		}

		/// <summary>
		/// The .NET services (SeldaNex) through which the Studio loads the assemblies that the
		/// project's components consume.
		/// </summary>
		public static void InitializeConsumedAssemblies()
		{
			ProjectManager.SeldaNex = new SeldaNex.SeldaNex();
		}
	}
}
