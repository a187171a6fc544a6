/*
 * Hosts the shell package that connects the IDE to a native studio engine reached through
 * StudioDLLWrapper. InitializeStudioDll loads the engine, creates HybridStudioConnector and blocks
 * until the connector signals that the engine has loaded; SetStudioCallbacks then points
 * ProjectManager and MainWindowHelper delegates at methods here, so the engine can ask for task
 * factories, break handlers and sub-tasks. Most calls that act on the engine first go through
 * HybridStudioConnector.CloseTaskEditor and go ahead only when it returns true. When startup
 * completes, the main window is re-subclassed and hidden, floating tool windows are hidden, and
 * toolbars and menu items are trimmed. Menu commands are registered in AddCommands and dispatched
 * in HandleCommand, either as actions queued to the engine or as commands forwarded to the last
 * program's editor pane.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

using com.torrimex.win32;

using log4net;

using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Common.VisualStudio.ShellCustomization;
using TorriMex.Studio;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Forms;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Logic;
using TorriMex.Studio.Project;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Tree;

using EnvDTE;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

using Studio.VSIntegration;
using Studio.VSIntegration.Designer.MobilePreview;
using Studio.VSIntegration.IntegrationScreens;

using com.torrimex.util;
using ObneLio.HybridStudio.Bridge;
using ObneLio.HybridStudio.MobilePreview;
using ObneLio.HybridStudio.Program;
using StudioDLLWrapper = TorriMex.Studio.Bridge.StudioDllWrapper;
using Thread = System.Threading.Thread;
using Window = EnvDTE.Window;

namespace ObneLio.HybridStudio
{
    /// <summary>
    /// This is the class that implements the package exposed by this assembly.
    /// The minimum requirement for a class to be considered a valid package for Visual Studio
    /// is to implement the IVsPackage interface and register itself with the shell.
    /// This package uses the helper classes defined inside the Managed Package Framework (MPF)
    /// to do it: it derives from the Package class that provides the implementation of the 
    /// IVsPackage interface and uses the registration attributes defined in the framework to
    /// register itself and its components with the shell.
    /// </summary>
    // The attributes on this package are used to register the package with 
    // the Visual Studio shell when this package is installed to the user's machine.
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)] // Info on this package for Help|About

    [ProvideMenuResource("Menus.ctmenu", 1)]
    [ProvideToolWindow(typeof(MobilePreview.HybridStudioMobilePreviewPane), PositionX = 250, PositionY = 250, Width = 160, Height = 180, Transient = false)]
    [Guid(Guids.guidStudioMainPackageString)]
    [ProvideKeyBindingTable(Guids.guidRepositoryEditorFactoryString, 102)]
#pragma warning restore 1591
    public sealed class HybridStudioPackage : StudioPackageBase
    {
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger
			(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		[DllImport("user32.dll")]
		public static extern bool EnableWindow(IntPtr hWnd, bool bEnable);
        public override bool ShouldCreateNodesForProgram { get { return false; } }
        #region Ctor

        /// <summary>
        /// Stores the dispatcher of the constructing thread, which DTEEvents_OnStartupComplete
        /// later uses to queue UI work. It also initializes CaptureTracker, whose Instance
        /// IgnoreMenuMode uses, and subscribes to the static dialog open/close event so the checker
        /// pane can follow dialogs.
        /// </summary>
        public HybridStudioPackage()
			: base()
		{
		    this.StudioCurrentDispatcher = Dispatcher.CurrentDispatcher;
		    CaptureTracker.Initialize();
			Trace.WriteLine (string.Format(CultureInfo.CurrentCulture, "Entering constructor for: {0}", this.ToString()));
			DialogWindow.DialogWindowStatusChanged += onOpenCloseDialogWindow;
		}
		
		/// <summary>
		/// Disables the checker integration pane's window while a dialog is open and enables it
		/// again when the dialog closes: open true gives enable false.
		/// </summary>
		private void onOpenCloseDialogWindow(bool open)
		{
			this.EnablePane(this.CheckerIntegrationPane, !open);
		}
    #endregion
        #region Members
    	public Dispatcher StudioCurrentDispatcher { get; private set; }

		protected override AncestorFormManager GetAncestorFormManagerObject()
		{
	        return new HybridStudioAncestorFormManager();
		}
        public override void IgnoreMenuMode()
        {
            CaptureTracker.Instance.IgnoreMenuMode();
        }

		/// <summary>
		/// Variable-change handlers are built exactly like break handlers, so this only forwards
		/// its arguments to CreateBreakInvoke.
		/// </summary>
		public object CreateVariableChangeInvoke(Logic logic, BrkLevel brkLevel, BrkType brkType, string text, bool isZoom, ReferencedKey reference, int formIsn, int controlIsn)
		{
            return CreateBreakInvoke(logic, brkLevel, brkType, text, isZoom, reference, formIsn, controlIsn);
		}

        /// <summary>
        /// Packs the handler description into a native HANDLER_INFO_ITEM and copies it into COM
        /// task memory. The pointer goes to the engine, which returns the object it builds for
        /// SpecialCode.ChangeCode. The enum values are narrowed to char to fit the struct's fields.
        /// </summary>
        public object CreateBreakInvoke(Logic logic, BrkLevel brkLevel, BrkType brkType, String text, bool isZoom, ReferencedKey reference, int formIsn, int controlIsn)
		{
	        StudioDLLWrapper.HANDLER_INFO_ITEM handlerInfoItem = new StudioDLLWrapper.HANDLER_INFO_ITEM();
			handlerInfoItem.brkLevel = (char)brkLevel;
			handlerInfoItem.brkType = (char)brkType;
			handlerInfoItem.text = text;
			handlerInfoItem.isZoom = isZoom;
			handlerInfoItem.reference = reference != null ? reference.Isn : 0; //reference is not always available
            handlerInfoItem.formIsn = formIsn;
            handlerInfoItem.controlIsn = controlIsn;

			IntPtr handlerInfoPtr = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(handlerInfoItem)); 
			// fDeleteOld is false because the block was just allocated and holds no earlier
			// structure whose fields would need freeing.
			System.Runtime.InteropServices.Marshal.StructureToPtr(handlerInfoItem, handlerInfoPtr, false);
			return StudioDLLWrapper.Instance.CreateSpecialObject((int)StudioDLLWrapper.SpecialCode.ChangeCode, handlerInfoPtr);
		}

		/// <summary>
		/// Asks the connector to close the task editor (argument true). Only if that succeeds does
		/// it tell the engine to go to breakIsn inside the object given by handle.
		/// </summary>
		public void GoToBreakInvoke(Task task, int handle, int taskLineIsn, int breakIsn)
		{
			if (HybridStudioConnector.CloseTaskEditor(true))
			    StudioDLLWrapper.Instance.GoToObject(handle, breakIsn);
		}

		public bool CloseTaskEditor()
		{
			return HybridStudioConnector.CloseTaskEditor();
		}

		/// <summary>
		/// While the connector is building a navigation path, commands are dropped. Otherwise the
		/// command is mapped to its engine action through MappedStudioCommandAttribute and queued.
		/// </summary>
		public void PutActionToQueue(StudioCommand command)
		{
			if (!HybridStudioConnector.NavigationStartTheCreateNavigationPath)
			{
				MgAction mgAaction = MappedStudioCommandAttribute.GetEquivalentAction(command);
				PutMagicActionToQueue(mgAaction);
			}   
		}
		public void PutMagicActionToQueue(MgAction mgAaction)
		{
			// With no program open in VS (LastProgramIsnInVS is 0), the action is queued without
			// touching the editor. Otherwise the task editor must close first, and if it refuses,
			// nothing is queued. Because of the short-circuit, CloseTaskEditor is never called
			// when the ISN is 0.
			if (HybridStudioConnector.LastProgramIsnInVS == 0 || HybridStudioConnector.CloseTaskEditor() )
			{
				StudioDLLWrapper.Instance.PutActionToQueue((int)mgAaction, 0);
			} 
		}
        

		/// <summary>
		/// The hide delegate closes the task editor with the argument true, while
		/// CloseMainWindowDelegate below uses the default call. Both report whether the editor
		/// closed.
		/// </summary>
		public bool HideMainWindowDelegate()
		{
			return HybridStudioConnector.CloseTaskEditor(true);
		}

		private bool CloseMainWindowDelegate()
		{
			return HybridStudioConnector.CloseTaskEditor();
		}

		public HybridTaskFactory CreateNewTaskFactoryDelegate(TorriMex.Studio.Program.Program program)
		{
			return new HybridTaskFactory(program);
		}

		/// <summary>
		/// The selected control is read from the current task's editor pane first, and then the
		/// task editor is closed. Only if that succeeds does the engine create the sub-task after
		/// afterTaskIndex, using the owning task's handle, the control's ISN, the parent form's ISN
		/// and the task's sub-task ISN. The selected item must be an IDesignerComponent, or the
		/// cast throws.
		/// </summary>
		public void CreateNewSubTaskDelegate(Task task, int afterTaskIndex)
		{
			IDesignerComponent selectedControl = (IDesignerComponent)GetTaskEditorPane(task.Program.CurrentTask.DisplayName).GetSelectedItemOnFormDesignerHost();
			if (CloseTaskEditor())
				StudioDLLWrapper.Instance.CreateNewSubTask(
					selectedControl.DesignerComponentPeer.ParentForm.Task.Handle, afterTaskIndex, selectedControl.DesignerComponentPeer.ControlData.Isn,
				selectedControl.DesignerComponentPeer.ParentForm.Isn, selectedControl.DesignerComponentPeer.ParentForm.Task.TaskId.subtaskIsn);
		}

        // The engine's calls into the Studio: task factories, breaks, sub-tasks, the main window.
        protected override void SetStudioCallbacks()
        {
            // Runs before the assignments below, so if the base sets any of the same members, the
            // values set here are the ones left in place.
            base.SetStudioCallbacks();
            ProjectManager.CreateTaskFactory = CreateNewTaskFactoryDelegate;
            ProjectManager.CreateBreakInvoke = CreateBreakInvoke;
            ProjectManager.CreateVariableChangeInvoke = CreateVariableChangeInvoke;
            ProjectManager.GoToBreakInvoke = GoToBreakInvoke;
            ProjectManager.CreateNewSubTask = CreateNewSubTaskDelegate;
            MainWindowHelper.HideMainWindow = HideMainWindowDelegate;
            MainWindowHelper.CloseMainWindow = CloseMainWindowDelegate;
            // Form rows in picklists are numbered by DisplayFormsIndexingStrategy. It gives each
            // form its 1-based place among its task's display forms, not a running count.
            PicklistPresenterFactory.IndexingStrategy = new DisplayFormsIndexingStrategy();
        }

        /// <summary>
        /// Set in InitializeStudioDll, so it is null until the engine starts loading.
        /// </summary>
        public HybridStudioConnector HybridStudioConnector { get; set; }

		BreakPointIntegrationPane breakPointIntegrationPane { get; set; }
		/// <summary>
		/// Created on first access through FindToolWindow with create set, then cached in the
		/// backing property. A COMException is thrown if the shell returns no pane.
		/// </summary>
		public BreakPointIntegrationPane BreakPointIntegrationPane
		{
			get
			{
				if (breakPointIntegrationPane == null)
				{
					breakPointIntegrationPane = (BreakPointIntegrationPane)FindToolWindow(typeof(BreakPointIntegrationPane), 0, true);
					if (breakPointIntegrationPane == null)
						throw new System.Runtime.InteropServices.COMException("Can not create BreakPointIntegrationPane");
				}
				return breakPointIntegrationPane;
			}
		}

        #endregion
        #region Private methods

        /// <summary>
        /// Looks up the DTE window behind the pane's frame and enables or disables its native
        /// handle, which turns input to the pane on or off. Frames whose extension object is not an
        /// EnvDTE.Window are left as they are.
        /// </summary>
        private void EnablePane(IntegrationPane pane, bool enable)
		{
			IVsWindowFrame vsWindowFrame = pane.Frame as IVsWindowFrame;
            object frameWindow;
            vsWindowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_ExtWindowObject, out frameWindow);
            if (frameWindow is EnvDTE.Window)
                NativeWindowCommon.EnableWindow((IntPtr)((EnvDTE.Window) frameWindow).HWnd, enable);
		}

        /// <summary>
        /// Does nothing while the studio is terminating. After the base handling, the engine is
        /// told about integration-pane focus. A pane losing focus is deactivated; a pane gaining
        /// focus is activated only when the window that lost focus was not an integration pane. For
        /// example, when focus moves from one integration pane to another, only the deactivation is
        /// sent.
        /// </summary>
        public override void HandleIntgrationPaneActivation(Window LostFocus, Window GotFocus)
        {
            if (HybridStudioConnector.StudioIsTerminating)
                return;
            base.HandleIntgrationPaneActivation(LostFocus, GotFocus);
			IVsWindowFrame FrameLostFocus = null, FrameGotFocus = null;
			if (LostFocus != null)
				windowsFrames.TryGetValue(LostFocus, out FrameLostFocus);
			// Filled by IsIntegrationPane with the pane's hash code, which is the value handed to
			// the engine to identify the pane.
			int hwnd = 0;
			if (FrameLostFocus != null && IsIntegrationPane(FrameLostFocus, ref hwnd))
            {
			    StudioDLLWrapper.Instance.DeactivateIntegrationPane(hwnd);
			}
            else if (GotFocus != null)
            {
                windowsFrames.TryGetValue(GotFocus, out FrameGotFocus);
                if (FrameGotFocus != null && IsIntegrationPane(FrameGotFocus, ref hwnd))
                    StudioDLLWrapper.Instance.ActivateIntegrationPane(hwnd);
            }
        }

        /// <summary>
        /// Returns true only when the frame belongs to an IntegrationPane. integrationPaneHwnd is
        /// left unchanged when it does not.
        /// </summary>
        private bool IsIntegrationPane(IVsWindowFrame frame, ref int integrationPaneHwnd)
        {
            bool result = false;
            IntegrationPane integrationPane = IntegrationPane.GetIntegerationPane(frame);
            if (integrationPane != null)
            {
                result = true;
                integrationPaneHwnd = integrationPane.GetHashCode();
            }
            return result;
        }

		protected override System.Type MobilePreviewPaneType => typeof(HybridStudioMobilePreviewPane);

		/// <summary>
		/// Each access asks the shell for the pane with create set, rather than caching it as
		/// BreakPointIntegrationPane does. A null result becomes a COMException.
		/// </summary>
		public override MobilePreviewPane MobilePreviewPane
		{
			get
			{
				HybridStudioMobilePreviewPane pane = (HybridStudioMobilePreviewPane)FindToolWindow
					(typeof(HybridStudioMobilePreviewPane), 0, true);
				if (pane == null)
				{
					throw new System.Runtime.InteropServices.COMException("Can not create MobilePreviewPane");
				}
				return pane;
			}
		}

		/// <summary>
		/// The order is fixed. The wrapper gets the hybrid imports before the base runs, and the
		/// connector exists before the engine starts loading. EndDllInitialization, the consumed
		/// assemblies and the form state come only after waitForOldStudioToLoad is signalled. The
		/// method returns false when BeginDllInitialization fails or when the studio started
		/// terminating during the wait; exceptions are logged and rethrown.
		/// </summary>
		protected override bool InitializeStudioDll()
		{
			log.Info("Initializing the studio dll.");
			try
			{
                StudioDLLWrapper.Initialize(new HybridStudioDllImports());
			    base.InitializeStudioDll();
                this.HybridStudioConnector = new HybridStudioConnector(this);
                if (!StudioInitializer.BeginDllInitialization())
			        return false;
                // WaitOne has no timeout, so this thread stays blocked until the connector sets
                // the handle.
                this.HybridStudioConnector.waitForOldStudioToLoad.WaitOne(); 
			    //wait untill the studio is initialized, otherwise the rest of the code may be wrong.
			    if (HybridStudioConnector.StudioIsTerminating)
			        return false;
			    StudioInitializer.EndDllInitialization();
                StudioInitializer.InitializeConsumedAssemblies();
                this.LoadFormState();
                // From here on, dialog windows take their rectangles from FormStateManager.
                DialogWindow.getDialogWindowRect = FormStateManager.GetInstance().GetWindowRectangle;
			}
			catch (Exception ex)
			{
				log.Error("Failed initializing the studio dll", ex);
				// A bare throw keeps the original stack trace after the error is logged.
				throw;
			}
			log.Debug("Finished initializing studio dll.");
			return true;
		}

        /// <summary>
        /// Callers get null instead of a pane when the environment is not a full task editor, so
        /// they must check for it.
        /// </summary>
        public override TaskTreeWindowPane TaskTreePane
        {
            get
            {
                if (StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
                    return base.TaskTreePane;
                else
                    return null;
            }
        }

	    public override EditorPaneBase CreateTaskEditorPane(Package package, string pszMkDocument, string pszPhysicalView, object nodeInfo, IUIContext uiContext, GartaniaProjectNode mgxpaProject)
	    {
	        return new HybridTaskEditorPane(package, pszMkDocument, pszPhysicalView, nodeInfo, uiContext, mgxpaProject);
	    }

	    public void HideMainWindow()
        {
            MainWindowHelper.Hide();
        }

        public void ShowMainWindow()
        {
            MainWindowHelper.Show();
        }

        /// <summary>
        /// After the base handling, the engine runs StudioDllInitThread. UI work is then queued on
        /// the captured dispatcher at Render priority, so it runs after this handler returns: the
        /// VS main window is re-subclassed and hidden, floating tool windows are hidden, and the
        /// main window is taken off the task bar. The rest trims toolbars and menus.
        /// </summary>
        protected override void DTEEvents_OnStartupComplete()
		{
		    base.DTEEvents_OnStartupComplete();
            StudioDLLWrapper.Instance.StudioDllInitThread();
		    StudioCurrentDispatcher.BeginInvoke(
		        (Action) delegate
		        {
		            MainWindowHelper.Instance.ReSubclassVSMainWindow((IntPtr) DTE.MainWindow.HWnd);
		            MainWindowHelper.Hide();
                    ForEachToolWindow(HideFloatingWindow);
		            MainWindowHelper.RemoveFromTaskBar();
		        },
            DispatcherPriority.Render);

            // Layout and Standard toolbars are shown, and Text Editor and Compare Files are
            // hidden.
            CommandBars commandBars = DTE.CommandBars as CommandBars;
            commandBars["Layout"].Visible = true;
            commandBars["Standard"].Visible = true;
            commandBars["Text Editor"].Visible = false;
            commandBars["Compare Files"].Visible = false;

            // Items are named by a bar path with segments joined by the | character, plus the item
            // caption. They are collected first and removed from DTE in one RemoveItems call.
            CommandBarItemsRemover commandBarItemsRemover = new CommandBarItemsRemover();
            commandBarItemsRemover.AddItemsForRemoval("MenuBar|Debug", new string[]
            {
                "Clear All DataTips",
                "Export DataTips ...",
                "Import DataTips ...",
                "Options and Settings..."
            });

            commandBarItemsRemover.AddItemsForRemoval("MenuBar|View|Other Windows", new string[] { "Document Outline" });
            
            commandBarItemsRemover.AddItemsForRemoval("MenuBar|View", new string[]
            {
                "Navigate Forward",
                "Navigate Backward",
                "Class View",
                "Toolbars"
            });

            commandBarItemsRemover.AddItemsForRemoval("MenuBar|File", new string[] { "Save All" });
            commandBarItemsRemover.AddItemsForRemoval("MenuBar|Tools", new string[] { "Choose Toolbox Items...", "Customize..."});

            commandBarItemsRemover.RemoveItems(DTE);

            // The constructor argument picks a command bar other than the menu bar, so these paths
            // start at Debug, and at Standard below.
            CommandBarItemsRemover categoryRemover = new CommandBarItemsRemover("Debug");
            categoryRemover.AddItemsForRemoval("Debug", new [] { "Parallel Tasks" });
            categoryRemover.AddItemsForRemoval("Debug|Windows", new [] { "Parallel Stacks" });
            categoryRemover.RemoveItems(DTE);

            CommandBarItemsRemover standardCbRemover = new CommandBarItemsRemover("Standard");
            standardCbRemover.AddItemsForRemoval("Standard", new [] { "Save All", "Find", "Navigate Forward", "Navigate Backward" });
            standardCbRemover.RemoveItems(DTE);

            // Hiding the Debug bar comes last and any exception is swallowed, so a failure here
            // cannot stop the rest of startup.
            try
            {
                commandBars["Debug"].Visible = false;
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// Adds engine commands on top of the base set. It also moves ProgramContext's status query
        /// from the shared QueryCommandStatus to its own handler and adds toggles for the Standard
        /// and Layout toolbars.
        /// </summary>
        protected override void AddCommands(OleMenuCommandService mcs)
        {
            base.AddCommands(mcs);
			//the addCommand is ** requierd ** (even it is not needed..) in order to VS to enable the 
			//new button/shortcut. Else it wil be disabled.
            AddCommand(mcs, Guids.guidMagicStudioCmdSet, new CommandType(StudioCommand.ForceToRun));
            AddCommand(mcs, Guids.guidMagicStudioCmdSet, new CommandType(StudioCommand.ForceToRunNoLog));
            AddCommand(mcs, Guids.guidMagicStudioCmdSet, new CommandType(StudioCommand.ExportWeb));
            AddCommand(mcs, Guids.guidMagicStudioCmdSet, new CommandType(StudioCommand.RightToLeftEnvironment));
            AddCommand(mcs, Guids.guidMagicStudioCmdSet, new CommandType(StudioCommand.LeftToRightEnvironment));
            AddCommand(mcs, Guids.guidMagicStudioCmdSet, new CommandType(StudioCommand.RightToLeftLanguage));
            AddCommand(mcs, Guids.guidMagicStudioCmdSet, new CommandType(StudioCommand.LeftToRightLanguage));
            // Program context runs on the editor of the last program: its status asks for that editor.
            OleMenuCommand programContext = AddCommand(mcs, Guids.guidMagicStudioCmdSet, new CommandType(StudioCommand.ProgramContext));
            // Removes QueryCommandStatus if AddCommand attached it, so only the handler added next
            // sets Enabled.
            programContext.BeforeQueryStatus -= QueryCommandStatus;
            programContext.BeforeQueryStatus += programContext_BeforeQueryStatus;
            AddCommand(mcs, Guids.guidMagicStudioCmdSet, new CommandType(StudioCommand.HideEditor));

            CommandBars commandBars = DTE.CommandBars as CommandBars;
            // Each toggle stores its CommandBar in the command's Properties under "commandbar",
            // where the status and click handlers read it back through GetCommandBar.
            OleMenuCommand menuCommand = CreateToolbarVisibilityMenuCommand(GuidList.guidMagicToolbars, 0xF001,
                commandBars["Standard"]);
            mcs.AddCommand(menuCommand);

            menuCommand = CreateToolbarVisibilityMenuCommand(GuidList.guidMagicToolbars, 0xF002,
                commandBars["Layout"]);
            mcs.AddCommand(menuCommand);

        }

        /// <summary>
        /// Enabled only while an editor of the last program opened in VS is open, the pane that
        /// HandleCommand hands the command to.
        /// </summary>
        private void programContext_BeforeQueryStatus(object sender, EventArgs e)
        {
            IVsWindowFrame frame;
            ((OleMenuCommand)sender).Enabled = GetEditorPaneBase(new ProgramMatcher(HybridStudioConnector.LastProgramIsnInVS).match, out frame) != null;
        }

        private OleMenuCommand CreateToolbarVisibilityMenuCommand(Guid commandGuid, int commandId, CommandBar commandBar)
        {
            CommandID commandID = new CommandID(commandGuid, commandId);
            OleMenuCommand menuCommand = new OleMenuCommand(ToolbarVisibilityCommandHandler, commandID);
            menuCommand.BeforeQueryStatus += new EventHandler(menuItem_BeforeQueryStatus);
            menuCommand.Properties.Add("commandbar", commandBar);
            return menuCommand;
        }

        private CommandBar GetCommandBar(OleMenuCommand menuItem)
        {
            return (CommandBar)menuItem.Properties["commandbar"];
        }

        /// <summary>
        /// Shows the toggle as checked while its toolbar is visible.
        /// </summary>
        private void menuItem_BeforeQueryStatus(object sender, EventArgs e)
        {
            OleMenuCommand menuCommand = sender as OleMenuCommand;
            menuCommand.Checked = GetCommandBar(menuCommand).Visible;
        }

        /// <summary>
        /// Flips the visibility of the toolbar stored on the command.
        /// </summary>
        private void ToolbarVisibilityCommandHandler(object sender, EventArgs e)
        {
            OleMenuCommand menuCommand = sender as OleMenuCommand;
            CommandBar commandBar = GetCommandBar(menuCommand);
            commandBar.Visible = !commandBar.Visible;
        }

        public delegate void ActionDelegate(string KeyName, IVsWindowFrame frame);

        /// <summary>
        /// Walks the shell's window frames one at a time and calls d for each frame with a
        /// non-empty caption, passing the key GetRegistryKey makes from that caption. A failing
        /// HRESULT throws. The loop ends at the first non-zero success code, such as S_FALSE when
        /// the enumeration is exhausted.
        /// </summary>
        public void ForEachToolWindow(ActionDelegate d)
        {
            IVsUIShell4 shell = (IVsUIShell4)Package.GetGlobalService(typeof(SVsUIShell));
            IEnumWindowFrames enumerator;
            uint flags = 0x80FFFFFF;
            ErrorHandler.ThrowOnFailure(shell.GetWindowEnum(flags, out enumerator));

            IVsWindowFrame[] frames = new IVsWindowFrame[1];
            uint FramesGot = 0;
            int hr = 0;
            while (hr == 0)
            {
                hr = enumerator.Next(1, frames, out FramesGot);
                ErrorHandler.ThrowOnFailure(hr);

                // The last call to Next can return no frame, so frames[0] is used only when
                // exactly one was fetched.
                if (FramesGot == 1)
                {
                    Object obj;
                    frames[0].GetProperty((int)__VSFPROPID.VSFPROPID_Caption, out obj);
                    if (!String.IsNullOrEmpty((String)obj))
                    {
                        string KeyName = GetRegistryKey((String)obj);
                        d(KeyName, frames[0]);
                    }
                }
            }
        }

		/// <summary>
		/// All task editor windows share one key: any caption starting with the Task_s resource
		/// maps to Task_s itself. For example, two task windows whose captions both begin with
		/// Task_s save to, and restore from, the same value.
		/// </summary>
		private string GetRegistryKey(string captionTxt)
		{
			String KeyName = captionTxt;
			if (captionTxt.StartsWith(TorriMex.Studio.Properties.Resources.Task_s))
				KeyName = TorriMex.Studio.Properties.Resources.Task_s;
			return KeyName;
		}

		/// <summary>
		/// Find results, checker results and find/replace windows are never managed. The mobile
		/// form preview is managed only while the last form is rich client. Every other key is
		/// managed.
		/// </summary>
		private bool ShouldManage(String KeyName)
		{
			bool result = false;
            if (KeyName.Equals(TorriMex.Studio.Properties.Resources.FindResult_s) || KeyName.Equals(TorriMex.Studio.Properties.Resources.CheckerResult_s))
				result = false;
            else if (KeyName.Equals(TorriMex.Studio.Properties.Resources.FeFindReplace_s))
				result = false;
            else if (!KeyName.Equals(TorriMex.Studio.Properties.Resources.MobileFormPreview_s) || (KeyName.Equals(TorriMex.Studio.Properties.Resources.MobileFormPreview_s)
                && HybridStudioConnector.IsLastFormIsRichClient))
				result = true;
			return result;
		}

        /// <summary>
        /// A frame counts as floating when the text of its frame-mode property equals VSFM_Float.
        /// </summary>
        private bool IsFloatingWindow(IVsWindowFrame frame)
        {
            object framePosition;
            frame.GetProperty((int)__VSFPROPID.VSFPROPID_FrameMode, out framePosition);
			return framePosition.ToString().Equals("VSFM_Float");
        }

		/// <summary>
		/// The old value is deleted first, so a managed window that is no longer floating keeps no
		/// entry. For a floating window it stores true when IsVisible returns S_OK (0), meaning
		/// visible, and false otherwise.
		/// </summary>
		public void SaveFloatingWindowStateInRegistry(String KeyName, IVsWindowFrame frame)
		{
			if (ShouldManage(KeyName))
			{
				MgRegistry.Instance.DeleteCurrentUserKeyValue(MgRegistry.Instance.MAGIC_REG_KEY_HYBRID, KeyName);
				if (IsFloatingWindow(frame))
				{
					bool isEnabled = frame.IsVisible() == 0;
					MgRegistry.Instance.SetCurrentUserKeyValue(MgRegistry.Instance.MAGIC_REG_KEY_HYBRID, KeyName, isEnabled);
				}
			}
		}

		/// <summary>
		/// Only floating, managed windows are touched. With no stored value, the window is shown
		/// without taking focus. A stored value equal to the string "True" shows it, and any other
		/// value hides it.
		/// </summary>
		public void RestoreFloatingWindowsState(String KeyName, IVsWindowFrame frame)
		{
			if (IsFloatingWindow(frame) && ShouldManage(KeyName))
			{
				Object objValue = MgRegistry.Instance.GetCurrentUserKeyValue(MgRegistry.Instance.MAGIC_REG_KEY_HYBRID, KeyName);
				if (objValue == null)
				{
					frame.ShowNoActivate();
					return;
				}

				if (Object.Equals(objValue, "True"))
				{
					frame.ShowNoActivate();
				}
				else
				{
					frame.Hide();
				}
			}
		}

        public void HideFloatingWindow(String KeyName, IVsWindowFrame frame)
        {
            if (IsFloatingWindow(frame))
            {
                frame.Hide();
            }
        }

		/// <summary>
		/// State is saved for every window before any are hidden, because hiding first would record
		/// every floating window as not visible.
		/// </summary>
		public void SaveFloatingWindowsState()
		{
			ForEachToolWindow(SaveFloatingWindowStateInRegistry);
            ForEachToolWindow(HideFloatingWindow);
		}

		public void RestoreFloatingWindowsState()
		{
			ForEachToolWindow(RestoreFloatingWindowsState);
		}

        /// <summary>
        /// The sender's command ID is read as a StudioCommand. The seven engine commands are queued
        /// as engine actions, HideEditor closes the task editor through the connector, and anything
        /// else goes to the base handler.
        /// </summary>
        protected override void HandleCommand(object sender, EventArgs e)
        {
            StudioCommand cmdIDfromSender = (StudioCommand)((MenuCommand)sender).CommandID.ID;
            switch (cmdIDfromSender)
            {
				case StudioCommand.ForceToRun:
				case StudioCommand.ExportWeb:
				case StudioCommand.ForceToRunNoLog:
				case StudioCommand.RightToLeftEnvironment:
				case StudioCommand.LeftToRightEnvironment:
				case StudioCommand.RightToLeftLanguage:
				case StudioCommand.LeftToRightLanguage:
					PutActionToQueue(cmdIDfromSender);
                    break;
				case StudioCommand.ProgramContext:
                    // The base handler runs first. The command then goes to the editor pane of the
                    // last program opened in VS, which shows itself (TaskEditorPane.HandleCommand).
                    base.HandleCommand(sender, e);
					IVsWindowFrame frame;
					// The command is enabled only while such a pane exists (see
					// programContext_BeforeQueryStatus). The pane found must be a TaskEditorPane.
					var pane = (GetEditorPaneBase(new ProgramMatcher(HybridStudioConnector.LastProgramIsnInVS).match, out frame)) 
						as TaskEditorPane;
					pane.HandleTaskCommand(sender, e);
					break;
                case StudioCommand.HideEditor:
                    HybridStudioConnector.CloseTaskEditor(false, true);
                    break;
				default:
                    base.HandleCommand(sender, e);
                    break;
            }
        }

    }
}
