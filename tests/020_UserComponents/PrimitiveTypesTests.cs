using TorriMex.Integration.UserComponents;
using Xunit;

namespace Enterprise.Tests.UserComponents
{
    public class PrimitiveTypesTests
    {
        [Theory]
        [InlineData("true", true)]
        [InlineData(" T ", true)]
        [InlineData("1", false)]
        [InlineData(null, false)]
        public void LogicalParsesOnlyTrueOrT(string text, bool expected)
        {
            var logical = new Logical();
            logical.SetLogical(!expected);
            logical.SetLogical(text);
            Assert.Equal(expected, logical.GetLogical());
        }

        [Fact]
        public void LogicalTextReadsBack()
        {
            var logical = new Logical();
            logical.SetLogical(true);
            var copy = new Logical();
            copy.SetLogical(logical.ToString());
            Assert.True(copy.GetLogical());
        }

        [Fact]
        public void NumericUnparsableTextGivesZero()
        {
            var numeric = new Numeric();
            numeric.SetNumeric(5);
            numeric.SetNumeric("abc");
            Assert.Equal(0, numeric.GetNumeric());
        }
    }
}
