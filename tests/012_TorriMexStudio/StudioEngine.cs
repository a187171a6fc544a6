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
    }
}
