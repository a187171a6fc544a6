/*
 * Acts as the root of a Visual Studio project hierarchy for a custom project type, building on the
 * package framework's ProjectNode. When the project loads, Reload creates or opens an external
 * project file through ProjectManager and StudioDllWrapper in two native phases, may run a
 * migration wizard, and then calls the base reload. ProcessFiles then removes stale program items
 * from the MSBuild project and subscribes to the programs repository, so programs added later
 * appear as tree nodes; Close removes that subscription and tears down the panes. CreateFileNode
 * picks the node class from each item's path. A static image list is loaded once and appended to
 * the shared ImageHandler, with imageOffset recording where it starts. Building only reports
 * success, and Copy, Cut, Paste, Open With and View Code are suppressed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Drawing;
using System.Windows.Forms;
using log4net;
using Microsoft.Build.Evaluation;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Project;
using Microsoft.VisualStudio.Project.Automation;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using TorriMex.Common.Controls;
using TorriMex.Common.Forms;
using TorriMex.Studio;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Designer.VariablesToolbox;
using TorriMex.Studio.MigrationWizard;
using TorriMex.Studio.NodeTypes;
using TorriMex.Studio.Program;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Utils;
using Studio.VSIntegration.Designer.ToolboxItems;

namespace TorriMex.Studio
{
    /// <summary>
    /// Represents the root node in the project tree view, and implements IVsHierarchy.
    /// </summary>
    [Guid(Guids.guidProjectNodeString)]
    public class GartaniaProjectNode : ProjectNode
    {
        /// <summary>
        /// Assigned in the static constructor, so it exists before any instance; instance members
        /// still guard their calls with log?.
        /// </summary>
        private static readonly ILog log;

        internal const string ProjectTypeName = "GartaniaProject";
        /// <summary>
        /// Appended to the project name in Reload to form the path of the external project file,
        /// and used in CreateFileNode to recognise items that become hidden nodes.
        /// </summary>
        internal const string EdevProjectExtention = ".edp";        

        // Private fields
        private ProjectPackage package;
        /// <summary>
        /// Created lazily by the VSProject getter and then reused for the life of the node.
        /// </summary>
        private VSLangProj.VSProject vsProject;
        /// <summary>
        /// Starting folder for the browse tab of the Add Reference dialog; passed by ref, so a
        /// folder the user moves to in the dialog is kept for the next invocation.
        /// </summary>
        private string strBrowseLocations;
        /// <summary>
        /// fileName, location and name are captured in InitializeForOuter and read only by Reload
        /// to decide which external project file to create or open.
        /// </summary>
        private string fileName;
        private string location;
        private string name;

        /// <summary>
        /// Position in ImageHandler's list where this type's images begin; it is static, so every
        /// instance shares it and the latest InitializeImageList call overwrites it.
        /// </summary>
        internal static int imageOffset;
        /// <summary>
        /// Built once by the static constructor; stays null if loading fails before assignment, in
        /// which case no images are added to the handler.
        /// </summary>
        private static ImageList imageList;

        #region Events
        /// <summary>
        /// event which is called each time the user chooses to add a reference
        /// </summary>
        public event ComponentSelectedDelegate ComponentSelected;
        #endregion

        /// <summary>
        /// Builds the shared image list from two embedded bitmaps, the second appended after the
        /// first; any exception is logged and swallowed, so a missing resource never prevents the
        /// type from loading.
        /// </summary>
        static GartaniaProjectNode()
        {
            log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            log.Info("Initializing image list");
            try
            {
                Stream imageStream = typeof(GartaniaProjectNode).Assembly.GetManifestResourceStream("Studio.VSIntegration.Resources.Mgxpa.bmp");
                imageList = UIUtils.GetImageList(imageStream, 16, 17, Color.FromArgb(151, 122, 178));

                imageStream = typeof(GartaniaProjectNode).Assembly.GetManifestResourceStream("Studio.VSIntegration.Resources.ToolImages.bmp");
                UIUtils.AppendToImageList(imageList, imageStream);

                log.Debug("Image list was created successfully");
            }
            catch (Exception exception)
            {
                log.Error("Failed initializing the image list", exception);
            }
        }

        /// <summary>
        /// GartaniaProjectNode Constructor
        /// </summary>
        /// <param name="package"></param>
        public GartaniaProjectNode(ProjectPackage package)
        {
            // Stored for later casts to StudioPackageBase in Close, ReopenItem and the repository
            // change handler, which reach the tool panes and frames through it.
            this.package = package;
            // Must run in the constructor so the ImageHandler already holds this type's images
            // when ImageIndex is first queried.
            InitializeImageList();
            CanProjectDeleteItems = false;
            SupportsProjectDesigner = true;
        }

        /// <summary>
        /// Gets or sets the GartaniaProject's ImageList
        /// </summary>
        public static ImageList ImageList
        {
            get { return imageList; }
            set { imageList = value; }
        }

        /// <summary>
        /// Provides access to extensibility object for the project systems
        /// </summary>
        protected internal VSLangProj.VSProject VSProject
        {
            // The automation wrapper is created on first request, for example when CreateServices
            // is asked for a VSLangProj.VSProject.
            get
            {
                if (vsProject == null)
                {
                    vsProject = new OAVSProject(this);
                }
                return vsProject;
            }
        }

        /// <summary>
        /// Gets an IVsHierarchy property value.
        /// </summary>
        /// <param name="propId">Identifier of the property.</param>
        public override object GetProperty(int propId)
        {
            // Sibling and child queries return an item ID, or -1 (VSITEMID_NIL as an int) when
            // there is none; the visible variants skip hidden nodes. For children A (hidden), B,
            // C, FirstChild gives A's ID but FirstVisibleChild gives B's.
            switch ((__VSHPROPID) propId)
            {
                case __VSHPROPID.VSHPROPID_FirstChild:
                    return FirstChild != null ? (int) FirstChild.ID : -1;

                case __VSHPROPID.VSHPROPID_FirstVisibleChild:
                {
                    var child = FirstChild;

                    while (child != null)
                    {
                        // Convert.ToBoolean(null) is false, so a child that reports no
                        // IsHiddenItem value counts as visible and ends the search.
                        if (!Convert.ToBoolean(child.GetProperty((int) __VSHPROPID.VSHPROPID_IsHiddenItem)))
                            break;
                        child = child.NextSibling;
                    }

                    return child != null ? (int) child.ID : -1;
                }

                case __VSHPROPID.VSHPROPID_NextSibling:
                    return NextSibling != null ? (int) NextSibling.ID : -1;

                case __VSHPROPID.VSHPROPID_NextVisibleSibling:
                {
                    var sibling = NextSibling;

                    while (sibling != null)
                    {
                        // Same walk as the first-visible-child case, but starting after this node,
                        // so hidden siblings are skipped until a visible one or the end of the
                        // list.
                        if (!Convert.ToBoolean(sibling.GetProperty((int) __VSHPROPID.VSHPROPID_IsHiddenItem)))
                            break;
                        sibling = sibling.NextSibling;
                    }

                    return sibling != null ? (int) sibling.ID : -1;
                }
                default:
                    return base.GetProperty(propId);
            }
        }

        /// <summary>
        /// Overrides the base class method to create the folder node.
        /// </summary>
        /// <param name="path">Path to folder.</param>
        /// <param name="element">Project element the folder belongs to.</param>
        /// <returns>The folder node created.</returns>
        protected internal override FolderNode CreateFolderNode(string path, ProjectElement element)
        {
            // Every folder in this project uses the custom folder node class, so folder behaviour
            // is controlled there rather than in the base FolderNode.
            return new MgFolderNode(this, path, element);
        }

        public int RepositoryImageIndex(int index)
        {
            // Maps a repository position to an absolute index in the handler's list. With
            // imageOffset 30 and index 3, the result is 30 + 61 + 3 = 94.
            return imageOffset + (int) ProjectImages.Repositories + index;
        }

        public override int Close()
        {
            // Unsubscribing first means repository collection changes raised while the project
            // closes no longer reach DataElementCollection_CollectionChanged to add nodes.
            UnRegisterEventHandlers();
            ToolboxItemsManager.Instance.StopInitialize();
            ProjectManager.Instance.MainComponent.Close();
            ProjectManager.Instance.CloseProject();
            // Logged after the project manager has closed the project, so it records the
            // configuration path that was just closed.
            log?.Info($"Closing project: {CurrentConfig.FullPath}");

            // The null-conditional calls make this a no-op when the package has no task tree pane
            // or the pane has no frame yet.
            var taskTreeView = ((StudioPackageBase)package).TaskTreePane;
            ((IVsWindowFrame)taskTreeView?.Frame)?.Hide();

            // The variable and model toolboxes are not closed; only their item lists are hidden,
            // and each pane is checked for null separately.
            var variableToolboxPane = ((StudioPackageBase)package).VariableToolboxPane;
            if (variableToolboxPane != null)
            {
                ((ToolboxHost)variableToolboxPane.Window).ItemsListBox.Visible = false;
            }
            var modelToolboxPane = ((StudioPackageBase)package).ModelToolboxPane;
            if (modelToolboxPane != null)
            {
                ((ToolboxHost)modelToolboxPane.Window).ItemsListBox.Visible = false;
            }

            // Base teardown runs last, after the custom managers and panes have been shut down.
            return base.Close();
        }


        /// <summary>
        /// Called by the component picker with the user's selections. Null arrays give E_FAIL. Each
        /// selector record is marshalled from native memory, and each valid assembly path is passed
        /// to ComponentSelected. The first invalid assembly shows an error and returns at once, so
        /// later selections are not processed.
        /// </summary>
        public override int AddComponent(VSADDCOMPOPERATION dwAddCompOperation, uint cComponents, IntPtr[] rgpcsdComponents, IntPtr hwndDialog, VSADDCOMPRESULT[] pResult)
        {
            if (rgpcsdComponents == null || pResult == null)
            {
                return VSConstants.E_FAIL;
            }

            // This is the only write to pResult[0] on the loop's normal path; only the
            // invalid-assembly branch below replaces it.
            pResult[0] = VSADDCOMPRESULT.ADDCOMPRESULT_Failure;
            for (int i = 0; i < cComponents; i++)
            {
                VSCOMPONENTSELECTORDATA componentData = new VSCOMPONENTSELECTORDATA();
                componentData = (VSCOMPONENTSELECTORDATA)Marshal.PtrToStructure(
                                                                rgpcsdComponents[i], typeof(VSCOMPONENTSELECTORDATA));



                // Validation uses the file path from the marshalled record; the message box is
                // modal and blocks until dismissed.
                if (!ProjectManager.SeldaNex.IsValidAssembly(componentData.bstrFile))
                {
                    MessageBox.Show(Resources.InvalidAssemblyError_s);
                    pResult[0] = VSADDCOMPRESULT.ADDCOMPRESULT_Success;
                    return VSConstants.S_OK;
                }

                // With no subscribers the selection is silently dropped, yet the method still
                // returns S_OK.
                if (ComponentSelected != null)
                    ComponentSelected(componentData.bstrFile);
            }

            return VSConstants.S_OK;
        }
        /// <summary>
        /// Overrides the base class method to not show Copy/Cut in our project's context menu
        /// </summary>
        protected override QueryStatusResult QueryStatusCommandFromOleCommandTarget(Guid cmdGroup, uint cmd, out bool handled)
        {
            // Copy and Cut in the standard command set are marked handled and invisible; every
            // other command falls through to the base implementation.
            handled = false;
            if (VsMenus.guidStandardCommandSet97 == cmdGroup)
            {
                switch ((VSConstants.VSStd97CmdID)cmd)
                {
                    case VSConstants.VSStd97CmdID.Copy:
                    case VSConstants.VSStd97CmdID.Cut:

                        handled = true;
                        return QueryStatusResult.INVISIBLE;
                }
            }

            return base.QueryStatusCommandFromOleCommandTarget(cmdGroup, cmd, out handled);
        }


        public override int AddProjectReference()
        {
            // Passing this node as the component user makes the dialog report selections back
            // through this node's AddComponent.
            return this.AddProjectReference(this);
        }

        /// <summary>
        /// Handle the addition of the project reference.
        /// </summary>
        /// <param name="componentUser">The IVsComponentUser that uses the reference.</param>
        /// <returns>HRESULT.</returns>
        public int AddProjectReference(IVsComponentUser componentUser)
        {
            // Defaults to the folder holding the project file; after that the value written back
            // by the dialog is kept.
            if (String.IsNullOrEmpty(this.strBrowseLocations))
            {
                // Initialize strBrowseLocations only the first time the dialog is invoked
                this.strBrowseLocations = Path.GetDirectoryName(this.BaseURI.Uri.LocalPath);
            }

            // Show VS's component picker and get the components the user selected
            List<VSCOMPONENTSELECTORTABINIT> tabInit = new List<VSCOMPONENTSELECTORTABINIT>
            {
                new VSCOMPONENTSELECTORTABINIT
                {
                    guidTab = VSConstants.GUID_COMPlusPage,
                    varTabInitInfo = this.GetComponentPickerDirectories()
                },
                new VSCOMPONENTSELECTORTABINIT
                {
                    varTabInitInfo = 0,
                    guidTab = VSConstants.GUID_BrowseFilePage,
                },
                new VSCOMPONENTSELECTORTABINIT
                {
                    guidTab = GUID_MruPage
                }
            };

            // VSCOMPONENTSELECTORTABINIT is a struct, so dwSize is set on copies inside Select and
            // ToList collects them; assigning to the entries in a foreach would not change the
            // list.
            tabInit = tabInit.Select(tab => { tab.dwSize = (uint)Marshal.SizeOf(typeof(VSCOMPONENTSELECTORTABINIT)); return tab; }).ToList();


            // If the service is missing or does not implement the Dlg4 interface, no dialog is
            // shown and the method still returns S_OK.
            IVsComponentSelectorDlg4 componentDialog = GetService(typeof(IVsComponentSelectorDlg)) as IVsComponentSelectorDlg4;


            try
            {
                if (componentDialog != null)
                {
                    // This sample does not add project references to projects that are not in the current solution.
                    this.ShowProjectInSolutionPage = false;

                    // The filter uses the Win32 convention of null characters between the
                    // description and the pattern list.
                    string filterString = String.Format(Resources.DotNetAssembliesFilter, "\0*.dll;*.exe\0");
                    uint dialogSizeX = ProjectNode.addComponentDialogSizeX;
                    uint dialogSizeY = ProjectNode.addComponentDialogSizeY;
                    // Dialog size, last active tab and browse folder are all passed by ref, so the
                    // dialog can update them for the next call.
                    componentDialog.ComponentSelectorDlg5(
                                                        64u,
                                                        componentUser,
                                                        0,
                                                        null,
                                                        SR.GetString(SR.AddReferenceDialogTitle, CultureInfo.CurrentUICulture),
                                                        "VS.AddReference",
                                                        ref dialogSizeX,
                                                        ref dialogSizeY,
                                                        (uint) tabInit.Count,
                                                        tabInit.ToArray(),
                                                        ref ProjectNode.addComponentLastActiveTab,
                                                        filterString,
                                                        ref this.strBrowseLocations,
                                                        this.TargetFrameworkMoniker.FullName
                                                        );
                }

            }
            catch (COMException e)
            {
                System.Diagnostics.Trace.WriteLine("Exception : " + e.Message);

                // The COM error code is returned as the HRESULT instead of being rethrown.
                return e.ErrorCode;
            }
            finally
            {
                ShowProjectInSolutionPage = true;
            }

            return VSConstants.S_OK;
        }

        public override ProjectOptions GetProjectOptions(string config = null)
        {
            // Takes the base options and replaces only the target framework with the moniker
            // stored in resources.
            ProjectOptions projectOptions = base.GetProjectOptions(config);
            string targetFrameworkMoniker = Resources.targetFrameworkMoniker_s;
            try
            {
                // FrameworkName throws ArgumentException for a malformed moniker; it is caught,
                // and the base value is then kept.
                projectOptions.TargetFrameworkMoniker = new FrameworkName(targetFrameworkMoniker);
            }
            catch (ArgumentException e)
            {
                System.Diagnostics.Trace.WriteLine("Exception : " + e.Message);
                // Exception can be throwen if the targetFrameworkMoniker does not exit on system
            }
            return projectOptions;
        }

        public override void AddFileFromTemplate(string source, string target)
        {
            // Adding items from templates is ignored entirely for this project type; no file is
            // copied.
            return;
        }

        /// <summary>
        /// Left empty, so the base framework's reference processing never runs for this project.
        /// </summary>
        protected internal override void ProcessReferences()
        {
        }

        protected override Guid[] GetConfigurationIndependentPropertyPages()
        {
            // Lists the same two pages as GetPriorityProjectDesignerPages, so both property views
            // show the same set.
            return new Guid[] {typeof(GartaniaApplicationPropertyPage).GUID, typeof(GeneralPropertyPage).GUID};
        }

        protected override Guid[] GetPriorityProjectDesignerPages()
        {
            return new Guid[] {typeof(GartaniaApplicationPropertyPage).GUID, typeof(GeneralPropertyPage).GUID};
        }

        internal override void BuildAsync(uint vsopts, string config, IVsOutputWindowPane output, string target, Action<MSBuildResult, string> uiThreadCallback)
        {
            // No MSBuild build runs: a fixed line is written and success is reported through the
            // callback synchronously on the calling thread.
            output.OutputString("Gartania is built.\n");
            uiThreadCallback(MSBuildResult.Successful, "");
        }

        public override int QueryStatus(ref Guid guidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            if (guidCmdGroup == VsMenus.guidStandardCommandSet97) // GUID_COMMAND_VS_STD
            {
                // Only the first command entry is examined. Open With and View Code get cmdf 0,
                // which means neither supported nor enabled, so they are hidden from the project
                // node.
                VSConstants.VSStd97CmdID cmd = (VSConstants.VSStd97CmdID) prgCmds[0].cmdID;
                switch (cmd)
                {
                    case VSConstants.VSStd97CmdID.OpenWith:
                    case VSConstants.VSStd97CmdID.ViewCode:
                        prgCmds[0].cmdf = 0;
                        return VSConstants.S_OK;
                }
            }
            return base.QueryStatus(ref guidCmdGroup, cCmds, prgCmds, pCmdText);
        }

        public override int QueryStatusCommand(uint itemId, ref Guid guidCmdGroup, uint cCmds, OLECMD[] cmds, IntPtr pCmdText)
        {
            if (guidCmdGroup == VsMenus.guidStandardCommandSet97) // GUID_COMMAND_VS_STD
            {
                // Per-item version of QueryStatus, using the same rule for every item ID; entries
                // after the first are left to the base method.
                VSConstants.VSStd97CmdID cmd = (VSConstants.VSStd97CmdID) cmds[0].cmdID;
                switch (cmd)
                {
                    case VSConstants.VSStd97CmdID.OpenWith:
                    case VSConstants.VSStd97CmdID.ViewCode:
                        cmds[0].cmdf = 0;
                        return VSConstants.S_OK;
                }
            }
            return base.QueryStatusCommand(itemId, ref guidCmdGroup, cCmds, cmds, pCmdText);
        }

        protected internal override bool AllowPasteCommand()
        {
            // Together with CanProjectDeleteItems = false and hiding Copy/Cut, this prevents
            // moving items by clipboard.
            return false;
        }

        private void InitializeImageList()
        {
            if (ImageList != null)
            {
                // Add the list of images provided by this instantiation of the base project node
                log?.Info("Adding images to the image handler");

                // The handler's count before appending is where this list starts, so image i of
                // ImageList ends up at imageOffset + i. With 30 existing images, the project icon
                // is 30 and repository images start at 91.
                imageOffset = ImageHandler.ImageList.Images.Count;
                foreach (System.Drawing.Image img in ImageList.Images)
                    this.ImageHandler.AddImage(img);
            }
        }
        /// <summary>
        /// Positions within the static image list, added to imageOffset by ImageIndex and
        /// RepositoryImageIndex.
        /// </summary>
        internal enum ProjectImages
        {
            Project = 0,
            Repositories = 61
        }

        /// <summary>
        /// Service callback registered on every file node in CreateFileNode; for types other than
        /// the two handled here it returns null.
        /// </summary>
        private object CreateServices(Type serviceType)
        {
            object service = null;
            if (typeof(VSLangProj.VSProject) == serviceType)
            {
                service = this.VSProject;
            }
            else if (typeof(EnvDTE.Project) == serviceType)
            {
                // GetAutomationObject builds a new wrapper on every request, unlike VSProject,
                // which is cached.
                service = GetAutomationObject();
            }
            return service;
        }

        public override Guid ProjectGuid
        {
            get
            {
                // The project GUID is taken from the factory type's GUID attribute, tying this
                // node to its factory.
                return typeof(GartaniaProjectFactory).GUID;
            }
        }

        public override string ProjectType
        {
            // Same literal as ProjectTypeName.
            get { return "GartaniaProject"; }
        }

        public override int ImageIndex
        {
            // Project is position 0 in ProjectImages, so the node's own icon is the first appended
            // image.
            get { return imageOffset; }
        }

        public override object GetAutomationObject()
        {
            return new OAGartaniaProject(this);
        }

        /// <summary>
        /// Opens or creates the external project before base.Reload reads the MSBuild file. For a
        /// new project the path comes from location and name; otherwise it comes from fileName.
        /// Opening runs phase 1, an optional migration, an error display and phase 2, each step
        /// reading a native MESSAGE_INFO block through a pointer.
        /// </summary>
        protected override void Reload()
        {
            var messageInfoPtr = IntPtr.Zero;
            var messageInfo = new StudioDllWrapper.MESSAGE_INFO();
            bool bCreatedProject = false;

            string filePath = null;

            if (IsNewProject)
            {
                // For location "Work" and name "App.xyz", the path built here is "Work\App.edp".
                filePath = Path.Combine(location, Path.GetFileNameWithoutExtension(name) + EdevProjectExtention);
                log?.Info($"Creating a new project: {filePath}");
                bCreatedProject = StudioDllWrapper.Instance.CreateNewProject(filePath);
            }

            // Also reached when creating a new project fails; filePath is then already set, so the
            // existing file is opened instead.
            if (!bCreatedProject)
            {
                if (filePath == null)
                    filePath = fileName.Substring(0, fileName.LastIndexOf('.')) + EdevProjectExtention;

                log?.Info($"Opening project: {filePath}");

                messageInfoPtr = ProjectManager.Instance.OpenProjectPhase1(filePath);
                // The native result is copied into a managed structure; later changes to the
                // managed copy do not reach native memory unless written back.
                messageInfo = (StudioDllWrapper.MESSAGE_INFO)Marshal.PtrToStructure(messageInfoPtr, typeof(StudioDllWrapper.MESSAGE_INFO));

                if (messageInfo != null)
                {
                    // A repository-upgrade result triggers a version check; when that check
                    // returns M_OK, the migration wizard is shown modally.
                    if (messageInfo.Code == StudioDllWrapper.MESSAGE_CODE.I_UPGARDE_REPOSITORY)
                    {
                        var migrationRequired = false;
                        messageInfoPtr = StudioDllWrapper.Instance.CheckVersionAndComponentLoaded(out migrationRequired);
                        messageInfo = (StudioDllWrapper.MESSAGE_INFO)Marshal.PtrToStructure(messageInfoPtr,
                            typeof(StudioDllWrapper.MESSAGE_INFO));

                        if (messageInfo.Code == StudioDllWrapper.MESSAGE_CODE.M_OK)
                        {
                            var mainWindow = new WizardDialogWindowBuilder(
                                new MigrationWizardContentManager(
                                    Path.GetDirectoryName(filePath),
                                    migrationRequired), ProjectManager.VsMainWindow).Build();

                            mainWindow.ShowDialog();

                            if (mainWindow.DialogResult.HasValue && mainWindow.DialogResult.Value == false)
                            {
                                // User clicked on cancel on migration wizard, need to show actual repository version error.
                                messageInfo.Code = StudioDllWrapper.MESSAGE_CODE.E_CONVERT_FAIL;

                                // Writes the changed code back into the native block so that
                                // OpenProjectPhase2, which receives the same pointer, sees the
                                // cancelled migration. The true argument frees the old contents
                                // first.
                                Marshal.StructureToPtr(messageInfo, messageInfoPtr, true);
                            }
                        }
                    }

                    // The four listed codes show no dialog here. For any other code, the first
                    // format argument is shown if there is one; otherwise the formatted message
                    // is.
                    if (messageInfo.Code != StudioDllWrapper.MESSAGE_CODE.M_OK &&
                        messageInfo.Code != StudioDllWrapper.MESSAGE_CODE.I_PARTIALLY_CONVERTED &&
                        messageInfo.Code != StudioDllWrapper.MESSAGE_CODE.E_GENERAL_ERROR &&
                        messageInfo.Code != StudioDllWrapper.MESSAGE_CODE.E_CONVERT_FAIL)
                    {
                        object[] args;
                        var message = MessageFormatter.GetFormattedMessage(messageInfo, out args);

                        if (args.Length == 0)
                            MgMessageBox.ErrorBox(message);
                        else
                            MgMessageBox.ErrorBox(args[0].ToString());
                    }


                    // Phase 2 runs for every result from phase 1, errors included, and its own
                    // result replaces messageInfo.
                    messageInfoPtr = ProjectManager.Instance.OpenProjectPhase2(filePath, messageInfoPtr);
                    messageInfo = (StudioDllWrapper.MESSAGE_INFO)Marshal.PtrToStructure(messageInfoPtr, typeof(StudioDllWrapper.MESSAGE_INFO));
                    // A locked table is reported to the user, but loading continues to
                    // base.Reload.
                    if (messageInfo.Code == StudioDllWrapper.MESSAGE_CODE.E_LOCKED_TABLE)
                    {
                        object[] args;
                        var message = MessageFormatter.GetFormattedMessage(messageInfo, out args);
                        MgMessageBox.ErrorBox(message);
                    }
                }
                // The toolbox is initialised only after a successful open, not after creating a
                // new project.
                if (messageInfo == null || messageInfo.Code == StudioDllWrapper.MESSAGE_CODE.M_OK)
                {
                    ToolboxItemsManager.Instance.Init();
                }
            }

            // Runs on every path, so the base hierarchy is loaded even when opening reported an
            // error.
            base.Reload();
        }

        protected internal override void ProcessFiles()
        {
            // Stale program items are removed before the base builds nodes from BuildProject, so
            // no nodes are created for them; the repository subscription is added only after the
            // existing nodes exist.
            RemoveProgramReferencesFromProject();
            base.ProcessFiles();
            RegisterEventHandlers();
        }

        /// <summary>
        /// Removes Compile items whose include contains "Prg_" and whose path ends with no
        /// program's SourceFileName in the repository. Items are collected first and removed
        /// afterwards because BuildProject.Items cannot be changed while it is being enumerated.
        /// </summary>
        private void RemoveProgramReferencesFromProject()
        {
            var tables = ProjectManager.Instance.MainComponent.ProgramsRepository.Items;
            List<ProjectItem> itemsToDelete = new List<ProjectItem>();

            foreach (ProjectItem item in BuildProject.Items)
            {
                bool existsInRepository = false;

                var isCompile = item.ItemType.Equals("Compile");
                var parent = item.GetMetadataValue("DependentUpon");

                if (isCompile)
                {
                    // By operator precedence this reads (A && B) || !A, which means a Compile item
                    // qualifies when file nodes cannot have children, or when it has no
                    // DependentUpon parent.
                    if ((CanFileNodesHaveChilds) && (string.IsNullOrEmpty(parent)) || (!CanFileNodesHaveChilds))
                    {
                        if (item.EvaluatedInclude.Contains("Prg_"))
                        {
                            foreach (ITableElement iSingleElement in tables)
                            {
                                var prgElement = (TaskHeader)iSingleElement;

                                // Matching is by suffix, so an include of "Source\Prg_12" matches
                                // a program whose SourceFileName is "Prg_12", and also one named
                                // "2".
                                if (item.EvaluatedInclude.EndsWith(prgElement.SourceFileName))
                                {
                                    existsInRepository = true;
                                    break;
                                }
                            }
                            if (!existsInRepository)
                            {
                                itemsToDelete.Add(item);
                            }
                            existsInRepository = false;
                        }
                    }
                }
            }
            foreach (ProjectItem item in itemsToDelete)
            {
                BuildProject.RemoveItem(item);
            }
        }

        private void RegisterEventHandlers()
        {
            // Paired with UnRegisterEventHandlers in Close; each ProcessFiles call adds one
            // subscription.
            ProjectManager.Instance.MainComponent.ProgramsRepository.DataElementCollection.CollectionChanged += DataElementCollection_CollectionChanged;
        }

        private void UnRegisterEventHandlers()
        {
            ProjectManager.Instance.MainComponent.ProgramsRepository.DataElementCollection.CollectionChanged -=
                DataElementCollection_CollectionChanged;
        }

        private void DataElementCollection_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Added programs get one node each. A Reset rebuilds missing nodes only when the
            // package's ShouldCreateNodesForProgram flag is set; other actions are ignored.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (TaskHeader task in e.NewItems)
                {
                    AddProgramNode(task);
                }
            }
            else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset &&
                     ((StudioPackageBase)package).ShouldCreateNodesForProgram)
            {
                AddProgramNodesFromProgramRepository();
            }
        }

        private void AddProgramNodesFromProgramRepository()
        {
            foreach (TaskHeader task in ProjectManager.Instance.MainComponent.ProgramsRepository.DataElementCollection)
            {
                // The lookup key is the project's base URL plus "Source\" plus the program's file
                // name, searched under FirstChild.
                var existingPrgNode =
                    FirstChild.FindChild(BaseURI.AbsoluteUrl + "Source\\" + task.SourceFileName) as ProgramNode;

                // The main program never gets a node, and a program that already has a node is
                // skipped, so repeated Resets do not create duplicates.
                if ((existingPrgNode == null) && (!task.IsMainProgram))
                {
                    AddProgramNode(task);
                }
            }
        }

        private void AddProgramNode(TaskHeader task)
        {
            // The handler is attached only for this call, so only nodes created here receive the
            // caption callback; OnInvalidateItems then refreshes the tree under FirstChild.
            FirstChild.OnChildAdded += OnFirstChildChildAdded;
            AddNewFileNodeToHierarchy(FirstChild, "Source\\" + task.SourceFileName);
            FirstChild.OnChildAdded -= OnFirstChildChildAdded;
            OnInvalidateItems(FirstChild);
        }
        private void OnFirstChildChildAdded(object sender, HierarchyNodeEventArgs e)
        {
            ((ProgramNode)e.Child).CaptionCallback = elementRef => Task.GetTaskDisplayName((DataElementReference)elementRef);
        }

        public void AddProgramNode(string nodename)
        {
            // Unlike the TaskHeader overload, this sets no caption callback and does not
            // invalidate the tree.
            AddNewFileNodeToHierarchy(FirstChild, nodename);
        }

        public override FileNode CreateFileNode(string file)
        {
            // A bare path becomes a Compile element, so it is routed by the same rules as items
            // read from the MSBuild file.
            return CreateFileNode(new ProjectElement(this, file, ProjectFileConstants.Compile));
        }

        public override FileNode CreateFileNode(ProjectElement item)
        {
            FileNode retFileNode = null;

            // Routing by include path: a path ending in .edp gets a hidden node; a path starting
            // with "Source\Prg_" gets a program node bound to the first repository program whose
            // SourceFileName ends the path; any other path gets a repository node.
            if (item.Item.EvaluatedInclude.EndsWith(EdevProjectExtention))
            {
                retFileNode = new HiddenMgFileNode(this, item);
            }
            else if (item.Item.EvaluatedInclude.StartsWith("Source\\Prg_"))
            {
                var prgList =ProjectManager.Instance.MainComponent.ProgramsRepository.Items;
                TaskHeader task = null;

                foreach (ITableElement iSingleElement in prgList)
                {
                    var prgElement = (TaskHeader)iSingleElement;

                    if (item.Item.EvaluatedInclude.EndsWith(prgElement.SourceFileName))
                    {
                        task = prgElement;
                        break;
                    }
                }

                // The node is bound by the program's Isn, which expects a matching program to have
                // been found in the loop above.
                retFileNode = new ProgramNode(this, item, (DataElementReference)ProjectManager.Instance.MainComponent.ProgramsRepository.GetElementReference(task.Isn));
            }
            else
            {
                string[] fileNameArray = item.Item.EvaluatedInclude.Split('\\');
                // Uses the second path segment, so "X\Models" is matched against RepositoryInfo
                // entries whose FileName is "Models"; First() throws if none matches.
                RepositoryInfo repositoryInfo = StudioPackageBase.RepositoryInfo.Values.Where(val => val.FileName.Equals(fileNameArray[1])).First();

                retFileNode = new RepositoryNode(this, repositoryInfo, item);
            }

            log?.Debug("Adding create service");
            // Every node created here answers EnvDTE.Project and VSLangProj.VSProject queries
            // through CreateServices.
            retFileNode.OleServiceProvider.AddService(typeof(EnvDTE.Project), CreateServices, false);
            log?.Debug("Adding create service 2");
            retFileNode.OleServiceProvider.AddService(typeof(VSLangProj.VSProject), CreateServices, false);

            return retFileNode;
        }

        /// <summary>
        /// Repository nodes sort before all other nodes. Among repository nodes, node2.Index -
        /// node1.Index puts higher indexes first: Index 2 against 5 gives 3, so the node with index
        /// 5 comes first. All other pairs use the base order.
        /// </summary>
        protected internal override int CompareNodes(HierarchyNode node1, HierarchyNode node2)
        {
            if (node1 == null)
            {
                throw new ArgumentNullException("node1");
            }
            if (node2 == null)
            {
                throw new ArgumentNullException("node2");
            }

            if (node1 is RepositoryNode)
            {
                if (node2 is RepositoryNode)
                {
                    return ((RepositoryNode)node2).Index - ((RepositoryNode)node1).Index;
                }
                return -1;
            }
            else
            {
                if (node2 is RepositoryNode)
                {
                    return 1;
                }
                return base.CompareNodes(node1, node2);
            }
        }


        public override int InitializeForOuter(string filename, string location, string name, uint flags, ref Guid iid, out IntPtr projectPointer, out int canceled)
        {
            // These values must be stored before base.InitializeForOuter, which leads to Reload
            // reading them.
            fileName = filename;
            this.location = location;
            this.name = name;

            log?.Info("Initializing Gartania project");
            return base.InitializeForOuter(filename, location, name, flags, ref iid, out projectPointer, out canceled);
        }

        protected internal override bool IsCurrentStateASuppressCommandsMode()
        {
            // All commands are suppressed while any solution build is in progress, not only builds
            // of this project.
            return VsShellUtilities.IsSolutionBuilding(this.Site);
        }

        /// <summary>
        /// An unknown item ID throws. Custom document managers open the document and show its
        /// frame; other managers open with the requested editor without showing it. A node with no
        /// document manager returns E_FAIL with a null frame.
        /// </summary>
        public override int ReopenItem(uint itemId, ref Guid editorType, string physicalView, ref Guid logicalView, IntPtr docDataExisting, out IVsWindowFrame frame)
        {
            frame = null;
            int nResult = VSConstants.E_FAIL; // assume call fails
            HierarchyNode nodeToReopen = NodeFromItemId(itemId);
            if (nodeToReopen == null)
                throw new ArgumentException(SR.GetString(SR.ParameterMustBeAValidItemId,
                    CultureInfo.CurrentUICulture), "itemId");

            // Document manager has its own way of finding the WindowFrame.
            DocumentManager documentManager = nodeToReopen.GetDocumentManager();
            var docManager = documentManager as MgFileNodeDocumentManager;
            if (docManager != null)
            {
                nResult = docManager.Open(false, false, logicalView, out frame, WindowFrameShowAction.Show);
            }
            else if (documentManager != null)
            {
                nResult = documentManager.OpenWithSpecific(0, ref editorType, physicalView, ref logicalView, docDataExisting, out frame, WindowFrameShowAction.DoNotShow);
            }

            // Any result other than E_FAIL, including other error codes, registers the frame with
            // the package.
            if (nResult != VSConstants.E_FAIL)
            {
                ((StudioPackageBase)package).AddFrame(frame);
            }
            return nResult;
        }
    }
}
