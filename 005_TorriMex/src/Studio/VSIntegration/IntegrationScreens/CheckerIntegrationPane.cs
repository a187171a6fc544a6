/*
 * Declares the tool window pane whose WindowID is DllObjectType.CheckerIntegrationPane. Hosting,
 * caption lookup and show or hide behaviour all come from IntegrationPane, which opens the pane in
 * the DLL under this ID.
 */
using System;
using System.Windows.Threading;
using TorriMex.Studio.DataElement;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Runtime.InteropServices;
using TorriMex.Studio.Bridge;

namespace Studio.VSIntegration.IntegrationScreens
{
    [Guid("C08F89B9-79D3-4CCC-82A1-12355AA3F2D6")]
    public class CheckerIntegrationPane : IntegrationPane
    {

        public override DllObjectType WindowID
        {
            get { return DllObjectType.CheckerIntegrationPane; }
        }      
    }
}
