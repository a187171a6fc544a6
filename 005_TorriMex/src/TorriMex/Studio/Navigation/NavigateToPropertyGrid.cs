/*
 * Provides the navigation step that brings up a property grid. A PropertyGrid handed over by the
 * previous step is passed through as it is. Otherwise the shell's Properties tool window is found,
 * created if needed through the force-create flag, and shown, and its window frame is returned as
 * the next target.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using TorriMex.Studio.Project;
using Microsoft.VisualStudio.Shell.Interop;

namespace TorriMex.Studio.Navigation
{
    class NavigateToPropertyGrid : INavigation
    {
        static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        StudioPackageBase package;

        public NavigateToPropertyGrid(StudioPackageBase package)
        {
            this.package = package;
        }

        public object Execute(object precedingNavigationTarget)
        {
            if(precedingNavigationTarget is PropertyGrid)
            {
                log.Debug("Navigating to secondary propertygrid");
                return precedingNavigationTarget;
            }
            log.Debug("Navigating to package propertygrid");

            IVsWindowFrame propertyWindowFrame = null;
            IVsUIShell shell = package.GetService(typeof(SVsUIShell)) as IVsUIShell;
            Guid guidPropertyBrowser = new Guid("{EEFA5220-E298-11D0-8F78-00A0C9110057}");  // the Property window GUID
            shell.FindToolWindow((uint)__VSFINDTOOLWIN.FTW_fForceCreate, ref guidPropertyBrowser, out propertyWindowFrame);
            // The returned frame is not a PropertyGrid, so after this step
            // NavigateToPropertyInGrid falls back to the package grid.
            propertyWindowFrame.Show();
            return propertyWindowFrame;
        }
    }
}
