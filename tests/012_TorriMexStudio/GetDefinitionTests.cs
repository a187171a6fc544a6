using System;
using System.Runtime.InteropServices;
using Moq;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.GetDefinition;
using Xunit;

namespace Enterprise.Tests.Studio
{
    public class GetDefinitionTests
    {
        private delegate void PerformAction(StudioDllWrapper.DataCollectionAction action, int handle, ref IntPtr extraData, out IntPtr result);

        [Fact]
        public void FinishKeepsTheDataSourceTheEngineDefined()
        {
            // as the tree view starts it: no database and no data source (-1)
            Type dataType = typeof(GetDefinitionWizardNavigator).Assembly.GetType("TorriMex.Studio.GetDefinition.GetDefinitionData");
            object data = Activator.CreateInstance(dataType, null, -1);
            dataType.GetProperty("SqlTablesManager").SetValue(data, new SqlTablesManager());
            StudioEngine.Mock.Setup(w => w.PerformDataCollectionAction(StudioDllWrapper.DataCollectionAction.GetDefinition, It.IsAny<int>(), ref It.Ref<IntPtr>.IsAny, out It.Ref<IntPtr>.IsAny))
                .Callback(new PerformAction((StudioDllWrapper.DataCollectionAction action, int handle, ref IntPtr extraData, out IntPtr result) =>
                {
                    Marshal.WriteInt32(extraData, 12);
                    result = StudioEngine.Success();
                }));

            // the data sources' reload that follows needs ProjectManager.Instance, which Mono lacks
            Record.Exception(() => new GetDefinitionWizardNavigator(data).HandleFinish());

            Assert.Equal(12, dataType.GetProperty("CurrentDbh").GetValue(data));
        }
    }
}
