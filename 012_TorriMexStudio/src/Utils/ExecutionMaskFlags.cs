/*
 * Bit flags describing where code executes and its status.
 */
using System;

namespace TorriMex.Studio.Utils
{
    /// <summary>
    /// Each member is a distinct power of two, so values combine with bitwise OR; for example,
    /// OnClient | OnServer gives 0x03.
    /// </summary>
    [Flags]
    public enum ExecutionMaskFlags
    {
        OnClient = 0x01,
        OnServer = 0x02,
        NotSupported = 0x04,
        Unknown = 0x08,
        Undetermined = 0x10,
        Error = 0x20,
        ServerBeforeClient = 0x40
    };
}
