using System.Runtime.InteropServices;
using TorriMex.Studio.Utils;
using Xunit;

namespace Enterprise.Tests.Studio
{
    public class MarshalTests
    {
        [Fact]
        public void AnArrayOfIntegersIsWrittenToNativeMemoryAndReadBack()
        {
            var native = MarshalObject.ArrayToIntPtr(new[] { 3, 5, 8 });
            try
            {
                var readBack = new int[3];
                MarshalObject.IntPtrToArray(native, readBack);
                Assert.Equal(new[] { 3, 5, 8 }, readBack);
            }
            finally
            {
                Marshal.FreeHGlobal(native);
            }
        }
    }
}
