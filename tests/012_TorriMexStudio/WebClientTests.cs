using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using TorriMex.Studio.Program.WebClientGenerator;
using Xunit;

namespace Enterprise.Tests.Studio
{
    public class WebClientTests
    {
        // A route entry is made from a call operation of a loaded task, which only the engine
        // gives; the test fills the three names the entry holds.
        static RouteInfoForJson Route(string name, string module = "", string outlet = "")
        {
            var route = (RouteInfoForJson)FormatterServices.GetUninitializedObject(typeof(RouteInfoForJson));
            route.RouteName = name;
            route.ModuleName = module;
            route.OutletName = outlet;
            return route;
        }

        [Fact]
        public void RoutesOfTheDefaultModuleAreWrittenToRoutesJson()
        {
            var data = new RoutesJsonData();
            data.getDefaultModule().routesArray.Add(Route("orders/:id"));
            data.addItemToWebModulesTable("Sales", new List<RouteInfoForJson> { Route("invoices") });
            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);

            data.SerializeRouteMapForModules(-2, dir);

            // The file name is joined with a backslash, as on Windows.
            var json = File.ReadAllText(dir + @"\routes.json");
            Assert.Contains("\"RouteName\":\t\"orders/:id\"", json);
            Assert.DoesNotContain("invoices", json);
            Assert.Equal(new[] { "" }, data.webRoutesTable.Keys);
        }

        [Fact]
        public void AModuleSeenAgainTakesOnlyTheRoutesItLacks()
        {
            var data = new RoutesJsonData();
            data.addItemToWebModulesTable("Sales", new List<RouteInfoForJson> { Route("invoices") });

            var sales = data.addItemToWebModulesTable("Sales", new List<RouteInfoForJson> { Route("invoices"), Route("invoices", "", "side") });

            Assert.Equal(2, sales.routesArray.Count);
            Assert.True(data.getDefaultModule().isDefaultModule());
            Assert.False(sales.isDefaultModule());
        }
    }
}
