/*
 * Starts the runtime: Main cuts the executable path and any outer quotes off the raw command line
 * and hands the rest to ExecuteMainThread. That method prepares the GUI thread, registers handlers
 * and initializes the core. On success it sets up the GUI manager, starts a second STA thread that
 * runs the core events loop, queues startup GUI commands from the environment settings, and then
 * blocks in the message loop. When the events loop ends, the work thread calls Manager.Exit, the
 * message loop returns and the core is terminated.
 */
using System;
using System.Configuration;
using System.Threading;
using System.Windows.Forms;
using com.torrimex.rte.events;
using com.torrimex.rte.Properties;
using com.torrimex.rte.tasks;
using com.torrimex.unipaas.gui.low;
using com.torrimex.unipaas.gui.low.filtering;
using com.torrimex.unipaas.management.tasks;
using com.torrimex.util;

namespace com.torrimex.rte
{
	internal static class RTEmanager
	{
		#region static global data
		/// <summary>
		/// Created by the static constructor, so it is already set when Main runs; both threads use
		/// it.
		/// </summary>
		internal static CoreExecutor CoreExecutor { get; private set; }
		internal static readonly RteExecutor RteExecutor;

		internal static TasksManager TasksManager { get; set; }
		#endregion static global data

		private static readonly env.Environment _environment;
		/// <summary>
		/// Runs once, before Main, because Main is a member of this class; it builds the shared
		/// objects in this order.
		/// </summary>
		static RTEmanager()
		{
			TasksManager = new TasksManager();
			CoreExecutor = new CoreExecutor();
			RteExecutor = new RteExecutor();
			_environment = new env.Environment();
		}

		[STAThread]
		private static void Main()
		{
			var args = Environment.CommandLine;
			// Example: for the line "C:\app\rt.exe" /x, GetCommandLineArgs()[0] is C:\app\rt.exe
			// (13 chars) without its quotes, so 2 is added and the substring starts at 15, leaving
			// " /x", which is then trimmed to "/x".
			var left = Environment.GetCommandLineArgs()[0].Length;
			if (args[0] == '\"') left += 2;	// skip first quote and last quote
			string cmdLineArgs = args.Substring(left);
			cmdLineArgs = cmdLineArgs.TrimStart(new char[] { ' ' });
			// Drops one pair of quotes that surrounds the whole rest, so "a b" becomes a b.
			if (cmdLineArgs.StartsWith("\"") && cmdLineArgs.EndsWith("\""))
			{
				cmdLineArgs = cmdLineArgs.Substring(1, cmdLineArgs.Length - 2);
			}
			ExecuteMainThread(cmdLineArgs);
		}

		private static void ExecuteMainThread(string args)
		{
			// assign a usesful name for current thread
			try
			{
				Misc.MarkGuiThread();
			}
			catch (Exception e)
			{
				// Exception types are matched by short name; any other exception is ignored and
				// startup goes on.
				if (e.GetType().Name == "TypeInitializationException" ||
					e.GetType().Name == "SecurityException")
				{
					MessageBox.Show(
						"Gartania Runtime Engine could not be loaded due to a .Net security policy restricting access to network drives. In order to run Gartania from a network drive you need to adjust your security policy. This can be done via the Microsoft .NET Configuration tool or by running the following command once:\n\n%windir%\\Microsoft.NET\\Framework\\<runtime .Net version>\\CasPol.exe -quiet -machine -addgroup All_Code -strong -file <path>MgxpaRuntime.exe -noname -noversion FullTrust -name Gartania_Assemblies_Access -description \"Code group granting trust to Gartania assemblies\"");
					// Returning here skips TerminateCore, since InitializeCore has not been called
					// yet.
					return;
				}
			}

			// these two commands are executed before forms are loaded
			Application.SetCompatibleTextRenderingDefault(false);

			// Handlers and the GUI events processor are set up before the core is initialized.
			RteExecutor.RegisterHandlers();

			new GuiEventsProcessor();

			// When initialization fails, control goes straight to TerminateCore, with no GUI setup
			// and no work thread.
			if (CoreExecutor.InitializeCore(args))
			{
				InitGui();

				// The work thread starts only after InitGui, so the GUI manager is set up before
				// the events loop runs.
				Thread workTread = new Thread(ExecuteWorkThread);
				workTread.SetApartmentState(ApartmentState.STA);
				workTread.Start();

				// Each enabled environment flag queues one GUI command asynchronously.
				if (_environment.GetAccessTest())
					com.torrimex.unipaas.Commands.addAsync(com.torrimex.unipaas.gui.CommandType.POST_DATA_TEST, null, 0, true);
				if (_environment.GetSpecialReuseTableEditor())
					com.torrimex.unipaas.Commands.addAsync(com.torrimex.unipaas.gui.CommandType.SET_OPTIMAL_DISPLAY_TABLE_EDITORS, null, 0, true);
				if (_environment.GetSpecialTextSizeFactoring())
					com.torrimex.unipaas.Commands.addAsync(com.torrimex.unipaas.gui.CommandType.ALLOW_TEXT_SIZE_FACTORING, null, 0, true);
				if (_environment.GetSpecialFlatEditOnClassicTheme())
					com.torrimex.unipaas.Commands.addAsync(com.torrimex.unipaas.gui.CommandType.SET_FLAT_EDIT_ON_CLASSIC_THEME, null, 0, true);
				if (_environment.GetSpecialRenderEditAndTextAsControls())
					com.torrimex.unipaas.Commands.addAsync(com.torrimex.unipaas.gui.CommandType.RENDER_EDIT_AND_TEXT_AS_CONTROLS, null, 0, true);
				if (_environment.GetSpecialUseBGColorForDisabledEdit())
					com.torrimex.unipaas.Commands.addAsync( com.torrimex.unipaas.gui.CommandType.USE_BGCOLOR_FOR_DISABLED_EDIT, null, 0, true);
				if (_environment.GetSpecialSwipeFlickeringRemoval())
					com.torrimex.unipaas.Commands.addAsync( com.torrimex.unipaas.gui.CommandType.SET_SWIPE_FLICKERING_REMOVAL,	null, 0, true);

				char lang = _environment.GetLanguage();
				// A space means no language is set, so no command is queued.
				if (lang != ' ')
					com.torrimex.unipaas.Commands.addAsync(com.torrimex.unipaas.gui.CommandType.SET_LANGUAGE, null, 0, lang);

				int tooltipTimeout = _environment.GetTooltipTimeout();
				// Zero or negative timeouts queue nothing.
				if (tooltipTimeout > 0)
					com.torrimex.unipaas.Commands.addAsync(com.torrimex.unipaas.gui.CommandType.SET_TOOLTIP_TIMEOUT, null, tooltipTimeout);

				//set special directives that only the Environment class needs and not the Manager class
				_environment.SpecialNumpadPlusChar = CoreExecutor.GetSpecialNumpadPlusChar();
				// These are read from the core after it is initialized and are stored only on the
				// environment.
				_environment.SpecialOldZorder = CoreExecutor.GetSpecialOldZorder();
				_environment.SpecialRestoreMaximizedForm = CoreExecutor.GetSpecialRestoreMaximizedForm();
				_environment.SpecialIgnoreBGinModify = CoreExecutor.GetSpecialIgnoreBGinModify();
				_environment.SpecialUseColorForRadio = CoreExecutor.GetSpecialUseColorForRadio();
				_environment.SpecialEditShiftRightAligned = CoreExecutor.GetSpecialEditShiftRightAligned();
				_environment.SpecialComboShowBorder = CoreExecutor.GetSpecialComboShowBorder();

				// Blocks this thread; the work thread calls Manager.Exit when its events loop
				// ends.
				unipaas.Manager.MessageLoop();
			}

			// Reached both after the message loop returns and when initialization fails.
			CoreExecutor.TerminateCore();
		}

		private static void ExecuteWorkThread()
		{
			// assign a usesful name for current thread
			Misc.MarkWorkThread();

			// Returns when the core events loop ends; Exit then stops the GUI thread's message
			// loop.
			CoreExecutor.EventsLoop();
			//to terminate the gui thread 
			unipaas.Manager.Exit();
		}

		/// <summary>
		/// Runs on the GUI thread after InitializeCore succeeds and before the work thread starts.
		/// </summary>
		private static void InitGui()
		{
			// This is the main function that is called to init the GUI manager. It is called only once at the
			// beginning of the program.
			unipaas.Manager.Init(_environment.GetWindowsXPThemes(), null);
			GUIMain.getInstance().Filter = new OnlineFilter();
			unipaas.Manager.Environment = _environment;
			unipaas.Manager.EventsManager = new events.EventsManager();
			// The as cast leaves null if TasksManager does not implement IMGDataTable.
			unipaas.Manager.MGDataTable = TasksManager as IMGDataTable;

			// Extra Gengo entries are added only when UtilImeJpn is set.
			if (unipaas.Manager.UtilImeJpn != null)
			{
				_environment.AddExtraGengo();
			}

			// Only the values 'E' and 'X' turn on extended buffering, and that same value is
			// passed on.
			if (CoreExecutor.GetSpecialKeyboardBuffering() == 'E' || CoreExecutor.GetSpecialKeyboardBuffering() == 'X')
				GUIMain.getInstance().AllowExtendedKeyboardBuffering((char)CoreExecutor.GetSpecialKeyboardBuffering());

			if (CoreExecutor.GetSpecialAcceleratorTiming() != 0)
				GUIMain.getInstance().SetSpecialAcceleratorTiming();

			if (CoreExecutor.GetSpecialEditOwnerDrawBorder() != 0)
				GUIMain.getInstance().SetSpecialEditOwnerDrawBorder();
		}

		internal static tasks.Task GetMainProgram(long contextID, int ctlIdx)
		{
			// The direct cast throws InvalidCastException if the found program is not a
			// tasks.Task; a null result is returned as null.
			return (tasks.Task)TasksManager.GetMainProgByCtlIdx(contextID, ctlIdx);
		}
	}
}
