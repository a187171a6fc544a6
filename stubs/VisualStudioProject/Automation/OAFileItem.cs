// Stand-in for the Visual Studio project framework: the automation (EnvDTE) object of a file.
using System;
using System.Runtime.InteropServices;
using EnvDTE;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Project.Automation
{
    /// <summary>
    /// EnvDTE.ProjectItem over a FileNode: name, path, project and opening come from the node.
    /// Members the project's callers don't reach throw NotImplementedException.
    /// </summary>
    [ComVisible(true)]
    public class OAFileItem : EnvDTE.ProjectItem
    {
        private readonly OAProject project;
        private readonly FileNode node;

        public OAFileItem(OAProject project, FileNode node)
        {
            this.project = project;
            this.node = node;
        }

        public string Name
        {
            get { return node.Caption; }
            set { throw new NotImplementedException(); }
        }

        public short FileCount
        {
            get { return 1; }
        }

        public string get_FileNames(short index)
        {
            return node.GetMkDocument();
        }

        public EnvDTE.Project ContainingProject
        {
            get { return project; }
        }

        public DTE DTE
        {
            get { return project.DTE; }
        }

        public string Kind
        {
            get { return VSConstants.GUID_ItemType_PhysicalFile.ToString("B").ToUpperInvariant(); }
        }

        public object Object
        {
            get { return node; }
        }

        public bool get_IsOpen(string ViewKind = "{FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF}")
        {
            return node.DocCookie != 0;
        }

        /// <summary>
        /// Opens the file's document through the node's document manager, its frame hidden.
        /// </summary>
        public Window Open(string ViewKind = "{00000000-0000-0000-0000-000000000000}")
        {
            Guid logicalView = new Guid(ViewKind);
            IVsWindowFrame frame;
            ErrorHandler.ThrowOnFailure(node.GetDocumentManager().Open(false, false, ref logicalView, IntPtr.Zero, out frame, WindowFrameShowAction.DoNotShow));
            object window;
            ErrorHandler.ThrowOnFailure(frame.GetProperty((int)__VSFPROPID.VSFPROPID_ExtWindowObject, out window));
            return (Window)window;
        }

        public void Remove()
        {
            node.Remove(false);
        }

        public void Delete()
        {
            node.Remove(true);
        }

        public bool IsDirty { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public ProjectItems Collection { get { throw new NotImplementedException(); } }
        public Properties Properties { get { throw new NotImplementedException(); } }
        public object ExtenderNames { get { throw new NotImplementedException(); } }
        public string ExtenderCATID { get { throw new NotImplementedException(); } }
        public bool Saved { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public ConfigurationManager ConfigurationManager { get { throw new NotImplementedException(); } }
        public FileCodeModel FileCodeModel { get { throw new NotImplementedException(); } }
        public Document Document { get { throw new NotImplementedException(); } }
        public EnvDTE.Project SubProject { get { throw new NotImplementedException(); } }
        public ProjectItems ProjectItems { get { throw new NotImplementedException(); } }
        public void Save(string FileName = "") { throw new NotImplementedException(); }
        public bool SaveAs(string NewFileName) { throw new NotImplementedException(); }
        public void ExpandView() { throw new NotImplementedException(); }
        public object get_Extender(string ExtenderName) { throw new NotImplementedException(); }
    }
}
