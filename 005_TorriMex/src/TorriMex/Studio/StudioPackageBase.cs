/*
 * Registers a Visual Studio project package for the Gartania project type, its repository editor
 * and a set of tool windows. It routes menu commands, window activation and solution option
 * storage to the Studio's ProjectManager and to the editor panes. Initialize wires everything in a
 * fixed order: the Studio dispatcher, the dialog registry delegates, the engine start (which can
 * end the setup early), the callbacks, the repository table, the helpers, the dialog command
 * hooks, the menu commands, the start interceptors, the factories and last the DTE event handlers.
 * The windowsFrames dictionary maps each EnvDTE window to its shell frame; AddFrame fills it and
 * window closing empties it. Every editor lookup here walks that dictionary to reach the
 * EditorPaneBase held as the frame's DocData, while QueryCommandStatus and HandleCommand switch on
 * the command ID to set a command's state and run it.
 */
using EnvDTE;
using Microsoft.VisualStudio.Project;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using TorriMex.Common;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.CreateCabinet;
using TorriMex.Studio.Designer;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Export;
using TorriMex.Studio.Forms.Dialog.Web.WebCommonUtils;
using TorriMex.Studio.NodeTypes.Repository;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using Studio.VSIntegration;
using Studio.VSIntegration.CommandHandling;
using Studio.VSIntegration.Designer.MobilePreview;
using Studio.VSIntegration.Designer.ModelsToolbox;
using Studio.VSIntegration.Dialogs;
using Studio.VSIntegration.Helpers;
using Studio.VSIntegration.IntegrationScreens;
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TorriMex.Common.Controls.DataGrid;
using TorriMex.Studio.Forms.Dialog.Web;
using TorriMex.Studio.Forms.Dialog.Web.WebGenerationSettings;
using TorriMex.Studio.Helpers;
using TorriMex.Studio.Import;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Utils;
using Microsoft.Build.Exceptions;
using Window = EnvDTE.Window;
using Microsoft.VisualStudio.Text.UI;
using TorriMex.Studio.Tree;
using log4net;
using System.Reflection;
using System.IO;
using System.Globalization;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Designer.VariablesToolbox;
using MsVsShell = Microsoft.VisualStudio.Shell;


namespace TorriMex.Studio
{
    // The registration attributes are read when the package is registered, not while it runs. The
    // project factory claims .xpaproj and .edp files, and the repository editor factory is offered
    // for .xml files at priority 50 with code, designer and text logical views. ProvideAutoLoad
    // with the NoSolution context loads the package once that UI context is active, so Initialize
    // can run before any project opens. The toolbox and mobile preview panes are kept between
    // sessions (Transient = false), while the integration and task tree panes are transient.
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [ProvideProjectFactoryAttribute(typeof(GartaniaProjectFactory), "Gartania",
        "Gartania Project Files (*.xpaproj,*.edp);*.xpaproj,*.edp", "xpaproj",
        "xpaproj;edp", @".\NullPath", LanguageVsTemplate = "Gartania Project",
        NewProjectRequireNewFolderVsTemplate = false)]
    [ProvideEditorFactory(typeof(RepositoryEditorFactory), 113)]
    [ProvideEditorExtension(typeof(RepositoryEditorFactory), ".xml", 50, NameResourceID = 113)]
    [ProvideEditorLogicalView(typeof(RepositoryEditorFactory), VSConstants.LOGVIEWID.Code_string)]
    [ProvideEditorLogicalView(typeof(RepositoryEditorFactory), VSConstants.LOGVIEWID.Designer_string)]
    [ProvideEditorLogicalView(typeof(RepositoryEditorFactory), VSConstants.LOGVIEWID.TextView_string)]
    [ProvideToolWindow(typeof(VariableToolboxPane), PositionX = 250,
        PositionY = 250, Width = 160, Height = 180, Transient = false)]
    [ProvideToolWindow(typeof(ModelToolboxPane), PositionX = 250,
        PositionY = 250, Width = 160, Height = 180, Transient = false)]
    [ProvideToolWindow(typeof(MobilePreviewPane), PositionX = 250,
        PositionY = 250, Width = 160, Height = 180, Transient = false)]
    [ProvideAutoLoad(VSConstants.UICONTEXT.NoSolution_string)]
    [ProvideToolWindow(typeof(BreakPointIntegrationPane), PositionX = 0,
        PositionY = 250, Width = 160, Height = 180, Transient = true)]
    [ProvideToolWindow(typeof(CheckerIntegrationPane), PositionX = 0,
        PositionY = 250, Width = 160, Height = 180, Transient = true)]
    [ProvideToolWindow(typeof(CRFIntegrationPane), PositionX = 0,
        PositionY = 250, Width = 160, Height = 180, Transient = true)]
    [ProvideToolWindow(typeof(TaskTreeWindowPane), PositionX = 250,
        PositionY = 250, Width = 160, Height = 180, Transient = true)]
    public abstract class StudioPackageBase : Microsoft.VisualStudio.Project.ProjectPackage
    {
        #region Private members
        // Static table of repository nodes keyed by their display title, rebuilt by each
        // Initialize and read by ActivateNodeEditor and the internal RepositoryInfo property. It
        // stays null when Initialize returns before filling it, so ActivateNodeEditor needs a
        // completed Initialize.
        private static Dictionary<string, RepositoryInfo> repositoryInfo;
        // Editor factories created in Initialize; each one is also registered with the shell, and
        // this list keeps them referenced for the package's lifetime.
        private List<IVsEditorFactory> editorFactories = new List<IVsEditorFactory>();
        private GartaniaProjectFactory projectFactory;
        // One mapping table passed to every MappedCommandsTargetHook this package creates.
        // CreateMappedCommandsTargetHook writes the base mappings into it each time it runs, and
        // UpdateExpressionMappingCommandsInvoke adds or removes the expression mappings on this
        // same object, which every hook holds.
        private MappedCommandsService defaultCommandsService = new MappedCommandsService();
        // Hooks created in Initialize and registered with the dialogs' show-dialog callbacks; the
        // fields keep them for the package's lifetime.
        private MappedCommandsTargetHook dialogWindowCommandsHook;
        private MappedCommandsTargetHook quickExpressionDialogCommandsHook;
        private ReadOnlyPresenterTargetHook readOnlyPresenterTargetHook;
        private PersistTargetSizeHook persistSizeTargetHook;
        // Built in Initialize and passed by ref to the navigation dialog, which may replace it;
        // HandleCommand then asks this field for the navigation path to execute.
        ParameterizedNavigationPathFactory navigationPathFactory;
        private PackagePropertyGridHelper propertyGridHelper;
        PackageStatusBarHelper statusBarHelper;
        internal CommandShortcutHelper commandShortcutHelper;
        // Logger named after StudioPackageBase: in a static field initializer the current method
        // belongs to this class, so derived packages also log under the base class's name.
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        // Window handle of the last window whose frame held an EditorPaneBase when it gained
        // focus. FocusOnWindow sets it and GetLastFocusedEditor matches on it; it stays zero until
        // an editor is focused.
        private int lastEditorHwnd;
        // The DTE event objects are kept in fields because an EnvDTE event source that is only
        // referenced locally can be collected, and its handlers then stop firing.
        private EnvDTE.DTEEvents eventsObj;
        private EnvDTE.WindowEvents windowEvents;
        // Option keys registered in the constructor; the shell hands the stream for each one to
        // OnLoadOptions and OnSaveOptions. Only the ancestor form key is read or written in this
        // class.
        private const string ANCESTOR_FORM_INFO_STRING = "AncestorFormInformation";
        private const string WEB_CLIENT_GENERATE_INFO_STRING = "WebClientGenerateInformation";
        // Interceptors for the Start and Start Without Debugging commands, kept so their
        // AfterExecute handlers stay attached.
        VSCommandInterceptor startCommandInterceptor;
        VSCommandInterceptor startWithoutDebugCommandInterceptor;
        // Maps each EnvDTE window to its shell frame. AddFrame adds entries and the WindowClosing
        // handler removes them, so a window that was never added is invisible to every editor
        // lookup below.
        protected Dictionary<Window, IVsWindowFrame> windowsFrames = new Dictionary<Window, IVsWindowFrame>();
        #endregion

        #region Properties

        // Set in Initialize; DTEEvents_OnStartupComplete uses it, so it has to be set before the
        // shell reports that startup is complete.
        public ToolBoxHelper ToolBoxHelper
        {
            get;
            set;
        }
        public PackagePropertyGridHelper PropertyGridHelper
        {
            get { return propertyGridHelper; }
        }

        // Forwards to propertyGridHelper, so it is usable only after Initialize has created the
        // helper.
        internal PropertyGrid PropertyGrid
        {
            get
            {
                return propertyGridHelper.PropertyGrid;
            }
        }
        // Built through the virtual GetAncestorFormManagerObject, so a derived package can supply
        // its own manager.
        public AncestorFormManager AncestorFormManager
		{
            get;
            private set;
		}
        public DocumentOutline DocumentOutline
        {
            get;
            private set;
        }

        // Virtual with a fixed true in this class; a derived package can return false.
        public virtual bool ShouldCreateNodesForProgram { get { return true; } }

	    // Created by InitializeStudioDll in this class; the public setter lets a derived engine
	    // start or other code replace it.
	    public CollectionChangesNotify CollectionChangesNotify { get; set; }

		#endregion Properties
        #region Constructor
        // Option keys are added here, before the shell can ask the package for solution options; a
        // key added later would not get its stream. The constructor also hands ProjectManager the
        // delegate it calls to switch the expression command mappings on and off.
        public StudioPackageBase()
            : base()
        {
            base.AddOptionKey(ANCESTOR_FORM_INFO_STRING);
            base.AddOptionKey(WEB_CLIENT_GENERATE_INFO_STRING);
            ProjectManager.UpdateExpressionMappingCommandsInvoke =
                UpdateExpressionMappingCommandsInvoke;
        }

        // True adds the twelve expression command mappings to the shared table and false removes
        // them; ProjectManager calls this through the delegate set in the constructor, and the two
        // virtual methods let a derived package change the lists.
        public void UpdateExpressionMappingCommandsInvoke(bool set)
        {
            if (set)
                AddExpressionCommandsToMappedCommandsTargetHook();
            else
                RemoveExpressionCommandsFromMappedCommandsTargetHook();

        }

        #endregion Constructor

        #region Initialization
        // Visual Studio calls this once the package is sited. The engine starts first; when it
        // does not start, the package stays without commands. Then the Studio's callbacks, then
        // the helpers, the dialog hooks, the commands and the factories.
        protected override void Initialize()
        {
            // base.Initialize runs first so the package's services and the base project package
            // are ready before any GetService or DTE call below.
            base.Initialize();
            log.Info("Initializing the studio package.");
            // The handler only logs terminating exceptions; it does not stop the process from
            // ending.
            AppDomain.CurrentDomain.UnhandledException += AppDomain_UnhandledException;
            // Visual Studio sites the package on its UI thread: the Studio's work is invoked there.
            ProjectManager.StudioDispatcher = Dispatcher.CurrentDispatcher;
            // Static field: whichever package ran Initialize last is the one NavigationPathFactory
            // uses.
            NavigationPathFactory.package = this;
            navigationPathFactory = new ParameterizedNavigationPathFactory(this);
            // Set before InitializeStudioDll, so dialogs can find their stored bounds even when
            // the engine start fails and Initialize returns early.
            SetDialogRegistryKeys();
            // An early return also leaves repositoryInfo, the helpers, the dialog hooks, the
            // factories and the DTE event handlers unset, so the members that use them are not
            // usable in that state.
            if (!InitializeStudioDll())
                return;
            SetStudioCallbacks();

            // Recreated on each Initialize. Index records insertion order: Models_s gets 0, Data_s
            // 1, Programs_s 2, Helps_s 3, Rights_s 4, Menus_s 5, CRR_s 6 and DataSources_s 7.
            repositoryInfo = new Dictionary<string, RepositoryInfo>();
            // Each entry names the node's display title, the screen type used as its editor and
            // the XML file under the project's Source folder that ActivateNodeEditor opens.
            AddRepositoryInfo(Resources.Models_s, typeof(global::TorriMex.Studio.Repositories.Models.ModelsRepositoryScreen), "Models.xml");
            AddRepositoryInfo(Resources.Data_s, typeof(global::TorriMex.Studio.Repositories.Tables.DataRepositoryPresenter), "DataSources.xml");
            AddRepositoryInfo(Resources.Programs_s, typeof(global::TorriMex.Studio.Repositories.Programs.ProgramsRepositoryScreen), "Progs.xml");
            AddRepositoryInfo(Resources.Helps_s, typeof(global::TorriMex.Studio.Repositories.Helps.HelpsRepositoryScreen), "Helps.xml");
            AddRepositoryInfo(Resources.Rights_s, typeof(global::TorriMex.Studio.Repositories.Rights.RightsRepositoryScreen), "Rights.xml");
            AddRepositoryInfo(Resources.Menus_s, typeof(global::TorriMex.Studio.Repositories.Menus.MenusRepositoryScreen), "Menus.xml");
            AddRepositoryInfo(Resources.CRR_s, typeof(global::TorriMex.Studio.Repositories.CRR.ComponentsRepositoryScreen), "Comps.xml");
            // The data sources command opens the same node as Data_s: the node takes the first entry of its file.
            AddRepositoryInfo(Resources.DataSources_s, typeof(global::TorriMex.Studio.Repositories.Tables.DataRepositoryPresenter), "DataSources.xml");
            // The helpers receive the package itself so they can reach its services and DTE; they
            // are created before the event handlers that call them are attached.
            propertyGridHelper = new PackagePropertyGridHelper(this);
            statusBarHelper = new PackageStatusBarHelper(this);
            commandShortcutHelper = new CommandShortcutHelper(this);
            ToolBoxHelper = new ToolBoxHelper(this);
            AncestorFormManager = GetAncestorFormManagerObject();
            DocumentOutline = new DocumentOutline(this);

            // Each call to CreateMappedCommandsTargetHook writes the same base mappings into the
            // shared table and returns a new hook, so the dialog window hook and the quick
            // expression hook share one table.
            dialogWindowCommandsHook = CreateMappedCommandsTargetHook();
            dialogWindowCommandsHook.RegisterWith(DialogWindow.RegisterShowDialogHook);
            quickExpressionDialogCommandsHook = CreateMappedCommandsTargetHook();
            quickExpressionDialogCommandsHook.RegisterWith(global::Studio.VSIntegration.Expressions.QuickExpressionEditor.CodeEditorDialog.RegisterShowDialogHook);
            // Three hooks are registered with the same DialogWindow callback: command mapping,
            // read-only presenter and size persistence.
            readOnlyPresenterTargetHook = CreateReadOnlyPresenterTargetHook();
            readOnlyPresenterTargetHook.RegisterWith(DialogWindow.RegisterShowDialogHook);
            persistSizeTargetHook = CreatePersistSizeTargetHook();
            persistSizeTargetHook.RegisterWith(DialogWindow.RegisterShowDialogHook);
            // The secondary property list dialog gets its own size hook, which is not kept in a
            // field, plus the properties dialog commands hook below.
            CreatePersistSizeTargetHook().RegisterWith(global::TorriMex.Studio.Property.PropertiesViewModels.UIEditors.SecondaryPropertyListSelectionDialog.RegisterShowDialogHook);
            // The properties dialog hands its keys to this hook (IPreProcessMessage) and is itself
            // the command target of the package's binding scope (IOleCommandTarget).
            var propertiesDialogCommandsHook = new global::TorriMex.Common.VisualStudio.CommandHandling.WinFormsCommandsRedirectingHook(this, null);
            propertiesDialogCommandsHook.AddTranslationScope(Guids.guidRepositoryEditorFactory);
            propertiesDialogCommandsHook.RegisterWith(global::TorriMex.Studio.Property.PropertiesViewModels.UIEditors.SecondaryPropertyListSelectionDialog.RegisterShowDialogHook);

            // When the menu command service is absent, no command is added, but the interceptors,
            // factories and event handlers are still set up.
            var mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
            if (mcs != null)
                AddCommands(mcs);
            // The interceptors act after Visual Studio's own Start and Start Without Debugging
            // have run; both call the same handler, which runs the Studio program.
            startCommandInterceptor = new VSCommandInterceptor(DTE, VSConstants.GUID_VSStandardCommandSet97, (int)VSConstants.VSStd97CmdID.Start);
            startCommandInterceptor.AfterExecute += StartCommandInterceptor_AfterExecute;
            startWithoutDebugCommandInterceptor = new VSCommandInterceptor(DTE, VSConstants.GUID_VSStandardCommandSet97, (int)VSConstants.VSStd97CmdID.StartNoDebug);
            startWithoutDebugCommandInterceptor.AfterExecute += StartCommandInterceptor_AfterExecute;

            // The project factory is created with this package and registered with the shell,
            // which then creates Gartania projects through it; the repository editor factory is
            // registered the same way after it is added to editorFactories.
            projectFactory = new GartaniaProjectFactory(this);
            RegisterProjectFactory(projectFactory);
            var repositoryEditorFactory = new RepositoryEditorFactory(this);
            editorFactories.Add(repositoryEditorFactory);
            RegisterEditorFactory(repositoryEditorFactory);

            // Event handlers are attached last: the activation handler uses propertyGridHelper and
            // statusBarHelper and the startup handler uses ToolBoxHelper, all of which exist by
            // now.
            eventsObj = DTE.Events.DTEEvents;
            eventsObj.OnStartupComplete += DTEEvents_OnStartupComplete;
            // Passing null asks for the events of every window rather than one window.
            windowEvents = DTE.Events.get_WindowEvents(null);
            windowEvents.WindowActivated += winEvents_WindowActivated;
            windowEvents.WindowClosing += winEvents_WindowClosing;
        }

        // Every dialog keeps its bounds by its title under the environment's registry key, in
        // "Dialog Window" (as MgRegistry keeps the forms' under it); the key is read when a dialog
        // opens.
        private static void SetDialogRegistryKeys()
        {
            // The delegates are called on each lookup, so they read whatever environment item is
            // current at that moment.
            WindowLocationRegistryUtils.GetMagicRegistryKeyDelegateRef = () => StudioEnvironment.EnvironmentItem.MagicRegistryKey;
            // The registry key id is the dialog title unchanged, so two dialogs with the same
            // title share stored bounds.
            WindowLocationRegistryUtils.GetDialogRegistryKeyIdDelegateRef = title => title;
        }

        // The 012 slots that every package fills: the quick expression and secondary property
        // dialogs, the expression auditor. A derived package adds the engine's own callbacks.
        protected virtual void SetStudioCallbacks()
        {
            // Two separate builder instances are made, one for the property grid and one for the
            // zoom strategy.
            global::TorriMex.Studio.Property.PropertyGridHelper.QuickExpressionDialogBuilder = new global::Studio.VSIntegration.Expressions.QuickExpressionEditor.QuickExpressionDialogBuilder();
            global::TorriMex.Studio.Forms.ZoomStrategy.QuickExressionZoomStrategy.QuickExpressionDialogBuilder = new global::Studio.VSIntegration.Expressions.QuickExpressionEditor.QuickExpressionDialogBuilder();
            global::TorriMex.Studio.Property.PropertiesViewModels.UIEditors.SecondaryPropertyListSelectionDialog.PropertiesDialogFactory = new global::Studio.VSIntegration.Dialogs.SecondaryPropertyGrid.PropertiesDialogFactory();
            global::TorriMex.Studio.Program.Expressions.ExpressionEditorDialogBuilder.SetExpressionsAuditorFactory(new global::Studio.VSIntegration.Expressions.ExpressionsAuditorFactory());
        }
        #endregion Initialization

        // Acts only when the property grid is active; in every other case the package does nothing
        // with the zoom here.
        internal void OnZoom()
        {
            if (propertyGridHelper.IsPropertyGridActive)
            {
                propertyGridHelper.OnZoom();
            }
        }

        // Each of these properties compares the active DTE window's ObjectKind with one pane's
        // GUID through IsPaneActive, so each is true only while that pane itself has focus.
        public bool IsVariablePaneActive => IsPaneActive(Guids.guidVariableToolboxWindowPane);
        public bool IsModelPaneActive => IsPaneActive(Guids.guidModelsToolboxWindowPane);
        public bool IsDocumentOutlinePaneActive => IsPaneActive(Guids.guidDocumentOutlinePane);
        public bool IsMobilePreviewPaneActive => IsPaneActive(MobilePreviewPaneType.GUID.ToString().ToUpperInvariant());
        // The tool window type that this package shows as its mobile preview.
        protected virtual System.Type MobilePreviewPaneType => typeof(MobilePreviewPane);
        public bool IsToolboxPaneActive => IsPaneActive(Guids.guidToolboxPane);
        // Builds "{guid}" and compares it with the ordinal, case-sensitive string.Equals, so the
        // GUID passed in must already be in the same letter case as ObjectKind; the mobile preview
        // pane's Type.GUID is upper-cased before it is passed. With no active window the result is
        // false.
        bool IsPaneActive(string guid)
        {
            return DTE.ActiveWindow != null && string.Equals(DTE.ActiveWindow.ObjectKind, "{" + guid + "}");
        }
        // The first active pane in this order wins, and the variable and model panes share one
        // help entry. An editor pane shows its presenter's help; when none of these is active,
        // nothing is shown.
        private void OnHelp()
        {
            if (IsVariablePaneActive || IsModelPaneActive)
            {
                StudioDllWrapper.Instance.OpenDirectHelpWindow((int)HelpWindowId.GeneralPane, true, 0);
            }
            else if (IsMobilePreviewPaneActive)
            {
                StudioDllWrapper.Instance.OpenDirectHelpWindow((int)HelpWindowId.MobilePreViewPane, true, 0);
            }
            else if (IsToolboxPaneActive)
            {
                StudioDllWrapper.Instance.OpenDirectHelpWindow((int)HelpWindowId.ToolboxPane, true, 0);
            }
            else if (propertyGridHelper.IsPropertyGridActive)
            {
                propertyGridHelper.OnHelp();
            }
            else if (GetEditorPane(typeof(EditorPaneBase), out EditorPaneBase editorPane))
            {
                editorPane.OnHelp();
            }
        }

        /// <summary>
        /// Overriden from NodePackage.ProjectPackage.
        /// Used to hanlde reading option information (AncestorFormInfo)
        /// </summary>
        protected override void OnLoadOptions(string key, Stream stream)
        {
            // Other option keys, including the web client key, are ignored here.
            if (key.Equals(ANCESTOR_FORM_INFO_STRING))
            {
                // A stream that fails to deserialize clears the ancestor form information, so the
                // exception does not leave this method and the list ends up empty.
                try
                {
                    ProjectManager.Instance.AncestorFormInformation.DeSerialize(stream);
                }
                catch
                {
                    ProjectManager.Instance.AncestorFormInformation.Clear();
                }
            }
        }

        /// <summary>
        /// overriden from NodePackage.ProjectPackage.
        /// Used to handle storing option information (AncestoFormInfo)
        /// </summary>
        protected override void OnSaveOptions(string key, Stream stream)
        {
            // Writes the same information OnLoadOptions reads; nothing is written for the other
            // key.
            if (key.Equals(ANCESTOR_FORM_INFO_STRING))
            {
                ProjectManager.Instance.AncestorFormInformation.Serialize(stream);
            }
        }

        protected virtual AncestorFormManager GetAncestorFormManagerObject()
        {
            return new AncestorFormManager();
        }
        private PersistTargetSizeHook CreatePersistSizeTargetHook()
        {
            return new PersistTargetSizeHook();
        }
        // All twelve mappings pair the command with CommonCommands.ZoomCommand and with the
        // command itself. RemoveExpressionCommandsFromMappedCommandsTargetHook removes the same
        // twelve IDs, so the two lists have to be kept in step.
        public virtual void AddExpressionCommandsToMappedCommandsTargetHook()
        {
            defaultCommandsService.SetCommandMapping(Guids.guidMagicStudioCmdSet, (uint)StudioCommand.StudioCommand_GetTable, CommonCommands.ZoomCommand, StudioCommand.StudioCommand_GetTable);
            defaultCommandsService.SetCommandMapping(Guids.guidMagicStudioCmdSet, (uint)StudioCommand.StudioCommand_PasteInTextExp, CommonCommands.ZoomCommand, StudioCommand.StudioCommand_PasteInTextExp);
            defaultCommandsService.SetCommandMapping(Guids.guidMagicStudioCmdSet, (uint)StudioCommand.StudioCommand_PasteOutTextExp, CommonCommands.ZoomCommand, StudioCommand.StudioCommand_PasteOutTextExp);

            defaultCommandsService.SetCommandMapping(Guids.guidMagicStudioCmdSet, (uint)StudioCommand.StudioCommand_PasteTextExp, CommonCommands.ZoomCommand, StudioCommand.StudioCommand_PasteTextExp);

            defaultCommandsService.SetCommandMapping(Guids.guidMagicStudioCmdSet, (uint)StudioCommand.StudioCommand_GetHelp, CommonCommands.ZoomCommand, StudioCommand.StudioCommand_GetHelp);

            defaultCommandsService.SetCommandMapping(Guids.guidMagicStudioCmdSet, (uint)StudioCommand.StudioCommand_PasteVar, CommonCommands.ZoomCommand, StudioCommand.StudioCommand_PasteVar);

            defaultCommandsService.SetCommandMapping(Guids.guidMagicStudioCmdSet, (uint)StudioCommand.StudioCommand_PasteTask, CommonCommands.ZoomCommand, StudioCommand.StudioCommand_PasteTask);

            defaultCommandsService.SetCommandMapping(Guids.guidMagicStudioCmdSet, (uint)StudioCommand.StudioCommand_PasteProgram, CommonCommands.ZoomCommand, StudioCommand.StudioCommand_PasteProgram);

            defaultCommandsService.SetCommandMapping(Guids.guidMagicStudioCmdSet, (uint)StudioCommand.StudioCommand_PasteFunction, CommonCommands.ZoomCommand, StudioCommand.StudioCommand_PasteFunction);

            defaultCommandsService.SetCommandMapping(Guids.guidMagicStudioCmdSet, (uint)StudioCommand.StudioCommand_PasteView, CommonCommands.ZoomCommand, StudioCommand.StudioCommand_PasteView);

            defaultCommandsService.SetCommandMapping(Guids.guidMagicStudioCmdSet, (uint)StudioCommand.StudioCommand_LookForDataSource, CommonCommands.ZoomCommand, StudioCommand.StudioCommand_LookForDataSource);

            defaultCommandsService.SetCommandMapping(Guids.guidMagicStudioCmdSet, (uint)StudioCommand.StudioCommand_PasteRight, CommonCommands.ZoomCommand, StudioCommand.StudioCommand_PasteRight);
        }

        public virtual void RemoveExpressionCommandsFromMappedCommandsTargetHook()
		{
            defaultCommandsService.RemoveCommandMapping(Guids.guidMagicStudioCmdSet,
                                                  (uint)StudioCommand.StudioCommand_GetTable);
            defaultCommandsService.RemoveCommandMapping(Guids.guidMagicStudioCmdSet,
                                                   (uint)StudioCommand.StudioCommand_PasteInTextExp);
            defaultCommandsService.RemoveCommandMapping(Guids.guidMagicStudioCmdSet,
                                                   (uint)StudioCommand.StudioCommand_PasteOutTextExp);

            defaultCommandsService.RemoveCommandMapping(Guids.guidMagicStudioCmdSet,
                                                   (uint)StudioCommand.StudioCommand_PasteTextExp);

            defaultCommandsService.RemoveCommandMapping(Guids.guidMagicStudioCmdSet,
                                                   (uint)StudioCommand.StudioCommand_GetHelp);

            defaultCommandsService.RemoveCommandMapping(Guids.guidMagicStudioCmdSet,
                                                   (uint)StudioCommand.StudioCommand_PasteVar);

            defaultCommandsService.RemoveCommandMapping(Guids.guidMagicStudioCmdSet,
                                                   (uint)StudioCommand.StudioCommand_PasteTask);

            defaultCommandsService.RemoveCommandMapping(Guids.guidMagicStudioCmdSet,
                                                   (uint)StudioCommand.StudioCommand_PasteProgram);

            defaultCommandsService.RemoveCommandMapping(Guids.guidMagicStudioCmdSet,
                                                   (uint)StudioCommand.StudioCommand_PasteFunction);

            defaultCommandsService.RemoveCommandMapping(Guids.guidMagicStudioCmdSet,
                                                   (uint)StudioCommand.StudioCommand_PasteView);

            defaultCommandsService.RemoveCommandMapping(Guids.guidMagicStudioCmdSet,
                                                   (uint)StudioCommand.StudioCommand_LookForDataSource);

            defaultCommandsService.RemoveCommandMapping(Guids.guidMagicStudioCmdSet,
                                                   (uint)StudioCommand.StudioCommand_PasteRight);
		}

        // Runs once for each mapped hook created in Initialize, so the base mappings are written
        // into the shared table twice. SelectAll and Help pass an extra flag (true and false), and
        // Zoom is the only one mapped to CommonCommands.ZoomCommand instead of its own ID.
        protected virtual MappedCommandsTargetHook CreateMappedCommandsTargetHook()
        {
            defaultCommandsService.SetCommandMapping(Guids.guidMagicStudioCmdSet, (uint)StudioCommand.StudioCommand_Cut, StudioCommand.StudioCommand_Cut);
            defaultCommandsService.SetCommandMapping(Guids.guidMagicStudioCmdSet, (uint)StudioCommand.StudioCommand_Copy, StudioCommand.StudioCommand_Copy);
            defaultCommandsService.SetCommandMapping(Guids.guidMagicStudioCmdSet, (uint)StudioCommand.StudioCommand_Paste, StudioCommand.StudioCommand_Paste);
            defaultCommandsService.SetCommandMapping(Guids.guidMagicStudioCmdSet, (uint)StudioCommand.StudioCommand_SelectAll, StudioCommand.StudioCommand_SelectAll, true);
            defaultCommandsService.SetCommandMapping(Guids.guidMagicStudioCmdSet, (uint)StudioCommand.StudioCommand_Help, StudioCommand.StudioCommand_Help, false);


            defaultCommandsService.SetCommandMapping(Guids.guidMagicStudioCmdSet, (uint)StudioCommand.StudioCommand_Zoom, CommonCommands.ZoomCommand);
            defaultCommandsService.SetCommandMapping(Guids.guidMagicStudioCmdSet, (uint)StudioCommand.StudioCommand_ZoomProperty, StudioCommand.StudioCommand_ZoomProperty);
            defaultCommandsService.SetCommandMapping(Guids.guidMagicStudioCmdSet, (uint)StudioCommand.StudioCommand_ZoomVariable, StudioCommand.StudioCommand_ZoomVariable);
            defaultCommandsService.SetCommandMapping(Guids.guidMagicStudioCmdSet, (uint)StudioCommand.StudioCommand_ZoomGlobalVariable, StudioCommand.StudioCommand_ZoomGlobalVariable);
            defaultCommandsService.SetCommandMapping(Guids.guidMagicStudioCmdSet, (uint)StudioCommand.StudioCommand_ZoomExternalVariable, StudioCommand.StudioCommand_ZoomExternalVariable);
            defaultCommandsService.SetCommandMapping(Guids.guidMagicStudioCmdSet, (uint)StudioCommand.StudioCommand_ZoomResource, StudioCommand.StudioCommand_ZoomResource);
            defaultCommandsService.SetCommandMapping(Guids.guidMagicStudioCmdSet, (uint)StudioCommand.StudioCommand_ZoomSubform, StudioCommand.StudioCommand_ZoomSubform);
            defaultCommandsService.SetCommandMapping(Guids.guidMagicStudioCmdSet, (uint)StudioCommand.StudioCommand_ZoomModel, StudioCommand.StudioCommand_ZoomModel);
            defaultCommandsService.SetCommandMapping(Guids.guidMagicStudioCmdSet, (uint)StudioCommand.StudioCommand_ZoomRecord, StudioCommand.StudioCommand_ZoomRecord);
            var hook = new MappedCommandsTargetHook(this, defaultCommandsService);
            // Keys are translated in the scope of the package's key binding table (ProvideKeyBindingTable).
            hook.AddTranslationScope(Guids.guidRepositoryEditorFactory);
            return hook;
        }

        protected virtual ReadOnlyPresenterTargetHook CreateReadOnlyPresenterTargetHook()
        {
            return new ReadOnlyPresenterTargetHook();
        }

        // The base engine start only creates the change notifier and reports success; a derived
        // package can return false to stop Initialize before callbacks and commands.
        protected virtual bool InitializeStudioDll()
        {
            CollectionChangesNotify = new CollectionChangesNotify();
            return true;
        }

        // Commands added without a group go to guidMagicStudioCmdSet; MobileDesignMode and
        // ResetToolbox go to guidMagicOptionsCmdSet and the repository navigation commands to
        // guidRepositoryNavigationCmdSet. QueryCommandStatus and HandleCommand switch on the ID
        // alone, so the same ID in two groups is treated the same way.
        protected virtual void AddCommands(OleMenuCommandService mcs)
        {

            //Zoom
            AddCommand(mcs, new CommandType(StudioCommand.StudioCommand_Zoom));
            AddCommand(mcs, new CommandType(StudioCommand.StudioCommand_Help));

            // Variable toolbox
            AddCommand(mcs, new CommandType(StudioCommand.StudioCommand_ZoomVariablesPane));

            // Model toolbox
            AddCommand(mcs, new CommandType(StudioCommand.StudioCommand_ZoomModelPane));

            AddCommand(mcs, new CommandType(StudioCommand.StudioCommand_MobilePreview));

            // Ancestor form related commands
            AddCommand(mcs, new CommandType(StudioCommand.StudioCommand_SelectAncestorForm));

            AddCommand(mcs, new CommandType(StudioCommand.StudioCommand_AncestorFormGetList));

            AddCommand(mcs, new CommandType(StudioCommand.StudioCommand_AddClassDefinition));

            AddCommand(mcs, Guids.guidMagicOptionsCmdSet,
                        new CommandType(StudioCommand.StudioCommand_MobileDesignMode));

            AddCommand(mcs, new CommandType(StudioCommand.StudioCommand_StartChecker));
            AddCommand(mcs, new CommandType(StudioCommand.StudioCommand_StartCRF));

            AddCommand(mcs, Guids.guidMagicOptionsCmdSet,
                new CommandType(StudioCommand.StudioCommand_ResetToolbox));

            // Commands for Web Generation
            AddCommand(mcs, new CommandType(StudioCommand.StudioCommand_DefaultWebGenerationSettings));
            AddCommand(mcs, new CommandType(StudioCommand.StudioCommand_WebGenerationSettings));
            AddCommand(mcs, new CommandType(StudioCommand.StudioCommand_VerifyWebEnviroment));
            AddCommand(mcs, new CommandType(StudioCommand.StudioCommand_ShowRecentWebGenerationLog));

            AddCommand(mcs, new CommandType(StudioCommand.StudioCommand_ZoomModel));

            // Repository navigation commands
            AddCommand(mcs, Guids.guidRepositoryNavigationCmdSet, new CommandType(StudioCommand.StudioCommand_ZoomVariable));
            AddCommand(mcs, Guids.guidRepositoryNavigationCmdSet, new CommandType(StudioCommand.StudioCommand_ZoomGlobalVariable));
            AddCommand(mcs, Guids.guidRepositoryNavigationCmdSet, new CommandType(StudioCommand.StudioCommand_ZoomExternalVariable));
            AddCommand(mcs, Guids.guidRepositoryNavigationCmdSet, new CommandType(StudioCommand.StudioCommand_ZoomResource));

            AddCommand(mcs, Guids.guidRepositoryNavigationCmdSet, new CommandType(StudioCommand.StudioCommand_Models));
            AddCommand(mcs, Guids.guidRepositoryNavigationCmdSet, new CommandType(StudioCommand.StudioCommand_DataSources));
            AddCommand(mcs, Guids.guidRepositoryNavigationCmdSet, new CommandType(StudioCommand.StudioCommand_Programs));
            AddCommand(mcs, Guids.guidRepositoryNavigationCmdSet, new CommandType(StudioCommand.StudioCommand_Helps));
            AddCommand(mcs, Guids.guidRepositoryNavigationCmdSet, new CommandType(StudioCommand.StudioCommand_Rights));
            AddCommand(mcs, Guids.guidRepositoryNavigationCmdSet, new CommandType(StudioCommand.StudioCommand_Menus));
            AddCommand(mcs, Guids.guidRepositoryNavigationCmdSet, new CommandType(StudioCommand.StudioCommand_CRR));

            // Export, import, cabinet, table definition, stop and navigation dialog
            AddCommand(mcs, new CommandType(StudioCommand.StudioCommand_Export));
            AddCommand(mcs, new CommandType(StudioCommand.StudioCommand_Import));
            AddCommand(mcs, new CommandType(StudioCommand.StudioCommand_CreateCabinet));
            AddCommand(mcs, new CommandType(StudioCommand.StudioCommand_GetDefinition));
            AddCommand(mcs, new CommandType(StudioCommand.StudioCommand_Go));
            AddCommand(mcs, new CommandType(StudioCommand.StudioCommand_Project));

            // Checker: the active editor decides the status and runs it
            foreach (var checkerCommand in new[] { StudioCommand.ExecuteChecker, StudioCommand.ExecuteCheckerToEnd, StudioCommand.ExecuteNextChecker })
            {
                // Removing QueryCommandStatus keeps its default rule (enabled and visible while a
                // solution is open) from also setting these commands' state.
                var menuItem = AddCommand(mcs, new CommandType(checkerCommand));
                menuItem.BeforeQueryStatus -= QueryCommandStatus;
                menuItem.BeforeQueryStatus += executeCheckerCommand_BeforeQueryStatus;
            }
        }

        // Runs when the shell reports that startup is complete. The main window handle is taken
        // then, and HandleCommand later uses it as the owner for the Studio's dialogs.
        protected virtual void DTEEvents_OnStartupComplete()
        {
            ProjectManager.VsMainWindow = (int)DTE.MainWindow.HWnd;
            ToolBoxHelper.SetToolBoxContextMenu();
        }

        // GetEditorPane with a null type returns false but still sets editorPane whenever the
        // active window's DocData is non-null, so this handler tests the out value, not the
        // result. With no tracked active editor, the command is disabled.
        private void executeCheckerCommand_BeforeQueryStatus(object sender, EventArgs e)
        {
			EditorPaneBase editorPane;
			GetEditorPane(null, out editorPane);
            if (editorPane != null)
				editorPane.HandleCommandStatus(sender, e);
			else
                ((sender as OleMenuCommand)).Enabled = false;
        }

        // Any failure while running the program is logged and shown in a message box, so it does
        // not reach the shell's command.
        private void StartCommandInterceptor_AfterExecute(object sender, EventArgs e)
        {
            try
            {
                ProjectManager.Instance.ExecutionManager.RunProgram();
            }
            catch (Exception exception)
            {
                log.Error("An error occurred while running the project", exception);
                System.Windows.Forms.MessageBox.Show("Failed running Gartania project:\n" + exception.Message);
            }
        }

        private void winEvents_WindowClosing(Window window)
        {
            RemoveWindow(window);
        }

        // A window already present keeps its first frame; a second AddFrame for the same window is
        // ignored.
        private void AddWindow(Window win, IVsWindowFrame obj)
        {
            if (!windowsFrames.ContainsKey(win))
                windowsFrames.Add(win, obj);
        }

        // Reads the frame's EnvDTE window through VSFPROPID_ExtWindowObject and keys the frame by
        // it. In this class this is the only way windowsFrames is filled.
        public void AddFrame(IVsWindowFrame frame)
        {
            object o;
            frame.GetProperty((int)__VSFPROPID.VSFPROPID_ExtWindowObject, out o);
            Window win = (Window)o;
            AddWindow(win, frame);
        }

        private void RemoveWindow(Window win)
        {
            windowsFrames.Remove(win);
        }

        // Order on each activation: the property grid is pointed at the current service provider,
        // the focused editor is activated, the toolbox selection is cleared if needed, the derived
        // package handles its integration panes, and the status bar coordinates are refreshed
        // last.
        private void winEvents_WindowActivated(Window GotFocus, Window LostFocus)
        {
            PropertyGridHelper.SetPropertyGridServiceProvider();
            FocusOnWindow(GotFocus);
            DoWhileActivation(LostFocus, GotFocus);
            HandleIntgrationPaneActivation(LostFocus, GotFocus);
            statusBarHelper.UpdateStatusBarCoordinates();
        }

        // Only a window whose frame was added through AddFrame and whose DocData is an
        // EditorPaneBase is activated. OnActivate is posted at Background priority and the frame
        // is looked up again when it runs, so a window closed in between, and removed by
        // WindowClosing, is not activated.
        public void FocusOnWindow(Window GotFocus)
        {
            IVsWindowFrame winFrame;
            windowsFrames.TryGetValue(GotFocus, out winFrame);

            if (winFrame != null)
            {
                object o;
                winFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocData, out o);
                EditorPaneBase editor = o as EditorPaneBase;
                if (editor != null)
                {
                    // Recorded at once, before the deferred activation runs, so
                    // GetLastFocusedEditor already finds this window.
                    lastEditorHwnd = (int)GotFocus.HWnd;
                    System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                    {
                        windowsFrames.TryGetValue(GotFocus, out winFrame);
                        if (winFrame != null)
                        {
                            editor.OnActivate();
                        }
                    }), DispatcherPriority.Background);
                }
            }
        }
        // Finds the frame whose window handle equals lastEditorHwnd and returns its DocData, or
        // null when none matches, as after that window has closed. The cast relies on the DocData
        // being an EditorPaneBase, which FocusOnWindow checked when it recorded the handle.
        public EditorPaneBase GetLastFocusedEditor()
        {
            object o = null;
            IVsWindowFrame winFrame = null;
            if (windowsFrames.Count > 0)
            {
                winFrame =
                windowsFrames.Where(n => (int)n.Key.HWnd == lastEditorHwnd)
                    .Select(n => n.Value)
                    .FirstOrDefault();
            }
            if (winFrame != null)
            {
                winFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocData, out o);
            }
            return (EditorPaneBase)o;
        }
        // Empty in this class; a virtual point called on every window activation, after
        // DoWhileActivation.
        public  virtual void HandleIntgrationPaneActivation(Window LostFocus, Window GotFocus)
        {
        }
        // Leaving the Toolbox for any window except one whose caption starts with Task_s clears
        // the selected toolbox item. Moving from the Toolbox to such a task window keeps the item
        // selected; a null window or caption counts as no match.
        public virtual void DoWhileActivation(Window LostFocus, Window GotFocus)
        {
            bool lostFocusToolbox = LostFocus != null && LostFocus.Caption != null && LostFocus.Caption.Equals(Resources.Toolbox_s);
            bool gainedFocusTaskTree = GotFocus != null && GotFocus.Caption != null && GotFocus.Caption.StartsWith(Resources.Task_s);
            if (lostFocusToolbox && !gainedFocusTaskTree)
            {
                ((IToolboxService)MsVsShell.Package.GetGlobalService(typeof(IToolboxService)))
                    .SetSelectedToolboxItem(null);
            }

        }

        // FindToolWindow with create true makes the pane on first use, and instance 0 means one
        // pane for the package; a null result is turned into a COMException.
        public virtual TaskTreeWindowPane TaskTreePane
        {
            get
            {
                var pane =
                    (TaskTreeWindowPane)
                        FindToolWindow(typeof(TaskTreeWindowPane), 0, true);
                if (null == pane)
                {
                    throw new COMException("Can not create TaskTreeWindowPane");
                }
                return pane;
            }
        }

        // On every read the pane's bitmap resource is set to 402 and its index to 0 if they
        // differ, so the property also sets the pane's icon.
        public VariableToolboxPane VariableToolboxPane
        {
            get
            {
                VariableToolboxPane variableToolboxPane =
                    (VariableToolboxPane)FindToolWindow(typeof(VariableToolboxPane), 0, true);
                if (null == variableToolboxPane)
                {
                    throw new COMException("Can not create VariableToolboxPane");
                }
                if (variableToolboxPane.BitmapResourceID != 402)
                {
                    variableToolboxPane.BitmapResourceID = 402;
                    variableToolboxPane.BitmapIndex = 0;
                }
                return variableToolboxPane;
            }
        }
        // Passes create false, so a pane that was never opened is not created just to reset it.
        public void ResetVariableToolboxPaneTask()
        {
            VariableToolboxPane variableToolboxPane =
                (VariableToolboxPane)FindToolWindow(typeof(VariableToolboxPane), 0, false);
            if (variableToolboxPane != null)
            {
                variableToolboxPane.ResetCurrentTask();
            }
        }
        // Same as VariableToolboxPane, but with bitmap resource 401.
        public ModelToolboxPane ModelToolboxPane
        {
            get
            {
                var modelToolboxPane=(ModelToolboxPane)FindToolWindow(typeof(ModelToolboxPane), 0, true);
                if (null == modelToolboxPane)
                {
                    throw new COMException("Can not create ModelToolboxPane");
                }
                if (modelToolboxPane.BitmapResourceID != 401)
                {
                    modelToolboxPane.BitmapResourceID = 401;
                    modelToolboxPane.BitmapIndex = 0;
                }
                return modelToolboxPane;
            }
        }

        // Unlike the toolbox panes, the checker and CRF panes are looked up once and cached in
        // these private properties.
        private CheckerIntegrationPane checkerIntegrationPane { get; set; }

        public CheckerIntegrationPane CheckerIntegrationPane
        {
            get
            {
                if (checkerIntegrationPane == null)
                {
                    checkerIntegrationPane =
                        (CheckerIntegrationPane)
                            FindToolWindow(typeof(CheckerIntegrationPane), 0, true);
                    if (null == checkerIntegrationPane)
                    {
                        throw new COMException("Can not create CheckerIntegrationPane");
                    }
                }
                return checkerIntegrationPane;
            }
        }
        private CRFIntegrationPane crfIntegrationPane { get; set; }

        public CRFIntegrationPane CRFIntegrationPane
        {
            get
            {
                if (crfIntegrationPane == null)
                {
                    crfIntegrationPane =
                        (CRFIntegrationPane)
                            FindToolWindow(typeof(CRFIntegrationPane), 0, true);
                    if (null == crfIntegrationPane)
                    {
                        throw new COMException("Can not create CRFIntegrationPane");
                    }
                }
                return crfIntegrationPane;
            }
        }
        // Virtual, so a derived package can return its own preview pane.
        public virtual MobilePreviewPane MobilePreviewPane
        {
            get
            {
                MobilePreviewPane mobilePreviewPane =
                    (MobilePreviewPane)FindToolWindow(typeof(MobilePreviewPane), 0, true);
                if (null == mobilePreviewPane)
                {
                    throw new COMException("Can not create MobilePreviewPane");
                }
                return mobilePreviewPane;
            }
        }

        // Virtual factory for task editors; a derived package can override it to return its own
        // TaskEditorPane subtype.
        public virtual EditorPaneBase CreateTaskEditorPane(Microsoft.VisualStudio.Shell.Package package,
                                                            string pszMkDocument, string pszPhysicalView,
                                                            object nodeInfo, IUIContext uiContext,GartaniaProjectNode mgxpaProject)
        {
            return new TaskEditorPane(package, pszMkDocument, pszPhysicalView, nodeInfo, uiContext, mgxpaProject);
        }

        #region Helper methods

        // Fetched from the service provider on each read, not cached.
        public DTE DTE
        {
            get { return (DTE)GetService(typeof(DTE)); }
        }

        /// <summary>
        /// This function creates a MenuCommand based on the command ID received in the parameters collection.
        /// </summary>
        protected OleMenuCommand AddCommand(IMenuCommandService mcs, CommandType command)
        {
            return AddCommand(mcs, Guids.guidMagicStudioCmdSet, command);
        }

        // The returned OleMenuCommand lets callers change its handlers, as AddCommands does for
        // the checker commands. A failure is logged with the command ID and rethrown, so one
        // failing command stops AddCommands and Initialize.
        protected OleMenuCommand AddCommand(IMenuCommandService mcs, Guid commandGroup, CommandType command)
        {
            try
            {
                CommandID commandID = new CommandID(commandGroup, (int)command.ID);
                var menuItem = new OleMenuCommand(HandleCommand, commandID);
                menuItem.BeforeQueryStatus += QueryCommandStatus;
                mcs.AddCommand(menuItem);
                return menuItem;
            }
            catch (Exception exception)
            {
                log.Error("Failed adding command "+command.ID, exception);
                throw;
            }
        }

        /// <summary>
        /// This command handles the CommandID.BeforeQueryStatus event.
        /// The enabled state of the control is determined according to the state of the solution.
        /// The control is enabled only when the solution is open.
        /// The <paramref name="sender"/> is cast in OleMenuCommand and enabled according to the state of the solution.
        /// </summary>
        protected void QueryCommandStatus(object sender, EventArgs e)
        {
            OleMenuCommand command = (OleMenuCommand)sender;
            var eventType = (StudioCommand)command.CommandID.ID;
            // Most IDs do not follow the open-solution rule in the summary. The pane, Checker and
            // CRF commands are left in the state they already have, Zoom is always disabled, and
            // the ancestor form commands need a current task that is not a web client task; only
            // the default case follows the open solution. For example, with a read-only solution
            // open, MobileDesignMode is visible and disabled, and it is checked while
            // IsMobileDesignMode is true.
            switch (eventType)
            {
                case StudioCommand.StudioCommand_ZoomVariablesPane:
                case StudioCommand.StudioCommand_ZoomModelPane:
                case StudioCommand.StudioCommand_MobilePreview:
                case StudioCommand.StudioCommand_StartChecker:
                case StudioCommand.StudioCommand_StartCRF:
                    break;
                case StudioCommand.StudioCommand_Zoom:
                    //If this is false then CommonDialog_Eventhandler will handle command, and in
                    //an editor pane EditorPaneBase.PreviewKeyDown
                    command.Enabled = false;
                    break;
                case StudioCommand.StudioCommand_SelectAncestorForm:
                case StudioCommand.StudioCommand_AncestorFormGetList:
                    command.Enabled = ProjectManager.Instance.MainComponent.CurrentTask != null &&
                                      !ProjectManager.Instance.MainComponent.CurrentTask.IsTaskWebClient;
                    break;
                case StudioCommand.StudioCommand_MobileDesignMode:
                    command.Visible = DTE.Solution.IsOpen;
                    command.Enabled = DTE.Solution.IsOpen && !ProjectManager.Instance.IsReadOnly;
                    command.Checked = DTE.Solution.IsOpen && ProjectManager.Instance.IsMobileDesignMode;
                    break;
                // HandleCommand has no case for these (for AddClassDefinition an empty one), and the
                // dialogs' mapping of the zooms reaches no presenter that takes them: hidden.
                case StudioCommand.StudioCommand_ZoomModel:
                case StudioCommand.StudioCommand_ZoomVariable:
                case StudioCommand.StudioCommand_ZoomGlobalVariable:
                case StudioCommand.StudioCommand_ZoomExternalVariable:
                case StudioCommand.StudioCommand_ZoomResource:
                case StudioCommand.StudioCommand_AddClassDefinition:
                case StudioCommand.StudioCommand_DefaultWebGenerationSettings:
                    command.Visible = command.Enabled = false;
                    break;
                // Enabled only when the project is not read-only; visibility is left unchanged.
                case StudioCommand.StudioCommand_WebGenerationSettings:
                    command.Enabled = !ProjectManager.Instance.IsReadOnly;
                    break;
                // Always enabled, even with no solution open.
                case StudioCommand.StudioCommand_VerifyWebEnviroment:
                    command.Enabled = true;
                    break;
                case StudioCommand.StudioCommand_ShowRecentWebGenerationLog:
                    command.Enabled = true;
                    break;
                default:
                    command.Enabled = command.Visible = DTE.Solution.IsOpen;
                    break;
            }
        }

        // Switches on the command ID alone; the text expression battery IDs and AddClassDefinition
        // are accepted and do nothing here. Virtual, so a derived package can handle more IDs.
        protected virtual void HandleCommand(object sender, EventArgs e)
        {
            var command = (OleMenuCommand)sender;
            var eventType = (StudioCommand)command.CommandID.ID;
            switch (eventType)
            {
                // Pending edits are pushed and the element managers saved before the export dialog
                // opens, so the export works from the saved state; Import does the same, and
                // CreateCabinet only saves.
                case StudioCommand.StudioCommand_Export:
                    ProjectManager.Instance.EnsureLastChangeIsUpdated();
                    ProjectManager.Instance.MainComponent.SaveElementManagers();
                    var dialogContentProvider = new ExportScreenPresenter();
                    dialogContentProvider.Title = Resources.Export_s;
                    // Owned by the main window handle stored when startup completed.
                    var exportsDialog = new DialogWindow(dialogContentProvider, (IntPtr)ProjectManager.VsMainWindow,false,WindowStyle.None);
                    exportsDialog.ShowDialog();
                    break;
                case StudioCommand.StudioCommand_Import:
                    ProjectManager.Instance.EnsureLastChangeIsUpdated();
                    ProjectManager.Instance.MainComponent.SaveElementManagers();
                    var importExecutor = new ImportExecutor();
                    importExecutor.Execute();
                    break;

                case StudioCommand.StudioCommand_CreateCabinet:
                    ProjectManager.Instance.MainComponent.SaveElementManagers();
                    var cabinetExecutor = new CreateCabinetExecutor();
                    cabinetExecutor.Execute();
                    break;

                case StudioCommand.StudioCommand_Go:
                    ProjectManager.Instance.ExecutionManager.RunProgram();
                    break;

                // The same active editor that executeCheckerCommand_BeforeQueryStatus asks.
                case StudioCommand.ExecuteChecker:
                case StudioCommand.ExecuteCheckerToEnd:
                case StudioCommand.ExecuteNextChecker:
                    EditorPaneBase checkedPane;
                    GetEditorPane(null, out checkedPane);
                    if (checkedPane != null)
                        checkedPane.ExecuteChecker(eventType);
                    break;

                // Outside the table view the defaults stand: dataHasChanged true, dataID -1 and an
                // empty display name, so the dialog always opens.
                case StudioCommand.StudioCommand_GetDefinition:
                    string displayName = String.Empty;
                    bool dataHasChanged = true;
                    int dataID = -1;
                    EditorPaneBase repositoryEditorPane;
                    bool inTableView = GetEditorPane(typeof(DataRepositoryEditorPane), out repositoryEditorPane);
                    if (inTableView)  // We are in Table View Screen
                    {
                        ((DataRepositoryEditorPane)repositoryEditorPane).HandleGetDefinition(ref dataHasChanged, ref dataID, ref displayName);
                    }

                    // In the table view the pane can set dataHasChanged to false, which skips the
                    // dialog entirely.
                    if (dataHasChanged)
                    {
                        IDialogContentProvider getDefinitionPresenter =
                            new TorriMex.Studio.GetDefinition.GetDefinitionContentManager(
                                StudioEnvironment.EnvironmentDatabaseCollection.EnvironmentDatabaseByName(displayName),
                                dataID);
                        // On OK in the tree view, the data repository editor is first opened
                        // through ActivateNodeEditor and looked up again. The chosen item, the
                        // dialog's Data cast to Int32, is then selected in that pane.
                        if (new DialogWindow(getDefinitionPresenter, (IntPtr)ProjectManager.VsMainWindow, true, WindowStyle.None).ShowDialog() == true)
                        {
                            if (!inTableView) // We are in treeview screen
                            {
                                ActivateNodeEditor(Resources.Data_s);
                                GetEditorPane(typeof(DataRepositoryEditorPane), out repositoryEditorPane); // Updated GetEditorPane
                            }
                            ((DataRepositoryEditorPane)repositoryEditorPane).SetItem(
                                (Int32)getDefinitionPresenter.Data);
                        }
                    }
                    break;

                case StudioCommand.StudioCommand_Models:
                    ActivateNodeEditor(Resources.Models_s);
                    break;
                case StudioCommand.StudioCommand_DataSources:
                    ActivateNodeEditor(Resources.DataSources_s);
                    break;
                case StudioCommand.StudioCommand_Programs:
                    ActivateNodeEditor(Resources.Programs_s);
                    break;
                case StudioCommand.StudioCommand_Helps:
                    ActivateNodeEditor(Resources.Helps_s);
                    break;
                case StudioCommand.StudioCommand_Rights:
                    ActivateNodeEditor(Resources.Rights_s);
                    break;
                case StudioCommand.StudioCommand_Menus:
                    ActivateNodeEditor(Resources.Menus_s);
                    break;
                case StudioCommand.StudioCommand_CRR:
                    ActivateNodeEditor(Resources.CRR_s);
                    break;
                case StudioCommand.StudioCommand_Project:
                    // navigationPathFactory is passed by ref so the dialog can replace it; only a
                    // true result runs the path, while false or null does nothing.
                    bool? result = new NavigationDialogFactory().CreateNavigationDialog(ref navigationPathFactory).ShowDialog();
                    if (result != null && result.Value)
                        navigationPathFactory.CreateNavigationPath().Execute(Dispatcher.CurrentDispatcher);
                    break;

                // Text Expression Battery
                #region TextExp Battery
                case StudioCommand.StudioCommand_GetTable:
                case StudioCommand.StudioCommand_PasteInTextExp:
                case StudioCommand.StudioCommand_PasteOutTextExp:
                case StudioCommand.StudioCommand_PasteTextExp:
                case StudioCommand.StudioCommand_GetHelp:
                case StudioCommand.StudioCommand_PasteVar:
                case StudioCommand.StudioCommand_PasteTask:
                case StudioCommand.StudioCommand_PasteProgram:
                case StudioCommand.StudioCommand_PasteFunction:
                case StudioCommand.StudioCommand_PasteView:
                case StudioCommand.StudioCommand_LookForDataSource:
                case StudioCommand.StudioCommand_PasteRight:
                    break;
                #endregion TextExp Battery

                case StudioCommand.StudioCommand_Zoom:
                    OnZoom();
                    break;

                case StudioCommand.StudioCommand_Help:
                    OnHelp();
                    break;

                case StudioCommand.StudioCommand_ZoomVariablesPane:
                    // A failed HRESULT from Show becomes an exception; the pane is refreshed only
                    // after it has been shown.
                    ErrorHandler.ThrowOnFailure((VariableToolboxPane.Frame as IVsWindowFrame).Show());
                    VariableToolboxPane.RefreshPane();
                    break;

                case StudioCommand.StudioCommand_WebGenerationSettings:
                    // An empty theme collection leads to an error that names the theme config file
                    // path instead of opening the settings dialog.
                    if (WebGenerationSettingsViewModel.ThemeInfoCollection.Count > 0)
                        WebCommonUtil.OpenWebGenerationSettings((IntPtr)ProjectManager.VsMainWindow);
                    else
                        MgMessageBox.Show(MainWindowHelper.CurrentWindowHwnd, Resources.ThemeConfigFileLoadFailErrorMsg_s + " " + WebCommonUtil.GetThemeConfigFilePath(),
                                    Resources.CaptionError_s, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                    break;

                case StudioCommand.StudioCommand_VerifyWebEnviroment:
                    WebCommonUtil.VerifyWebEnvironment();
                    break;

                case StudioCommand.StudioCommand_ShowRecentWebGenerationLog:
                    StudioDllWrapper.Instance.ShowRecentWebGenerationLog();
                    break;

                case StudioCommand.StudioCommand_ZoomModelPane:
                    var frame = ModelToolboxPane.Frame as IVsWindowFrame;
                    ErrorHandler.ThrowOnFailure(frame.Show());
                    break;

                case StudioCommand.StudioCommand_MobilePreview:
                    // The preview is refreshed before its frame is shown, unlike the variables
                    // pane, which is refreshed after.
                    var frame1 = MobilePreviewPane.Frame as IVsWindowFrame;

                    MobilePreviewPane.Refresh(true);
                    ErrorHandler.ThrowOnFailure(frame1.Show());
                    break;

                case StudioCommand.StudioCommand_StartCRF:
                    CRFIntegrationPane.Show(true);
                    break;

                case StudioCommand.StudioCommand_StartChecker:
                    CheckerIntegrationPane.Show(true);
                    break;

                case StudioCommand.StudioCommand_ResetToolbox:
                    // Unfortunately a call to ToolBoxHelper.SetCategories() will just reset the               
                    // personalizations and blocked boxes will reposition in ad-hoc
                    IVsUIShell uiShell = (IVsUIShell)GetService(typeof(SVsUIShell));
                    IVsWindowFrame frame2;
                    Guid guid = new Guid(Guids.guidToolboxPane);
                    // FTW_fForceCreate creates the Toolbox frame if it does not exist. It is shown
                    // before Tools.ResetToolbox runs, and then the Studio's toolbox items are
                    // loaded again through ToolboxItemsManager.Init.
                    uiShell.FindToolWindow((uint)__VSFINDTOOLWIN.FTW_fForceCreate, ref guid, out frame2);
                    frame2.Show();
                    DTE.ExecuteCommand("Tools.ResetToolbox", "");
                    global::Studio.VSIntegration.Designer.ToolboxItems.ToolboxItemsManager.Instance.Init();
                    break;

                case StudioCommand.StudioCommand_MobileDesignMode:
                    // Toggles the mode; QueryCommandStatus reports it as the command's Checked
                    // state.
                    ProjectManager.Instance.IsMobileDesignMode = !ProjectManager.Instance.IsMobileDesignMode;
                    break;

                case StudioCommand.StudioCommand_AddClassDefinition:
                    break;

                case StudioCommand.StudioCommand_SelectAncestorForm:
                    AncestorFormManager.OnSelectAncestorForm(sender, e);
                    break;

                case StudioCommand.StudioCommand_AncestorFormGetList:
                    AncestorFormManager.OnAncestorFormGetList(sender, e);
                    break;

                default:
                    break;
            }
        }
        #endregion

        // Returns the first project in the solution whose Kind parses to the project factory GUID,
        // or null when there is none; with several such projects, only the first counts.
        public EnvDTE.Project GetCurrentProject()
        {
            Projects projectsCollection = DTE.Solution.Projects;
            int count = projectsCollection.Count;
            EnvDTE.Project currentProject = null;
            foreach (EnvDTE.Project proj in projectsCollection)
            {
                if (Guids.guidProjectFactory.Equals(new Guid(proj.Kind)))
                {
                    currentProject = proj;
                    break;
                }
            }
            return currentProject;
        }

        // Returns true only when a type is given and the active window's DocData is that type or
        // derives from it. editorPane is set whenever the DocData is non-null, even when the
        // result is false. For example, with a TaskEditorPane active, asking for
        // DataRepositoryEditorPane gives false, but the out value is the task editor.
        public bool GetEditorPane(Type editorPaneType, out EditorPaneBase editorPane)
        {
            bool valid = false;
            editorPane = null;
            if (DTE.ActiveWindow != null)
            {
                IVsWindowFrame winFrame;
                windowsFrames.TryGetValue(DTE.ActiveWindow, out winFrame);

                if (winFrame != null)
                {
                    object o;
                    winFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocData, out o);
                    if (o != null)
                    {
                        editorPane = (EditorPaneBase)o;
                        if (editorPaneType != null && ((o.GetType() == editorPaneType) || o.GetType().IsSubclassOf(editorPaneType)))
                        {
                            valid = true;
                        }
                    }
                }
            }
            return valid;
        }

        // Unlike GetEditorPane, looks at every tracked frame, not only the active window, and
        // returns true at the first DocData of that type or a subclass.
        public bool IsEditorPaneOpen (Type editorPaneType)
        {
            foreach (var pair in windowsFrames)
            {
                   var winFrame = pair.Value;
                   object o;
                   winFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocData, out o);
                   if (o != null)
                   {                        
                        if ((o.GetType() == editorPaneType) || o.GetType().IsSubclassOf(editorPaneType))
                        {
                            return true;
                        }
                   }
            }
            return false;
        }

		// Matches the window caption exactly; with two windows of the same caption, the first one
		// enumerated wins. Returns null when nothing matches.
		public TaskEditorPane GetTaskEditorPane(string taskDisplayName)
        {
            object o = null;
            IVsWindowFrame winFrame = null;
            if (windowsFrames.Count > 0)
            {
                winFrame = windowsFrames.Where(n => n.Key.Caption == taskDisplayName)
                    .Select(n => n.Value)
                    .FirstOrDefault();
            }
            if (winFrame != null)
            {
                winFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocData, out o);
            }
            return (TaskEditorPane) o;
		}
        // Builds the node's path as the project's base URL, then Source\, then the file kept for
        // the title; for Models_s that is Models.xml under the project's Source folder. It then
        // opens that node's editor. A title missing from repositoryInfo throws
        // KeyNotFoundException, and with no Gartania project open nothing happens.
        internal void ActivateNodeEditor(string nodeTitle)
        {
            var project = GetCurrentProject();
            if (project != null)
            {
                OAGartaniaProject oaProject = (OAGartaniaProject)project;
                Url projectUrl = ((GartaniaProjectNode)oaProject.Project).BaseURI;
                String repositoryUrl = projectUrl.AbsoluteUrl + "Source\\" + repositoryInfo[nodeTitle].FileName;
                (((GartaniaProjectNode)oaProject.Project).FindChild(repositoryUrl) as RepositoryNode).Edit(false);
            }
        }

        // Index is the count before the add, so entries are numbered 0, 1, 2 in insertion order; a
        // duplicate name makes Dictionary.Add throw.
        private void AddRepositoryInfo(string name, Type editorType, string fileName)
        {
            var repInfo = new RepositoryInfo
                {
                    Name = name,
                    Index = repositoryInfo.Count,
                    Editor = editorType,
                    FileName = fileName
                };
            repositoryInfo.Add(name, repInfo);
        }

        #region Internal stuff

        // Engine cleanup runs before the form state is saved and before the base dispose, whatever
        // the value of disposing.
        protected override void Dispose(bool disposing)
        {
            log.Info("Disposing of Studio DLL");
            StudioDllWrapper.Instance.StudioDllClean();
            SaveFormState();
            base.Dispose(disposing);
        }
        private void SaveFormState()
        {
            FormStateManager.GetInstance().Serialize();
        }
        protected void LoadFormState()
        {
            FormStateManager.GetInstance().Deserialize();
        }
        public override string ProductUserContext
        {
            get
            {
                // This is local string, DO NOT LOCALIZE
                return "Gartania";
            }
        }
        internal static Dictionary<string, RepositoryInfo> RepositoryInfo
        {
            get { return repositoryInfo; }
        }

        public  PackageStatusBarHelper StatusBarHelper => statusBarHelper;

        // Exposes the base class's GetService publicly so helpers outside the package can reach
        // its services.
        public object GetService(Type serviceType)
        {
            return base.GetService(serviceType);
        }
        // Passing 1 asks the shell to update the command UI immediately, which runs the
        // BeforeQueryStatus handlers again.
        public void UpdateMenu()
        {
            IVsUIShell uiShell = GetService(typeof(IVsUIShell)) as IVsUIShell;
            uiShell.UpdateCommandUI(1);
        }

        // GetEditorPaneBase finds only task editors. The matching frame is closed with the flag
        // value 65792u, and then the task's data is cleared; nothing happens when no task editor
        // matches.
        public void CloseWindow(Predicate<EditorPaneBase> windowFinder)
        {
            IVsWindowFrame outFrame;
            var editorPane = GetEditorPaneBase(windowFinder, out outFrame);
            if (outFrame != null)
            {
                outFrame.CloseFrame(65792u);
            }
            if (editorPane != null)
            {
                var taskEditorPane = editorPane as TaskEditorPane;
                if (taskEditorPane != null)
                    taskEditorPane.ClearTaskData();
            }
        }
        // Refreshes the variable pane of the first task editor the predicate accepts and does
        // nothing when none matches.
        public void RefreshVariablePane(Predicate<EditorPaneBase> windowFinder)
        {
            IVsWindowFrame outFrame;
            var editorPane = GetEditorPaneBase(windowFinder, out outFrame);
            var taskEditorPane = editorPane as TaskEditorPane;
            if (taskEditorPane != null)
                taskEditorPane.RefreshVariablePane(true);
        }

        // Walks every tracked frame and tests only TaskEditorPane DocData against the predicate,
        // returning the first match together with its frame. Other editor types never match, and
        // when nothing matches the result and the frame are both null.
        public EditorPaneBase GetEditorPaneBase(Predicate<EditorPaneBase> windowFinder, out IVsWindowFrame frame)
        {
            frame = null;
            foreach (var pair in windowsFrames)
            {
                var value = pair.Value;
                object o;
                value.GetProperty((int)__VSFPROPID.VSFPROPID_DocData, out o);
                var taskEditorPane = o as TaskEditorPane;
                if (taskEditorPane != null && windowFinder(taskEditorPane))
                {
                    frame = value;
                    return taskEditorPane;
                }
            }
            return null;
        }

        // Passes the change to every tracked EditorPaneBase, whether or not it is active.
        internal void RefreshWindowsBindings(DataChangeEventArgs e)
        {
            foreach (var frame in windowsFrames.Values)
            {
                object o;
                frame.GetProperty((int)__VSFPROPID.VSFPROPID_DocData, out o);
                var editorPane = o as EditorPaneBase;
                if (editorPane != null)
                    editorPane.RefreshWindowBindings(e);
            }
        }

        // Only logs; non-terminating notifications are ignored here.
        private void AppDomain_UnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            if (args.IsTerminating)
            {
                log.FatalFormat(CultureInfo.InvariantCulture, "The process has been terminated by an unhandled exception. Exception info:" +
                  "\n{0}", args.ExceptionObject.ToString());
            }
        }

        public INavigation GetItemNavigation(string itemdId)
        {
            return new NavigateToPackageItem(this, itemdId);
        }

        public virtual void IgnoreMenuMode()
        { }

        // Loads a string from the package's satellite resources, keyed by the package type's GUID,
        // with -1 passed as the culture argument. Returns null when the lookup does not return
        // S_OK, and throws when the resource manager service is unavailable.
        internal string GetResourceString(string resourceName)
        {
            // Get the resource manager from the IVsShell interface and load our satellite dll
            var resourceManager = (IVsResourceManager)GetService(typeof(SVsResourceManager));
            if (resourceManager == null)
            {
                throw new InvalidOperationException("Could not get SVsResourceManager service. Make sure the package is Sited before calling this method");
            }
            string resourceValue;
            var packageGuid = GetType().GUID;
            var hr = resourceManager.LoadResourceString(ref packageGuid, -1, resourceName, out resourceValue);
            if (hr != VSConstants.S_OK)
                return null;
            return resourceValue;
        }
        // Pumps the dispatcher until operations queued earlier at or above the given priority have
        // run. An ExitFrame call is queued at that priority, and PushFrame keeps processing until
        // ExitFrame sets Continue to false. For example, with Background priority, OnActivate
        // calls that FocusOnWindow posted earlier at Background run before this method returns.
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        public void ExecuteEventsInQueueOfDispatcher(DispatcherPriority priority)
        {
            GetLastFocusedEditor();
            var frame = new DispatcherFrame();
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(
                priority,
                new DispatcherOperationCallback(ExitFrame), frame);
            System.Windows.Threading.Dispatcher.PushFrame(frame);
        }
        // Callback queued by ExecuteEventsInQueueOfDispatcher; setting Continue to false ends that
        // PushFrame loop.
        public object ExitFrame(object f)
        {
            GetLastFocusedEditor();
            ((System.Windows.Threading.DispatcherFrame)f).Continue = false;
            return null;
        }
        #endregion
    }
}
