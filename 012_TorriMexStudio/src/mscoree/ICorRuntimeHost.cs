using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace mscoree
{
    /// <summary>
    /// Contains only the needed methods of the interface. For the whole list see:
    /// http://msdn2.microsoft.com/en-us/library/dd233285.aspx
    /// </summary>
    [ComImport, Guid("CB2F6722-AB3A-11D2-9C40-00C04FA30A3E"), TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICorRuntimeHost
    {
        /// <summary>
        /// The calls go in order: EnumDomains opens a handle, NextDomain reads from it repeatedly,
        /// and CloseEnum releases it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void EnumDomains(out IntPtr hEnum);

        /// <summary>
        /// When no domains remain, the COM method returns S_FALSE. That is not turned into an
        /// exception, so pAppDomain comes back null, and a null result marks the end of the list.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void NextDomain([In] IntPtr hEnum, [MarshalAs(UnmanagedType.IUnknown)] out object pAppDomain);
        
        /// <summary>
        /// The handle from EnumDomains must be closed here even if the loop stops early.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CloseEnum([In] IntPtr hEnum);
    }
}
