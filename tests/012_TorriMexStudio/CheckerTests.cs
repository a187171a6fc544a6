using TorriMex.Studio.Bridge;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules;
using Xunit;

namespace Enterprise.Tests.Studio
{
    public class CheckerTests
    {
        [Fact]
        public void LegalRangeFlagsAValueOutsideItsBoundsAndPassesOneInside()
        {
            var rule = new LegalRangeValidationRule(1, 10);

            var bad = rule.Validate(11);
            Assert.False(bad.IsValid);
            Assert.Equal(StudioDllWrapper.MESSAGE_CODE.ErrorOutOfRange, Assert.Single(bad.Errors).ErrorCode);
            Assert.True(rule.Validate(10).IsValid);
        }
    }
}
