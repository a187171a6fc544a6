using System;
using System.Runtime.InteropServices;
using Moq;
using TorriMex.Studio.Bridge;

namespace Enterprise.Tests.Studio
{
    /// <summary>
    /// The native engine behind StudioDllWrapper can't be had here: the tests hand 012 a Moq double
    /// of the abstract wrapper through its own seam, StudioDllWrapper.Initialize, which takes one
    /// instance per process.
    /// </summary>
    static class StudioEngine
    {
        public static readonly Mock<StudioDllWrapper> Mock = Create();

        static Mock<StudioDllWrapper> Create()
        {
            var mock = new Mock<StudioDllWrapper>();
            StudioDllWrapper.Initialize(mock.Object);
            return mock;
        }

        /// <summary>The engine's answer of success, a MESSAGE_INFO with CODE_SUCCESS, as the caller frees it.</summary>
        public static IntPtr Success()
        {
            IntPtr result = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(StudioDllWrapper.MESSAGE_INFO)));
            Marshal.StructureToPtr(new StudioDllWrapper.MESSAGE_INFO(), result, false);
            return result;
        }
    }
}
