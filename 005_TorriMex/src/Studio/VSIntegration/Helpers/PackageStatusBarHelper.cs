/*
 * Writes selection coordinates and text to the Visual Studio status bar for a package. The status
 * bar service is looked up once, in the constructor. The coordinate methods pass from the
 * package's last focused editor, to that editor's primary selection, to a designer component whose
 * peer supplies x, y, width and height. Any other selection, or no editor at all, clears the
 * status bar.
 */
using System;
using EnvDTE;

using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio;
using MgResourceManager = global::com.torrimex.util.MgResourceManager;

using Microsoft.VisualStudio.Shell.Interop;
#pragma warning disable VSSDK005

namespace Studio.VSIntegration.Helpers
{
    public class PackageStatusBarHelper
    {
        private StudioPackageBase package;
        private IVsStatusbar statusBar;

        public PackageStatusBarHelper(StudioPackageBase package)
        {
            this.package = package;
            statusBar = (IVsStatusbar)package.GetService(typeof(SVsStatusbar));
        }
        
        public void UpdateStatusBarCoordinates(Object selectedObject)
        {
            if (selectedObject is IDesignerComponent)
            {
                // SetXYWH takes its four values as ref object parameters, so they are declared as
                // object.
                object x, y, w, h;
                ((IDesignerComponent)selectedObject).DesignerComponentPeer.GetRectangleForStatusBar(out x, out y, out w, out h);
                statusBar.SetXYWH(ref x, ref y, ref w, ref h);
            }
            else
            {
                statusBar.Clear();
            }
        }
        
        public void UpdateStatusBarCoordinates()
        {
            var focusedEditor = package.GetLastFocusedEditor();
            UpdateStatusBarCoordinates(focusedEditor);
        }

        public void UpdateStatusBarCoordinates(EditorPaneBase editor)
        {
            var selectedObject = editor?.GetPrimarySelection();
            UpdateStatusBarCoordinates(selectedObject);
        }

        public void UpdateStatusBarText(string text)
        {
            statusBar.SetText(text);
        }

   }
}
