/*
 * Interop struct holding a fixed 470-byte buffer, marshaled inline with one-byte packing.
 */
using System.Runtime.InteropServices;

namespace TorriMex.InteropWrappers
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct QUERY_COLUMN_INFO
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 470)]
        public byte[] info;
    }
}
