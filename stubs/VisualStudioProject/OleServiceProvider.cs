// Stand-in for the Visual Studio project framework: the services a node offers the shell.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace Microsoft.VisualStudio.Project
{
    /// <summary>
    /// Serves objects by service GUID; each is made by its callback on first request, then kept.
    /// </summary>
    public class OleServiceProvider : IOleServiceProvider
    {
        public delegate object ServiceCreatorCallback(Type serviceType);

        private class ServiceEntry
        {
            public Type ServiceType;
            public ServiceCreatorCallback Creator;
            public object Instance;
        }

        private readonly Dictionary<Guid, ServiceEntry> services = new Dictionary<Guid, ServiceEntry>();

        public void AddService(Type serviceType, ServiceCreatorCallback callback, bool shouldDisposeServiceInstance)
        {
            services[serviceType.GUID] = new ServiceEntry { ServiceType = serviceType, Creator = callback };
        }

        public int QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject)
        {
            ppvObject = IntPtr.Zero;
            ServiceEntry entry;
            if (!services.TryGetValue(guidService, out entry))
            {
                return VSConstants.E_NOINTERFACE;
            }
            if (entry.Instance == null)
            {
                entry.Instance = entry.Creator(entry.ServiceType);
            }
            if (entry.Instance == null)
            {
                return VSConstants.E_NOINTERFACE;
            }
            IntPtr unknown = Marshal.GetIUnknownForObject(entry.Instance);
            try
            {
                return Marshal.QueryInterface(unknown, ref riid, out ppvObject);
            }
            finally
            {
                Marshal.Release(unknown);
            }
        }
    }
}
