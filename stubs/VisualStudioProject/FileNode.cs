// Stand-in for the Visual Studio project framework: a file of the project.
using System;
using System.IO;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Project.Automation;

namespace Microsoft.VisualStudio.Project
{
    /// <summary>
    /// A file item of the project file; its document is the file beside the project.
    /// </summary>
    public class FileNode : HierarchyNode
    {
        public FileNode(ProjectNode root, ProjectElement element)
            : base(root, element)
        {
        }

        /// <summary>
        /// The item's path as the project file holds it.
        /// </summary>
        public virtual string FileName
        {
            get { return ItemNode.Include; }
        }

        public override string Caption
        {
            get { return ItemNode.Include.Substring(ItemNode.Include.LastIndexOf('\\') + 1); }
        }

        public override string Url
        {
            get { return Path.Combine(ProjectMgr.ProjectFolder, ItemNode.Include); }
        }

        public override Guid ItemTypeGuid
        {
            get { return VSConstants.GUID_ItemType_PhysicalFile; }
        }

        public override int MenuCommandId
        {
            get { return VsMenus.IDM_VS_CTXT_ITEMNODE; }
        }

        public override string GetMkDocument()
        {
            return Url;
        }

        public override object GetAutomationObject()
        {
            return new OAFileItem(ProjectMgr.GetAutomationObject() as OAProject, this);
        }

        protected override NodeProperties CreatePropertiesObject()
        {
            return new NodeProperties(this);
        }

        protected internal override DocumentManager GetDocumentManager()
        {
            return new DocumentManager(this);
        }

        protected internal override void DeleteFromStorage(string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
    }
}
