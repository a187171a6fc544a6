// Stand-in for the Visual Studio project framework: the factory the shell asks for projects.
using System;
using System.Linq;
using System.Xml.Linq;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace Microsoft.VisualStudio.Project
{
    /// <summary>
    /// Makes a project node (CreateProject()), gives it the package and the shell's services and
    /// has it open or create the project file.
    /// </summary>
    public abstract class ProjectFactory : IVsProjectFactory
    {
        private readonly ProjectPackage package;

        protected ProjectFactory(ProjectPackage package)
        {
            this.package = package;
            Site = new ServiceProvider((IOleServiceProvider)package);
        }

        protected ServiceProvider Site { get; private set; }

        protected abstract ProjectNode CreateProject();

        protected virtual void CreateProject(string fileName, string location, string name, uint flags, ref Guid projectGuid, out IntPtr project, out int canceled)
        {
            ProjectNode node = CreateProject();
            node.Package = package;
            if (node.Site == null)
            {
                node.SetSite((IOleServiceProvider)Site.GetService(typeof(IOleServiceProvider)));
            }
            ErrorHandler.ThrowOnFailure(node.InitializeForOuter(fileName, location, name, flags, ref projectGuid, out project, out canceled));
        }

        /// <summary>
        /// The project type GUIDs (the flavors, outermost first) that the project file lists; a
        /// file that lists none gives this factory's own GUID.
        /// </summary>
        protected string ProjectTypeGuids(string file)
        {
            string typeGuids = XDocument.Load(file).Descendants()
                .Where(e => e.Name.LocalName == "ProjectTypeGuids")
                .Select(e => e.Value.Trim())
                .FirstOrDefault();
            return string.IsNullOrEmpty(typeGuids) ? GetType().GUID.ToString("B") : typeGuids;
        }

        #region IVsProjectFactory

        public virtual int CanCreateProject(string pszFilename, uint grfCreateFlags, out int pfCanCreate)
        {
            pfCanCreate = 1;
            return VSConstants.S_OK;
        }

        int IVsProjectFactory.CreateProject(string pszFilename, string pszLocation, string pszName, uint grfCreateFlags, ref Guid iidProject, out IntPtr ppvProject, out int pfCanceled)
        {
            CreateProject(pszFilename, pszLocation, pszName, grfCreateFlags, ref iidProject, out ppvProject, out pfCanceled);
            return VSConstants.S_OK;
        }

        public virtual int SetSite(IOleServiceProvider psp)
        {
            Site = new ServiceProvider(psp);
            return VSConstants.S_OK;
        }

        public virtual int Close()
        {
            return VSConstants.S_OK;
        }

        #endregion
    }
}
