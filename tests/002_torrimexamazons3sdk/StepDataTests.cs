using System;
using Moq;
using torrimex.amazons3.sdk;
using TorriMex.Integration.UserComponents.Interfaces;
using Xunit;

namespace Enterprise.Tests.S3Component
{
    /// <summary>
    /// The configuration dialog's view model (internal to 002, reached by reflection) edits a copy
    /// of the step data; its view is WPF and is not built here.
    /// </summary>
    public class StepDataTests
    {
        private readonly StepData data = new StepData();
        private readonly object viewModel;

        public StepDataTests()
        {
            Type type = typeof(StepData).Assembly.GetType("torrimex.amazons3.sdk.StepViewModel", true);
            viewModel = Activator.CreateInstance(type, data, new Mock<ISDKStudioUtils>().Object, null);
        }

        private void Edit(string property, object value)
        {
            viewModel.GetType().GetProperty(property).SetValue(viewModel, value);
        }

        private bool DataWasChanged()
        {
            return (bool)viewModel.GetType().GetMethod("DataWasChanged").Invoke(viewModel, null);
        }

        [Fact]
        public void TheDialogReportsAChangeOnlyAfterAnEdit()
        {
            Assert.False(DataWasChanged());

            Edit("OperationSuccessVariable", "Flow.ok");

            Assert.True(DataWasChanged());
        }

        [Fact]
        public void AnEditThatIsNotCommittedLeavesTheStepDataAsItWas()
        {
            Edit("OperationSuccessVariable", "Flow.ok");
            Edit("OperationSuccess", OperationSuccessEnum.Variable);

            Assert.Null(data.operationSuccess.GetValue());
            Assert.False(data.useOperationSuccess.GetLogical());
        }
    }
}
