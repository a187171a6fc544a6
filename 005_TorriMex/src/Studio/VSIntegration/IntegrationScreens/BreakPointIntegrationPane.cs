/*
 * Declares the tool window pane whose WindowID is DllObjectType.BreakPointIntegrationPane. All
 * hosting, caption and show or hide behaviour comes from IntegrationPane, which uses this ID to
 * open the pane in the DLL.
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
    [Guid("02C373D2-2565-4517-B0E5-2AD9BADDEF04")]
    public class BreakPointIntegrationPane : IntegrationPane
    {

        public override DllObjectType WindowID
        {
            get { return DllObjectType.BreakPointIntegrationPane; }
        }
    }
}
