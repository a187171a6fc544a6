using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using com.torrimex.util;
using Moq;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using Xunit;

namespace Enterprise.Tests.Studio
{
    public class CollectionChangesTests
    {
        [Fact]
        public void TheEngineGetsTheFourChangeCallbacksWhileRegistering()
        {
            var pointers = new List<IntPtr>();
            StudioEngine.Mock.Setup(w => w.RegisterCallbacks(CallbackType.DataElementChanged, It.IsAny<int>(), It.IsAny<IntPtr>()))
                .Callback<CallbackType, int, IntPtr>((type, count, array) =>
                {
                    for (int i = 0; i < count; i++)
                        pointers.Add(Marshal.ReadIntPtr(array, i * IntPtr.Size));
                });

            new CollectionChangesNotify();

            Assert.Equal(4, pointers.Count);
            Assert.DoesNotContain(IntPtr.Zero, pointers);
        }

        [Fact]
        public void AnInvalidatedItemIsReplayedOnceAndThenForgotten()
        {
            var collection = new DataElementCollection((x, y) => null, null);
            var replayed = new List<int>();
            collection.ChangeTypeInvalidatedelegate = isn => replayed.Add(isn);

            collection.InvalidateItem(7);
            Assert.True(collection.HasInvalidateItems);
            collection.RefreshInvalidateItems();
            collection.RefreshInvalidateItems();

            Assert.Equal(new[] { 7 }, replayed);
            Assert.False(collection.HasInvalidateItems);
            Assert.Equal(7, Assert.Single(collection.SavedInvalidateItems).Isn);
        }
    }
}
