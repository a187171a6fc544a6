/*
 * Declares the tool window pane identified to the DLL as DllObjectType.CRFIntegrationPane. It
 * keeps IntegrationPane's hosting behaviour but takes its caption from the FindResult_s resource
 * instead of asking the DLL for one.
 */
using System;
using System.Windows.Threading;
using TorriMex.Studio.DataElement;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Runtime.InteropServices;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Properties;


namespace Studio.VSIntegration.IntegrationScreens
{
    [Guid("CFFCF43B-AB40-48C9-AF71-BE38E1DFD66A")]
    public class CRFIntegrationPane : IntegrationPane
    {

        public override DllObjectType WindowID
        {
            get { return DllObjectType.CRFIntegrationPane; }
        }

        protected override void SetCaption()
        {
            Caption = Resources.FindResult_s;
        }
    }
}
