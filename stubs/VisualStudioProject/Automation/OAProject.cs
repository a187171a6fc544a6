// Stand-in for the Visual Studio project framework: the automation (EnvDTE) object of a project.
using System;
using System.Runtime.InteropServices;
using EnvDTE;

namespace Microsoft.VisualStudio.Project.Automation
{
    /// <summary>
    /// EnvDTE.Project over a ProjectNode: name, file, kind and saving come from the node.
    /// Members the project's callers don't reach throw NotImplementedException.
    /// </summary>
    [ComVisible(true)]
    public class OAProject : EnvDTE.Project
    {
        public OAProject(ProjectNode project)
        {
            Project = project;
        }

        public ProjectNode Project { get; private set; }

        public string Name
        {
            get { return Project.Caption; }
            set { throw new NotImplementedException(); }
        }

        public string FileName
        {
            get { return Project.Url; }
        }

        public string FullName
        {
            get { return Project.Url; }
        }

        public string UniqueName
        {
            get { return Project.Url; }
        }

        /// <summary>
        /// The project type GUID, as the solution's Projects are filtered by.
        /// </summary>
        public string Kind
        {
            get { return Project.ProjectGuid.ToString("B").ToUpperInvariant(); }
        }

        public object Object
        {
            get { return Project; }
        }

        public DTE DTE
        {
            get { return (DTE)Project.Site.GetService(typeof(DTE)); }
        }

        public bool Saved
        {
            get { return !Project.BuildProject.IsDirty; }
            set { throw new NotImplementedException(); }
        }

        public bool IsDirty
        {
            get { return Project.BuildProject.IsDirty; }
            set { throw new NotImplementedException(); }
        }

        public void Save(string FileName = "")
        {
            ErrorHandler.ThrowOnFailure(Project.Save(FileName, 1, 0));
        }

        public void SaveAs(string NewFileName)
        {
            ErrorHandler.ThrowOnFailure(Project.Save(NewFileName, 1, 0));
        }

        public Projects Collection { get { throw new NotImplementedException(); } }
        public ProjectItems ProjectItems { get { throw new NotImplementedException(); } }
        public Properties Properties { get { throw new NotImplementedException(); } }
        public object ExtenderNames { get { throw new NotImplementedException(); } }
        public string ExtenderCATID { get { throw new NotImplementedException(); } }
        public Globals Globals { get { throw new NotImplementedException(); } }
        public ConfigurationManager ConfigurationManager { get { throw new NotImplementedException(); } }
        public ProjectItem ParentProjectItem { get { throw new NotImplementedException(); } }
        public CodeModel CodeModel { get { throw new NotImplementedException(); } }
        public object get_Extender(string ExtenderName) { throw new NotImplementedException(); }
        public void Delete() { throw new NotImplementedException(); }
    }
}
