/*
 * Interop struct holding a fixed 128-byte buffer, marshaled inline with one-byte packing.
 */
using System.Runtime.InteropServices;

namespace TorriMex.InteropWrappers
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct QUERY_USER_INFO
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] info;
    }
}
