using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Xunit;

namespace Enterprise.Tests.CrtVDirIIS7
{
    /// <summary>
    /// Runs the tool's Main on a copy of the sample applicationHost.config.
    /// </summary>
    public class CrtVDirTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly string config;

        public CrtVDirTests()
        {
            Directory.CreateDirectory(dir);
            config = Path.Combine(dir, "applicationHost.config");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "applicationHost.config"), config);
            Environment.SetEnvironmentVariable("IIS_APPHOST_CONFIG", config);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("IIS_APPHOST_CONFIG", null);
            Directory.Delete(dir, true);
        }

        private static int Run(out string output, params string[] args)
        {
            MethodInfo main = Assembly.Load("CrtVDir_IIS7").GetType("CrtVDir_IIS7.CrtVDir_IIS7")
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            TextWriter console = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                return (int)main.Invoke(null, new object[] { args });
            }
            finally
            {
                Console.SetOut(console);
                output = writer.ToString();
            }
        }

        private XElement Find(string name, string attribute, string value)
        {
            return XDocument.Load(config).Descendants(name).FirstOrDefault(e => (string)e.Attribute(attribute) == value);
        }

        [Fact]
        public void CreatedVirtualDirectoryIsFoundByValidate()
        {
            string output;
            string target = Path.Combine(dir, "aliases.txt");
            Assert.Equal(0, Run(out output, "CD", "/srv/docs", "docs", "517"));
            Assert.Equal("Read, Execute, Script", (string)Find("location", "path", "Default Web Site/docs").Descendants("handlers").Single().Attribute("accessPolicy"));

            Assert.Equal(-777, Run(out output, "VD", "docs", "/SRV/DOCS", target));
            Assert.Equal(-888, Run(out output, "VD", "docs", "/srv/other", target));
            Assert.Equal("docs -> /srv/docs*", File.ReadAllText(target, System.Text.Encoding.Unicode));
            Assert.Equal(0, Run(out output, "VD", "free", "/srv/docs", target));
            Assert.Equal(-999, Run(out output, "VD", "a?b", "/srv/docs", target));
        }

        [Fact]
        public void CreatedPoolTakesFrameworkVersion()
        {
            string output;
            Run(out output, "CP", "MyPool", "v2.0", "true");
            Run(out output, "SF", "MyPool", "v4.0");
            XElement pool = Find("add", "name", "MyPool");
            Assert.Equal("v4.0", (string)pool.Attribute("managedRuntimeVersion"));
            Assert.Equal("true", (string)pool.Attribute("enable32BitAppOnWin64"));

            Run(out output, "SF", "MyPool", "None");
            Assert.Equal("", (string)Find("add", "name", "MyPool").Attribute("managedRuntimeVersion"));
        }

        [Fact]
        public void RemovedEntriesLeaveTheConfiguration()
        {
            string output;
            Run(out output, "CD", "/srv/docs", "docs");
            Run(out output, "CP", "MyPool");
            Run(out output, "CA", "Shop", "/srv/shop", "MyPool");
            Assert.Equal("MyPool", (string)Find("application", "path", "/Shop").Attribute("applicationPool"));

            Run(out output, "RD", "docs");
            Run(out output, "RA", "Shop");
            Run(out output, "RP", "MyPool");
            Assert.Null(Find("virtualDirectory", "path", "/docs"));
            Assert.Null(Find("location", "path", "Default Web Site/docs"));
            Assert.Null(Find("application", "path", "/Shop"));
            Assert.Null(Find("add", "name", "MyPool"));
        }

        [Fact]
        public void NonNumericPermissionsExitWithAnError()
        {
            string output;
            Assert.Equal(1, Run(out output, "CD", "/srv/docs", "docs", "all"));
            Assert.Contains("Error: ", output);
        }

        [Fact]
        public void MissingArgumentPrintsUsage()
        {
            string output;
            Assert.Equal(0, Run(out output, "CD", "/srv/docs"));
            Assert.Contains("CrtVDir_IIS7.exe CD <path> <alias> [<permissions>]", output);
            Assert.Null(Find("virtualDirectory", "path", "/srv/docs"));
        }
    }
}
