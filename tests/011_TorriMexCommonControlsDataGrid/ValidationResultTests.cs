using System.Collections.Generic;
using TorriMex.Common.Controls.DataGrid.DataGridValidation;
using Xunit;

namespace Enterprise.Tests.DataGrid
{
    /// <summary>
    /// Merging the validation results of a row's rules into the one result the grid shows.
    /// </summary>
    public class ValidationResultTests
    {
        [Fact]
        public void MergeKeepsTheWorstSeverityAllMessagesAndAllActions()
        {
            var merged = ValidationResultPresenter.MergeResults(new List<ValidationResultPresenter>
            {
                ValidationResultPresenter.Warning("check the name", ValidationActions.ShowIndication),
                ValidationResultPresenter.Valid,
                ValidationResultPresenter.Error("value missing", ValidationActions.Commit | ValidationActions.Revert),
            });

            Assert.Equal(ResultType.Error, merged.Result);
            Assert.Equal("check the name\nvalue missing", merged.Message);
            Assert.Equal(ValidationActions.ShowIndication | ValidationActions.Commit | ValidationActions.Revert, merged.Actions);
        }

        [Fact]
        public void NoErrorsMergeToValid()
        {
            Assert.Same(ValidationResultPresenter.Valid, ValidationResultPresenter.MergeResults(new List<ValidationResultPresenter>()));
            Assert.Same(ValidationResultPresenter.Valid, ValidationResultPresenter.MergeResults(new[] { ValidationResultPresenter.Valid }));
        }

        [Fact]
        public void TheStoreKeepsOneResultPerPropertyAndIgnoresUnnamedOnes()
        {
            var store = new ValidationStore();
            store["Name"] = ValidationResultPresenter.Error("first", ValidationActions.Block);
            store["Name"] = ValidationResultPresenter.Error("second", ValidationActions.Block);
            store[""] = ValidationResultPresenter.Error("lost", ValidationActions.Block);

            Assert.Equal("second", store["Name"].Message);
            Assert.Null(store[""]);
            Assert.Null(store["Other"]);
        }
    }
}
