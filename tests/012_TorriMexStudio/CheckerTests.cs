using System.Linq;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Tree.Checker;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules;
using Xunit;
using static TorriMex.Studio.Bridge.StudioDllWrapper.MESSAGE_CODE;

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

        [Fact]
        public void TheCheckerPaneListsTheResultsOfTheLevelsWhoseFiltersAreChecked()
        {
            // a warning (WT0001), an error (EP0001), an unused expression (UP0020), a recommendation (RP0001)
            // and a code Errors does not detail
            var errors = new[] { DbtabErrShrCnflct, RbStrNoLabel, ExptabStrErrExpNotused, FlwtabStrJoinLocVir, ErrorOutOfRange }
                .Select(code => new ValidationError(code)).ToList();

            var uncheckedFilters = new[] { StudioCommand.CheckerFilterWarnings, StudioCommand.CheckerFilterSkippedCode };
            Assert.Equal(new[] { RbStrNoLabel, FlwtabStrJoinLocVir, ErrorOutOfRange },
                errors.Where(e => CheckerResultFilter.IsShown(e, uncheckedFilters)).Select(e => e.ErrorCode).ToArray());
            uncheckedFilters = new[] { StudioCommand.CheckerPaneErrorsFilter, StudioCommand.CheckerFilterInfos };
            Assert.Equal(new[] { DbtabErrShrCnflct, ExptabStrErrExpNotused },
                errors.Where(e => CheckerResultFilter.IsShown(e, uncheckedFilters)).Select(e => e.ErrorCode).ToArray());
        }
    }
}
