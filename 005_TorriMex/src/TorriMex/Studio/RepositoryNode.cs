using EnvDTE;
using log4net;
using Microsoft.Build.Tasks.Hosting;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Project;
using Microsoft.VisualStudio.Shell.Interop;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using Type = System.Type;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;
using Task = System.Threading.Tasks.Task;

namespace TorriMex.Studio
{
    /// <summary>
    /// Provides information about repository-type nodes: ERL, ELM...
    /// </summary>
    internal class RepositoryInfo
    {
        /// <summary>
        /// Name of repository, i.e. "Exits"
        /// </summary>
        public string Name { get; set; }
        
        /// <summary>
        /// Index in node hierarchy.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// System.Type that will open repository file
        /// </summary>
        public Type Editor { get; set; }
        
        /// <summary>
        /// relative path and name of repository file
        /// </summary>
        public string FileName { get; set; }     
    }

    /// <summary>
    /// Represents node properties
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    public class RepositoryNodeProperties : NodeProperties
    {
        #region Properties

        /// <summary>
        /// File name of repository file
        /// </summary>
        [LocDisplayName("FileName_s"), LocDescription("RepositoryFileDescription_s")]
        public string RepositoryFile
        {
            get
            {
                // Only the name part is shown; the directory part of the relative FileName is
                // dropped.
                return Path.GetFileName(((RepositoryNode) Node).FileName);
            }
        }

        /// <summary>
        /// File name of containg folder
        /// </summary>
        [LocDisplayName("FolderName_s"), LocDescription("RepositoryFolderDescription_s")]
        public string RepositoryFolder
        {
            // The trailing separator makes GetDirectoryName return the Source folder itself:
            // "ProjectFolder\Source\" gives "ProjectFolder\Source".
            get { return Path.GetDirectoryName(Node.ProjectMgr.ProjectFolder + "\\Source\\"); }
        }

        #endregion

        public RepositoryNodeProperties(RepositoryNode node)
            : base(node)
        {
        }

        public override string GetClassName()
        {
            // No class name is reported for repository nodes.
            return string.Empty;
        }
    }


    /// <summary>
    /// This node type represents the MAGIC repository files
    /// </summary>
    [CLSCompliant(false), ComVisible(true)]
    public class RepositoryNode : MgFileNodeBase
    {
        #region Constants

        /// <summary>
        /// HRESULT returned for commands arriving after the project was closed
        /// </summary>
        private const int OleErrorFirst = unchecked((int)0x80040000);

        #endregion

        #region Fields

        private RepositoryInfo info;
        /// <summary>
        /// True only while Edit(true) opens the window, so Caption returns the .NET aliases label
        /// during that open.
        /// </summary>
        private bool calledForDotNetAlias;

        #endregion

        #region Construction and Initialization

        internal RepositoryNode(ProjectNode root, RepositoryInfo info, ProjectElement elem)
            : base(root, elem)
        {
            this.info = info;
        }

        #endregion

        #region Properties overriding ProjectNode

        /// <summary>
        /// Returns the file name (relative path) of the repository file
        /// </summary>
        public override string FileName
        {
            get { return info.FileName; }
        }

        /// <summary>
        /// Returns node's caption
        /// </summary>
        public override string Caption
        {
            get
            {
                if (calledForDotNetAlias)
                {
                    return Resources.DotNetAliases_s;
                }
                return info.Name;
            }
        }

        /// <summary>
        /// Gets the zero based index into the native image list.
        /// That is the index that should be returned for the IVsHierarchy position.
        /// This value can return -1 to indicate that the image index is not set.
        /// </summary>
        public override int ImageIndex
        {
            get
            {
                // ProjectMgr must be a GartaniaProjectNode. The image comes from this node's
                // repository index.
                return ((GartaniaProjectNode)ProjectMgr).RepositoryImageIndex(info.Index);
            }
        }

        /// <summary>
        /// Overrides <see cref="MgFileNodeBase.GetDocumentManager"/>
        /// </summary>
        protected internal override DocumentManager GetDocumentManager()
        {
            return new MgFileNodeDocumentManager(this);
        }

        /// <summary>
        /// Open a repository file in the editor window
        /// </summary>
        protected override void DoDefaultAction()
        {
            // The frame is opened without activation first, so AddEditor takes it before the
            // second Open shows and activates the window.
            MgFileNodeDocumentManager manager = GetDocumentManager() as MgFileNodeDocumentManager;
            Guid viewType = Guid.Empty;
            manager.Open(false, false, viewType, out IVsWindowFrame frame, WindowFrameShowAction.ShowNoActivate);
            AddEditor(frame);
            manager.Open(false, false, viewType, out frame, WindowFrameShowAction.Show);
        }

        /// <summary>
        /// editing is not allowed if the project has been closed.
        /// </summary>
        protected override int ExecCommandOnNode(Guid cmdGroup, uint cmd, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            // We are about to close, so the command is not executed
            if ((ProjectMgr == null) || ProjectMgr.IsClosed)
            {
                // Refuses any command once the project manager is gone or closed.
                return OleErrorFirst;
            }

            // Ok we are not closing so we continue like usual
            return base.ExecCommandOnNode(cmdGroup, cmd, nCmdexecopt, pvaIn, pvaOut);
        }

        /// <summary>
        /// RepositoryNode properties object
        /// </summary>
        protected override NodeProperties CreatePropertiesObject()
        {
            return new RepositoryNodeProperties(this);
        }

        /// <summary>
        /// Returns absolute path and file name of repository file
        /// </summary>
        public override string GetMkDocument()
        {
            // The moniker is the project base path joined with "Source\" and the relative
            // FileName. A rooted FileName would replace the leading parts under Path.Combine.
            return Path.Combine(ProjectMgr.BaseURI.AbsoluteUrl, "Source\\", FileName);
        }

        /// <summary>
        /// Returns the index of this repository node 
        /// That is the index that should appear in ide\source\manager.xml
        /// </summary>
        public int Index
        {
            get { return info.Index; }
        }

        protected override string GetCanonicalName()
        {
            // The canonical name is the repository name, not a file path.
            return info.Name;
        }

        /// <summary>
        /// returns null so that no edit box will open when selecting node again afetr it is already selected
        /// </summary>
        /// <returns></returns>
        public override string GetEditLabel() {
            return null;
        }

        public override void Edit(bool dotNetAlias)
        {
            if (dotNetAlias)
            {
                // The flag is raised only for the two Open calls, so Caption switches to the
                // aliases label just for this window. It is lowered afterwards, so the tree keeps
                // the repository name.
                calledForDotNetAlias = true;
                MgFileNodeDocumentManager manager = GetDocumentManager() as MgFileNodeDocumentManager;
                Guid viewType = Guid.Empty;
                manager.Open(false, false, viewType, out IVsWindowFrame frame, WindowFrameShowAction.ShowNoActivate);
                AddEditor(frame);
                manager.Open(false, false, viewType, out frame, WindowFrameShowAction.Show);
                calledForDotNetAlias = false;
            }
            else
            {
                // Ordinary edits go to the base behaviour unchanged.
                base.Edit(dotNetAlias);
            }
        }
        #endregion
    }
}
