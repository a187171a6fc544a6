using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using TorriMex.Studio.Designer.Loader;
using TorriMex.Studio.Forms;

namespace TorriMex.Studio.Designer
{
    /// <summary>
    /// Creates the design surfaces of the form designers, one per designer, all sharing the
    /// services added here (the toolbox); it keeps track of the active one.
    /// </summary>
    public class HostSurfaceManager : DesignSurfaceManager
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private readonly StudioPackageBase package;

        public HostSurfaceManager(StudioPackageBase package)
            : base(package)
        {
            this.package = package;
        }

        public void AddService(Type type, object serviceInstance)
        {
            ServiceContainer.AddService(type, serviceInstance);
        }

        /// <summary>
        /// Creates a surface, gives it the menu command service of its editor, loads the forms on
        /// it and returns the control that shows it.
        /// </summary>
        public HostControl GetNewHost(List<IDesignerComponentData> formsList, IMenuCommandService menuCommandService)
        {
            var hostSurface = (HostSurface)CreateDesignSurface();
            hostSurface.Init(menuCommandService);

            var loader = new BasicHostLoader(formsList);
            hostSurface.Loader = loader;
            hostSurface.BeginLoad(loader);
            if (!hostSurface.IsLoaded)
            {
                foreach (var error in hostSurface.LoadErrors)
                {
                    log.Error(error);
                }
            }

            hostSurface.Initialize();
            return new HostControl(hostSurface);
        }

        protected override DesignSurface CreateDesignSurfaceCore(IServiceProvider parentProvider)
        {
            return new HostSurface(parentProvider, package);
        }
    }
}
