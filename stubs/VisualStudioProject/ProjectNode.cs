// Stand-in for the Visual Studio project framework: the project, root of its node tree and the
// hierarchy the shell talks to.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Microsoft.Build.Evaluation;
using Microsoft.Build.Execution;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Project.Automation;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace Microsoft.VisualStudio.Project
{
    /// <summary>
    /// Loads an MSBuild project file, builds the node tree from its items and serves it to the
    /// shell as an IVsUIHierarchy; commands on items go to the nodes.
    /// </summary>
    public abstract class ProjectNode : HierarchyNode, IVsUIHierarchy, IVsProject2, IOleCommandTarget, IVsComponentUser, IVsGetCfgProvider
    {
        /// <summary>
        /// Size and last tab of the Add Reference dialog, kept between its openings.
        /// </summary>
        public static uint addComponentDialogSizeX = 0;
        public static uint addComponentDialogSizeY = 0;
        public static Guid addComponentLastActiveTab = VSConstants.GUID_SolutionPage;

        private static readonly string[] fileItemTypes = { ProjectFileConstants.Compile, ProjectFileConstants.Content, ProjectFileConstants.None };

        private readonly List<HierarchyNode> itemMap = new List<HierarchyNode>();
        private readonly Dictionary<uint, IVsHierarchyEvents> hierarchyEventSinks = new Dictionary<uint, IVsHierarchyEvents>();
        private uint lastEventSinkCookie;
        private readonly Dictionary<int, object> shellProperties = new Dictionary<int, object>();
        private Guid projectIdGuid = Guid.NewGuid();
        private readonly ImageHandler imageHandler = new ImageHandler();
        private ConfigProvider configProvider;
        private string fileName;

        protected ProjectNode()
        {
            ProjectMgr = this;
            ShowProjectInSolutionPage = true;
        }

        #region Properties

        public ProjectPackage Package { get; set; }

        public ServiceProvider Site { get; private set; }

        public ImageHandler ImageHandler
        {
            get { return imageHandler; }
        }

        public Microsoft.Build.Evaluation.Project BuildProject { get; private set; }

        /// <summary>
        /// The evaluated project of the current configuration.
        /// </summary>
        public ProjectInstance CurrentConfig
        {
            get { return BuildProject.CreateProjectInstance(); }
        }

        /// <summary>
        /// The project's folder, ending with a separator.
        /// </summary>
        public Url BaseURI { get; private set; }

        public string ProjectFolder
        {
            get { return Path.GetDirectoryName(fileName); }
        }

        public bool CanProjectDeleteItems { get; set; }

        public bool SupportsProjectDesigner { get; set; }

        public bool ShowProjectInSolutionPage { get; set; }

        public bool CanFileNodesHaveChilds { get; set; }

        public bool IsClosed { get; private set; }

        /// <summary>
        /// True when the project was created from a template rather than opened.
        /// </summary>
        public bool IsNewProject { get; private set; }

        public FrameworkName TargetFrameworkMoniker
        {
            get { return GetProjectOptions().TargetFrameworkMoniker; }
        }

        public abstract Guid ProjectGuid { get; }

        public abstract string ProjectType { get; }

        public override string Caption
        {
            get { return Path.GetFileNameWithoutExtension(fileName); }
        }

        public override string Url
        {
            get { return fileName; }
        }

        public override Guid ItemTypeGuid
        {
            get { return Guid.Empty; }
        }

        public override int MenuCommandId
        {
            get { return VsMenus.IDM_VS_CTXT_PROJNODE; }
        }

        public override string GetMkDocument()
        {
            return fileName;
        }

        #endregion

        #region Item map

        internal uint AddToItemMap(HierarchyNode node)
        {
            itemMap.Add(node);
            return (uint)(itemMap.Count - 1);
        }

        internal void RemoveFromItemMap(HierarchyNode node)
        {
            if (node.ID < itemMap.Count && itemMap[(int)node.ID] == node)
            {
                itemMap[(int)node.ID] = null;
            }
        }

        public HierarchyNode NodeFromItemId(uint itemId)
        {
            if (itemId == VSConstants.VSITEMID_ROOT)
            {
                return this;
            }
            return itemId < itemMap.Count ? itemMap[(int)itemId] : null;
        }

        private IEnumerable<HierarchyNode> AllNodes
        {
            get { return new HierarchyNode[] { this }.Concat(itemMap.Where(node => node != null)); }
        }

        #endregion

        #region Loading

        public virtual int SetSite(IOleServiceProvider site)
        {
            Site = new ServiceProvider(site);
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Opens (or, with CPF_CLONEFILE, creates from the template filename) the project file
        /// and builds the tree. Returns the project's interface iid.
        /// </summary>
        public virtual int InitializeForOuter(string filename, string location, string name, uint flags, ref Guid iid, out IntPtr projectPointer, out int canceled)
        {
            projectPointer = IntPtr.Zero;
            canceled = 0;

            if ((flags & (uint)__VSCREATEPROJFLAGS.CPF_CLONEFILE) != 0)
            {
                string target = Path.Combine(location, Path.GetFileNameWithoutExtension(name) + Path.GetExtension(filename));
                Directory.CreateDirectory(location);
                File.Copy(filename, target, true);
                filename = target;
                IsNewProject = true;
            }

            fileName = Path.GetFullPath(filename);
            BaseURI = new Url(ProjectFolder + "\\");
            BuildProject = new Microsoft.Build.Evaluation.Project(fileName);
            Reload();

            IntPtr unknown = Marshal.GetIUnknownForObject(this);
            try
            {
                return Marshal.QueryInterface(unknown, ref iid, out projectPointer);
            }
            finally
            {
                Marshal.Release(unknown);
            }
        }

        /// <summary>
        /// Builds the node tree from the project file.
        /// </summary>
        protected virtual void Reload()
        {
            ProcessReferences();
            ProcessFiles();
        }

        protected internal virtual void ProcessReferences()
        {
        }

        /// <summary>
        /// Makes a node for each file item, under folder nodes for its path.
        /// </summary>
        protected internal virtual void ProcessFiles()
        {
            Dictionary<string, HierarchyNode> folders = new Dictionary<string, HierarchyNode>(StringComparer.OrdinalIgnoreCase);
            foreach (ProjectItem item in BuildProject.Items.Where(i => fileItemTypes.Contains(i.ItemType)).ToList())
            {
                HierarchyNode parent = GetFolder(Path.GetDirectoryName(item.EvaluatedInclude), folders);
                parent.AddChild(CreateFileNode(new ProjectElement(this, item)));
            }
        }

        private HierarchyNode GetFolder(string relativePath, Dictionary<string, HierarchyNode> folders)
        {
            if (string.IsNullOrEmpty(relativePath))
            {
                return this;
            }
            HierarchyNode folder;
            if (!folders.TryGetValue(relativePath, out folder))
            {
                HierarchyNode parent = GetFolder(Path.GetDirectoryName(relativePath), folders);
                ProjectItem folderItem = BuildProject.GetItems(ProjectFileConstants.Folder)
                    .FirstOrDefault(i => string.Equals(i.EvaluatedInclude.TrimEnd('\\'), relativePath, StringComparison.OrdinalIgnoreCase));
                ProjectElement element = folderItem != null ? new ProjectElement(this, folderItem) : ProjectElement.Virtual(this, relativePath);
                folder = CreateFolderNode(relativePath, element);
                folders.Add(relativePath, folder);
                parent.AddChild(folder);
            }
            return folder;
        }

        public virtual FileNode CreateFileNode(string file)
        {
            return CreateFileNode(new ProjectElement(this, file, ProjectFileConstants.Content));
        }

        public virtual FileNode CreateFileNode(ProjectElement item)
        {
            return new FileNode(this, item);
        }

        protected internal virtual FolderNode CreateFolderNode(string path, ProjectElement element)
        {
            return new FolderNode(this, path, element);
        }

        /// <summary>
        /// Adds the file to the project file and its node under parentNode.
        /// </summary>
        protected void AddNewFileNodeToHierarchy(HierarchyNode parentNode, string fileName)
        {
            parentNode.AddChild(CreateFileNode(fileName));
        }

        /// <summary>
        /// Sort order of sibling nodes: folders first, then by caption.
        /// </summary>
        protected internal virtual int CompareNodes(HierarchyNode node1, HierarchyNode node2)
        {
            bool folder1 = node1 is FolderNode;
            bool folder2 = node2 is FolderNode;
            if (folder1 != folder2)
            {
                return folder1 ? -1 : 1;
            }
            return string.Compare(node1.Caption, node2.Caption, StringComparison.CurrentCultureIgnoreCase);
        }

        public virtual ProjectOptions GetProjectOptions(string config = null)
        {
            string moniker = BuildProject == null ? null : BuildProject.GetPropertyValue("TargetFrameworkMoniker");
            if (string.IsNullOrEmpty(moniker))
            {
                string version = BuildProject == null ? null : BuildProject.GetPropertyValue("TargetFrameworkVersion");
                moniker = ".NETFramework,Version=" + (string.IsNullOrEmpty(version) ? "v4.8" : version);
            }
            return new ProjectOptions { TargetFrameworkMoniker = new FrameworkName(moniker) };
        }

        /// <summary>
        /// The evaluated value of a property of the project file ("" when it has none).
        /// resetCache re-evaluates the project first.
        /// </summary>
        public virtual string GetProjectProperty(string propertyName, bool resetCache)
        {
            if (resetCache)
            {
                BuildProject.ReevaluateIfNecessary();
            }
            return BuildProject.GetPropertyValue(propertyName);
        }

        public virtual void SetProjectProperty(string propertyName, string propertyValue)
        {
            BuildProject.SetProperty(propertyName, propertyValue);
        }

        public virtual void AddFileFromTemplate(string source, string target)
        {
            File.Copy(source, target, true);
        }

        protected virtual Guid[] GetConfigurationIndependentPropertyPages()
        {
            return new Guid[0];
        }

        protected virtual Guid[] GetPriorityProjectDesignerPages()
        {
            return new Guid[0];
        }

        /// <summary>
        /// Runs the target of the project file and reports the result.
        /// </summary>
        internal virtual void BuildAsync(uint vsopts, string config, IVsOutputWindowPane output, string target, Action<MSBuildResult, string> uiThreadCallback)
        {
            bool built = CurrentConfig.Build(string.IsNullOrEmpty(target) ? "Build" : target, null);
            uiThreadCallback(built ? MSBuildResult.Successful : MSBuildResult.Failed, target);
        }

        /// <summary>
        /// Saves the project file, under a new name when one is given.
        /// </summary>
        public virtual int Save(string fileToBeSaved, int remember, uint formatIndex)
        {
            if (string.IsNullOrEmpty(fileToBeSaved))
            {
                BuildProject.Save();
            }
            else
            {
                BuildProject.Save(fileToBeSaved);
            }
            return VSConstants.S_OK;
        }

        public virtual int Close()
        {
            if (IsClosed)
            {
                return VSConstants.S_OK;
            }
            IsClosed = true;
            foreach (HierarchyNode node in itemMap.Where(node => node != null).ToList())
            {
                node.Dispose();
            }
            if (BuildProject != null)
            {
                BuildProject.ProjectCollection.UnloadProject(BuildProject);
            }
            imageHandler.Dispose();
            return VSConstants.S_OK;
        }

        public virtual void OnOpenItem(string fullPathToSourceFile)
        {
        }

        #endregion

        #region Shell notifications

        internal void OnItemAdded(HierarchyNode parent, HierarchyNode child)
        {
            HierarchyNode previous = child.PreviousSibling;
            uint previousId = previous == null ? VSConstants.VSITEMID_NIL : previous.ID;
            foreach (IVsHierarchyEvents sink in hierarchyEventSinks.Values.ToList())
            {
                sink.OnItemAdded(parent.ID, previousId, child.ID);
            }
        }

        internal void OnItemDeleted(HierarchyNode node)
        {
            foreach (IVsHierarchyEvents sink in hierarchyEventSinks.Values.ToList())
            {
                sink.OnItemDeleted(node.ID);
            }
        }

        /// <summary>
        /// Tells the shell to read the children of parent again.
        /// </summary>
        public void OnInvalidateItems(HierarchyNode parent)
        {
            foreach (IVsHierarchyEvents sink in hierarchyEventSinks.Values.ToList())
            {
                sink.OnInvalidateItems(parent.ID);
            }
        }

        #endregion

        #region Commands

        protected internal virtual bool AllowPasteCommand()
        {
            return false;
        }

        /// <summary>
        /// True while commands on the project must not run.
        /// </summary>
        protected internal virtual bool IsCurrentStateASuppressCommandsMode()
        {
            return false;
        }

        /// <summary>
        /// The Add Reference dialog's tab of recently used components.
        /// </summary>
        public static readonly Guid GUID_MruPage = new Guid("{19B97F03-9594-4c1c-BE28-25FF030113B3}");

        /// <summary>
        /// The folders whose assemblies the Add Reference dialog's .NET tab lists: the reference
        /// assemblies of the project's target framework, separated by ';'.
        /// </summary>
        protected virtual object GetComponentPickerDirectories()
        {
            return string.Join(";", Microsoft.Build.Utilities.ToolLocationHelper.GetPathToReferenceAssemblies(TargetFrameworkMoniker));
        }

        public virtual int AddProjectReference()
        {
            return VSConstants.E_NOTIMPL;
        }

        public virtual int AddComponent(VSADDCOMPOPERATION dwAddCompOperation, uint cComponents, IntPtr[] rgpcsdComponents, IntPtr hwndDialog, VSADDCOMPRESULT[] pResult)
        {
            return VSConstants.E_NOTIMPL;
        }

        public virtual int QueryStatusCommand(uint itemId, ref Guid guidCmdGroup, uint cCmds, OLECMD[] cmds, IntPtr pCmdText)
        {
            HierarchyNode node = NodeFromItemId(itemId);
            if (node == null)
            {
                return VSConstants.E_INVALIDARG;
            }
            bool handled;
            QueryStatusResult result = node.QueryStatus(guidCmdGroup, cmds[0].cmdID, out handled);
            if (!handled)
            {
                return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
            }
            cmds[0].cmdf = (uint)result;
            return VSConstants.S_OK;
        }

        public virtual int QueryStatus(ref Guid guidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            return QueryStatusCommand(VSConstants.VSITEMID_ROOT, ref guidCmdGroup, cCmds, prgCmds, pCmdText);
        }

        /// <summary>
        /// Double click and Enter open the node, a right click shows its context menu; other
        /// commands go to the node.
        /// </summary>
        public virtual int ExecCommand(uint itemId, ref Guid guidCmdGroup, uint nCmdId, uint nCmdExecOpt, IntPtr pvaIn, IntPtr pvaOut)
        {
            HierarchyNode node = NodeFromItemId(itemId);
            if (node == null)
            {
                return VSConstants.E_INVALIDARG;
            }
            if (IsCurrentStateASuppressCommandsMode())
            {
                return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_DISABLED;
            }
            if (guidCmdGroup == VSConstants.GUID_VsUIHierarchyWindowCmds)
            {
                switch ((VSConstants.VsUIHierarchyWindowCmdIds)nCmdId)
                {
                    case VSConstants.VsUIHierarchyWindowCmdIds.UIHWCMDID_DoubleClick:
                    case VSConstants.VsUIHierarchyWindowCmdIds.UIHWCMDID_EnterKey:
                        node.RunDefaultAction();
                        return VSConstants.S_OK;
                    case VSConstants.VsUIHierarchyWindowCmdIds.UIHWCMDID_RightClick:
                        return ShowContextMenu(node, pvaIn);
                }
                return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
            }
            return node.ExecCommand(guidCmdGroup, nCmdId, nCmdExecOpt, pvaIn, pvaOut);
        }

        public virtual int Exec(ref Guid guidCmdGroup, uint nCmdId, uint nCmdExecOpt, IntPtr pvaIn, IntPtr pvaOut)
        {
            return ExecCommand(VSConstants.VSITEMID_ROOT, ref guidCmdGroup, nCmdId, nCmdExecOpt, pvaIn, pvaOut);
        }

        private int ShowContextMenu(HierarchyNode node, IntPtr pvaIn)
        {
            IVsUIShell shell = Site.GetService(typeof(SVsUIShell)) as IVsUIShell;
            if (shell == null)
            {
                return VSConstants.E_FAIL;
            }
            // pvaIn holds the screen point packed as x in the low and y in the high word.
            object position = Marshal.GetObjectForNativeVariant(pvaIn);
            uint packed = Convert.ToUInt32(position);
            POINTS[] points = { new POINTS { x = (short)(packed & 0xFFFF), y = (short)(packed >> 16) } };
            Guid menuGroup = VsMenus.guidSHLMainMenu;
            return shell.ShowContextMenu(0, ref menuGroup, node.MenuCommandId, points, this);
        }

        #endregion

        #region IVsHierarchy

        public virtual int GetSite(out IOleServiceProvider site)
        {
            site = Site == null ? null : (IOleServiceProvider)Site.GetService(typeof(IOleServiceProvider));
            return VSConstants.S_OK;
        }

        public virtual int QueryClose(out int pfCanClose)
        {
            pfCanClose = 1;
            return VSConstants.S_OK;
        }

        public virtual int GetGuidProperty(uint itemid, int propid, out Guid pguid)
        {
            pguid = Guid.Empty;
            HierarchyNode node = NodeFromItemId(itemid);
            if (node == null)
            {
                return VSConstants.E_INVALIDARG;
            }
            switch ((__VSHPROPID)propid)
            {
                case __VSHPROPID.VSHPROPID_TypeGuid:
                    pguid = node.ItemTypeGuid;
                    return VSConstants.S_OK;
                case __VSHPROPID.VSHPROPID_ProjectIDGuid:
                    pguid = projectIdGuid;
                    return VSConstants.S_OK;
                case __VSHPROPID.VSHPROPID_CmdUIGuid:
                case __VSHPROPID.VSHPROPID_PreferredLanguageSID:
                    pguid = ProjectGuid;
                    return VSConstants.S_OK;
            }
            return VSConstants.DISP_E_MEMBERNOTFOUND;
        }

        public virtual int SetGuidProperty(uint itemid, int propid, ref Guid rguid)
        {
            if (itemid == VSConstants.VSITEMID_ROOT && (__VSHPROPID)propid == __VSHPROPID.VSHPROPID_ProjectIDGuid)
            {
                projectIdGuid = rguid;
                return VSConstants.S_OK;
            }
            return VSConstants.DISP_E_MEMBERNOTFOUND;
        }

        public virtual int GetProperty(uint itemid, int propid, out object pvar)
        {
            HierarchyNode node = NodeFromItemId(itemid);
            pvar = node == null ? null : node.GetProperty(propid);
            return pvar == null ? VSConstants.DISP_E_MEMBERNOTFOUND : VSConstants.S_OK;
        }

        /// <summary>
        /// The shell stores its own properties of the project (parent hierarchy, owner key ...).
        /// </summary>
        public virtual int SetProperty(uint itemid, int propid, object var)
        {
            if (itemid != VSConstants.VSITEMID_ROOT)
            {
                return VSConstants.DISP_E_MEMBERNOTFOUND;
            }
            shellProperties[propid] = var;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// The project node's answers: its name, type, folder, images and property pages.
        /// </summary>
        public override object GetProperty(int propId)
        {
            object value;
            if (shellProperties.TryGetValue(propId, out value))
            {
                return value;
            }
            switch ((__VSHPROPID)propId)
            {
                case __VSHPROPID.VSHPROPID_ProjectName:
                    return Caption;
                case __VSHPROPID.VSHPROPID_TypeName:
                    return ProjectType;
                case __VSHPROPID.VSHPROPID_ProjectDir:
                    return ProjectFolder;
                case __VSHPROPID.VSHPROPID_ExpandByDefault:
                    return true;
                case __VSHPROPID.VSHPROPID_IconImgList:
                    return unchecked((int)imageHandler.ImageList.Handle);
                case (__VSHPROPID)__VSHPROPID2.VSHPROPID_PropertyPagesCLSIDList:
                    return GuidList(GetConfigurationIndependentPropertyPages());
                case __VSHPROPID.VSHPROPID_Parent:
                    return unchecked((int)NilItemId);
            }
            if ((__VSHPROPID2)propId == __VSHPROPID2.VSHPROPID_PriorityPropertyPagesCLSIDList)
            {
                return GuidList(GetPriorityProjectDesignerPages());
            }
            if ((__VSHPROPID2)propId == __VSHPROPID2.VSHPROPID_SupportsProjectDesigner)
            {
                return SupportsProjectDesigner;
            }
            return base.GetProperty(propId);
        }

        private static string GuidList(Guid[] guids)
        {
            return string.Join(";", guids.Select(guid => guid.ToString("B")));
        }

        public virtual int GetNestedHierarchy(uint itemid, ref Guid iidHierarchyNested, out IntPtr ppHierarchyNested, out uint pitemidNested)
        {
            ppHierarchyNested = IntPtr.Zero;
            pitemidNested = VSConstants.VSITEMID_NIL;
            return VSConstants.E_FAIL;
        }

        public virtual int GetCanonicalName(uint itemid, out string pbstrName)
        {
            HierarchyNode node = NodeFromItemId(itemid);
            pbstrName = node == null ? null : node.CanonicalName;
            return node == null ? VSConstants.E_INVALIDARG : VSConstants.S_OK;
        }

        public virtual int ParseCanonicalName(string pszName, out uint pitemid)
        {
            HierarchyNode node = AllNodes.FirstOrDefault(n => string.Equals(n.CanonicalName, pszName, StringComparison.OrdinalIgnoreCase));
            pitemid = node == null ? VSConstants.VSITEMID_NIL : node.ID;
            return node == null ? VSConstants.E_FAIL : VSConstants.S_OK;
        }

        public virtual int AdviseHierarchyEvents(IVsHierarchyEvents pEventSink, out uint pdwCookie)
        {
            pdwCookie = ++lastEventSinkCookie;
            hierarchyEventSinks.Add(pdwCookie, pEventSink);
            return VSConstants.S_OK;
        }

        public virtual int UnadviseHierarchyEvents(uint dwCookie)
        {
            hierarchyEventSinks.Remove(dwCookie);
            return VSConstants.S_OK;
        }

        int IVsHierarchy.Close() { return Close(); }
        int IVsUIHierarchy.Close() { return Close(); }
        public int Unused0() { return VSConstants.E_NOTIMPL; }
        public int Unused1() { return VSConstants.E_NOTIMPL; }
        public int Unused2() { return VSConstants.E_NOTIMPL; }
        public int Unused3() { return VSConstants.E_NOTIMPL; }
        public int Unused4() { return VSConstants.E_NOTIMPL; }

        #endregion

        #region IVsProject2

        public virtual int IsDocumentInProject(string pszMkDocument, out int pfFound, VSDOCUMENTPRIORITY[] pdwPriority, out uint pitemid)
        {
            HierarchyNode node = FindChild(pszMkDocument);
            pfFound = node == null ? 0 : 1;
            pitemid = node == null ? VSConstants.VSITEMID_NIL : node.ID;
            if (pdwPriority != null && pdwPriority.Length > 0)
            {
                pdwPriority[0] = node == null ? VSDOCUMENTPRIORITY.DP_Unsupported : VSDOCUMENTPRIORITY.DP_Standard;
            }
            return VSConstants.S_OK;
        }

        public virtual int GetMkDocument(uint itemid, out string pbstrMkDocument)
        {
            HierarchyNode node = NodeFromItemId(itemid);
            pbstrMkDocument = node == null ? null : node.GetMkDocument();
            return node == null ? VSConstants.E_INVALIDARG : VSConstants.S_OK;
        }

        public virtual int OpenItem(uint itemid, ref Guid rguidLogicalView, IntPtr punkDocDataExisting, out IVsWindowFrame ppWindowFrame)
        {
            ppWindowFrame = null;
            HierarchyNode node = NodeFromItemId(itemid);
            DocumentManager manager = node == null ? null : node.GetDocumentManager();
            if (manager == null)
            {
                return VSConstants.E_FAIL;
            }
            return manager.Open(false, false, ref rguidLogicalView, punkDocDataExisting, out ppWindowFrame, WindowFrameShowAction.DoNotShow);
        }

        public virtual int GetItemContext(uint itemid, out IOleServiceProvider ppSP)
        {
            HierarchyNode node = NodeFromItemId(itemid);
            ppSP = node == null ? null : node.OleServiceProvider;
            return node == null ? VSConstants.E_INVALIDARG : VSConstants.S_OK;
        }

        public virtual int GenerateUniqueItemName(uint itemidLoc, string pszExt, string pszSuggestedRoot, out string pbstrItemName)
        {
            pbstrItemName = null;
            return VSConstants.E_NOTIMPL;
        }

        public virtual int AddItem(uint itemidLoc, VSADDITEMOPERATION dwAddItemOperation, string pszItemName, uint cFilesToOpen, string[] rgpszFilesToOpen, IntPtr hwndDlgOwner, VSADDRESULT[] pResult)
        {
            return VSConstants.E_NOTIMPL;
        }

        public virtual int RemoveItem(uint dwReserved, uint itemid, out int pfResult)
        {
            HierarchyNode node = NodeFromItemId(itemid);
            pfResult = 0;
            if (node == null || node == this)
            {
                return VSConstants.E_INVALIDARG;
            }
            node.Remove(false);
            pfResult = 1;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Opens the item again in the given editor.
        /// </summary>
        public virtual int ReopenItem(uint itemId, ref Guid editorType, string physicalView, ref Guid logicalView, IntPtr docDataExisting, out IVsWindowFrame frame)
        {
            frame = null;
            HierarchyNode node = NodeFromItemId(itemId);
            DocumentManager manager = node == null ? null : node.GetDocumentManager();
            if (manager == null)
            {
                return VSConstants.E_FAIL;
            }
            return manager.OpenWithSpecific(0, ref editorType, physicalView, ref logicalView, docDataExisting, out frame, WindowFrameShowAction.DoNotShow);
        }

        #endregion

        public virtual int GetCfgProvider(out IVsCfgProvider pCfgProvider)
        {
            if (configProvider == null)
            {
                configProvider = new ConfigProvider(this);
            }
            pCfgProvider = configProvider;
            return VSConstants.S_OK;
        }

        public override object GetAutomationObject()
        {
            return new OAProject(this);
        }
    }
}
