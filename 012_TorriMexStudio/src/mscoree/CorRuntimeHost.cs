using System.Runtime.InteropServices;

namespace mscoree
{
    /// <summary>
    /// The runtime host's coclass interface, as the type library names it; its methods are those of
    /// ICorRuntimeHost.
    /// </summary>
    [ComImport, Guid("CB2F6722-AB3A-11D2-9C40-00C04FA30A3E")]
    public interface CorRuntimeHost : ICorRuntimeHost
    {
    }
}
