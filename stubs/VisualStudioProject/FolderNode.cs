// Stand-in for the Visual Studio project framework: a folder of the project.
using System;
using System.IO;
using Microsoft.VisualStudio.Shell;

namespace Microsoft.VisualStudio.Project
{
    /// <summary>
    /// A folder that holds project items; relativePath is its path below the project folder.
    /// </summary>
    public class FolderNode : HierarchyNode
    {
        private readonly string relativePath;

        public FolderNode(ProjectNode root, string relativePath, ProjectElement element)
            : base(root, element)
        {
            this.relativePath = relativePath.TrimEnd('\\');
        }

        public override string Caption
        {
            get { return relativePath.Substring(relativePath.LastIndexOf('\\') + 1); }
        }

        public override string Url
        {
            get { return Path.Combine(ProjectMgr.ProjectFolder, relativePath) + "\\"; }
        }

        public override Guid ItemTypeGuid
        {
            get { return VSConstants.GUID_ItemType_PhysicalFolder; }
        }

        public override int MenuCommandId
        {
            get { return VsMenus.IDM_VS_CTXT_FOLDERNODE; }
        }

        public override string GetMkDocument()
        {
            return Url;
        }

        protected override NodeProperties CreatePropertiesObject()
        {
            return new NodeProperties(this);
        }
    }
}
