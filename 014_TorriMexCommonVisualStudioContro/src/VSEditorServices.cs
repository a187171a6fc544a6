using Microsoft.VisualStudio.ComponentModelHost;
using Microsoft.VisualStudio.Editor;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Utilities;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace TorriMex.Common.VisualStudio.Controls
{
    /// <summary>
    /// The editor services of the hosting Visual Studio, taken from its global service provider
    /// and its MEF component model.
    /// </summary>
    public static class VSEditorServices
    {
        private static IComponentModel ComponentModel
        {
            get { return (IComponentModel)Package.GetGlobalService(typeof(SComponentModel)); }
        }

        public static IVsEditorAdaptersFactoryService EditorAdapterFactory
        {
            get { return ComponentModel.GetService<IVsEditorAdaptersFactoryService>(); }
        }

        public static IContentTypeRegistryService contentTypeRegistryService
        {
            get { return ComponentModel.GetService<IContentTypeRegistryService>(); }
        }

        public static IOleServiceProvider OleServiceProvider
        {
            get { return (IOleServiceProvider)Package.GetGlobalService(typeof(IOleServiceProvider)); }
        }

        public static IVsRegisterPriorityCommandTarget CommandTargetRegistrationService
        {
            get { return (IVsRegisterPriorityCommandTarget)Package.GetGlobalService(typeof(SVsRegisterPriorityCommandTarget)); }
        }
    }
}
