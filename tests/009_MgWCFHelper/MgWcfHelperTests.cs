using System;
using System.IO;
using MgWCFHelper;
using Xunit;

namespace Enterprise.Tests.MgWCFHelper
{
    public class MgWcfHelperTests
    {
        [Fact]
        public void EndpointIsNotInMissingDestination()
        {
            string source = Path.GetTempFileName();
            File.WriteAllText(source, "<configuration><system.serviceModel><client>"
                + "<endpoint name=\"OrdersEp\" address=\"http://127.0.0.1/Orders.svc\" binding=\"basicHttpBinding\" contract=\"IOrders\" />"
                + "</client></system.serviceModel></configuration>");
            string dest = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".config");
            try
            {
                IMgWcfHelper helper = new MgWcfHelper();
                Assert.Equal("ERROR_CONFIG_NOT_EXIST", helper.CheckConfigurationExists(source, dest));
            }
            finally
            {
                File.Delete(source);
            }
        }
    }
}
