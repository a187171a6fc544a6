// Stand-in for the Visual Studio project framework: the factory the shell asks for projects.
using System;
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
