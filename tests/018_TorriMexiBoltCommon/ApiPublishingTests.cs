using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Torrimex.iBolt.Common.APIManagement.Common;
using Xunit;

namespace Enterprise.Tests.iBoltCommon
{
    /// <summary>
    /// The API publishing calls go to the dashboard that the installation's API settings name;
    /// here that is an HttpListener on 127.0.0.1.
    /// </summary>
    public class ApiPublishingTests : IDisposable
    {
        private readonly string installation = Path.Combine(Path.GetTempPath(), "ibolt_api_" + Guid.NewGuid().ToString("N"));
        private readonly HttpListener listener = new HttpListener();
        private readonly List<string> requests = new List<string>();

        public ApiPublishingTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var config = Directory.CreateDirectory(Path.Combine(installation, "Runtime", "Config")).FullName;
            File.WriteAllText(Path.Combine(config, "APIManagementSettings.xml"),
                "<APIMgmt_Settings><DashboardHost>127.0.0.1</DashboardHost><DashboardPort>" + port +
                "</DashboardPort><DashboardAuthID>dash-auth</DashboardAuthID></APIMgmt_Settings>");

            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Task.Run(() => Serve());
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                lock (requests)
                    requests.Add(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery + " " + context.Request.Headers["Authorization"]);
                var body = context.Request.Url.Query.Contains("q=missing")
                    ? "{\"apis\":[]}"
                    : "{\"apis\":[{\"api_definition\":{\"name\":\"orders\",\"api_id\":\"orders-1\",\"id\":\"5f1\"}},{\"api_definition\":{\"name\":\"orders\",\"api_id\":\"orders-1\",\"id\":\"5f2\"}},{\"api_definition\":{\"name\":\"stock\",\"api_id\":\"stock-2\",\"id\":\"5f3\"}}]}";
                var bytes = Encoding.UTF8.GetBytes(body);
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
            try { Directory.Delete(installation, true); } catch (IOException) { }
        }

        [Fact]
        public void ListsThePublishedApisAndFindsADuplicateName()
        {
            var utility = new APIMgmtCommonUtility();

            Assert.Equal(new[] { "orders-1", "stock-2" }, utility.GetListOfAPI("list-auth", installation));

            var duplicate = utility.CheckForDuplicateAPIName("orders", installation);
            Assert.Equal(0, duplicate.ErrorCode);
            Assert.Equal("orders-1", duplicate.ResultID);
            Assert.Equal("5f1", duplicate.Message);
            Assert.Equal("Not Found", utility.CheckForDuplicateAPIName("missing", installation).Message);
            Assert.Equal("Not Found", utility.CheckForDuplicateAPIName("order", installation).Message);

            Assert.Contains("GET /api/apis?p=0 list-auth", requests);
            Assert.Contains("GET /api/apis?q=orders dash-auth", requests);
        }
    }
}
