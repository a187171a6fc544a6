using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using Xunit;

namespace Enterprise.Tests.Studio
{
    public class KeyEqualityTests
    {
        [Fact]
        public void KeysWhoseHashCodesCollideAreNotEqual()
        {
            // Isn 37 under parent 0 and isn 0 under parent 1 give the same hash code.
            var first = new ReferencedKey(37, 0);
            var second = new ReferencedKey(0, 1);

            Assert.Equal(first.GetHashCode(), second.GetHashCode());
            Assert.NotEqual(first, second);
        }

        [Fact]
        public void PlacementsWhoseHashCodesCollideAreNotEqual()
        {
            // A shift of one in X weighs as much in the hash as a shift of 37 in Y.
            var first = new Placement { X = 1 };
            var second = new Placement { Y = 37 };

            Assert.Equal(first.GetHashCode(), second.GetHashCode());
            Assert.NotEqual(first, second);
        }

        [Fact]
        public void ItemKeysOfOneTypeWithOtherIsnsAreNotEqual()
        {
            Assert.NotEqual(new ItemObjectKey(DllObjectType.Programs, 1), new ItemObjectKey(DllObjectType.Programs, 2));
            Assert.Equal(new ItemObjectKey(DllObjectType.Programs, 1), new ItemObjectKey(DllObjectType.Programs, 1));
        }
    }
}
