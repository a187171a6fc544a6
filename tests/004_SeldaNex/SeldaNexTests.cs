using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using SeldaNex;
using Xunit;
using Services = SeldaNex.SeldaNex;

namespace Enterprise.Tests.SeldaNexServices
{
    // Loaded by the tests through the test assembly itself.
    public class Shelf
    {
        public long Put(long value) { return value; }
        public double Put(double value) { return value; }
        public string Put(string label, params int[] counts) { return label; }
        public double Pair(double first, long second) { return first; }
        public long Pair(long first, double second) { return first; }
    }

    public enum Shade { Dark = 0, Black = 0, Light = 1 }

    public class Lamp
    {
        public Shade Shade { get; set; }
    }

    public class SeldaNexTests
    {
        const string Fixtures = "Enterprise.Tests.SeldaNexServices";
        const string ShelfType = Fixtures + ".Shelf";
        static readonly string TestAssembly = typeof(Shelf).Assembly.Location;
        static readonly string TestAssemblyName = typeof(Shelf).Assembly.GetName().Name;

        static XElement Parse(string reply)
        {
            return XElement.Parse(reply);
        }

        static string Code(XElement reply)
        {
            return (string)reply.Element("result").Attribute("code");
        }

        static string Arg(string storage, string dotNetType = null)
        {
            return "<MagicTypeDesciption><storageAttr>" + storage + "</storageAttr>"
                + (dotNetType == null ? "" : "<DotNetTypeName>" + dotNetType + "</DotNetTypeName>") + "</MagicTypeDesciption>";
        }

        static string Args(params string[] args)
        {
            return "<ParametersSiganture><list>" + string.Concat(args) + "</list></ParametersSiganture>";
        }

        static Services Loaded()
        {
            Services services = new Services();
            Assert.Equal("OK", Code(Parse(services.LoadAssembly(TestAssembly, true))));
            return services;
        }

        [Fact]
        public void LoadAssemblyListsItsTypesAndRefusesASecondLoad()
        {
            Services services = new Services();
            XElement loaded = Parse(services.LoadAssembly(TestAssembly, true));
            Assert.Equal("OK", Code(loaded));
            Assert.Equal(TestAssemblyName, (string)loaded.Element("data").Element("name"));

            XElement types = Parse(services.GetTypesList(Fixtures, (int)ElementTypes.TypeInfo, false, true));
            Assert.Contains(types.Element("data").Elements("ElementInfo"), e => (string)e.Attribute("name") == "Shelf");
            XElement methods = Parse(services.GetTypesList(ShelfType, (int)ElementTypes.Method, false, true));
            Assert.Single(methods.Element("data").Elements("ElementInfo"), e => (string)e.Attribute("name") == "Put");

            Assert.Equal("ALREADY_LOADED", Code(Parse(services.LoadAssembly(TestAssembly, true))));
            Assert.Equal("LOAD_FAILED", Code(Parse(services.LoadAssembly(typeof(SeldaNexTests).Assembly.Location + ".missing", true))));
        }

        [Fact]
        public void SignaturesListOverloadsAndTheDescriptionPicksOne()
        {
            Services services = Loaded();
            XElement signatures = Parse(services.GetSignature(ShelfType, "Put", (int)ElementTypes.Method, false, true));
            Assert.Equal(3, signatures.Element("data").Elements("Signature").Count());

            XElement picked = Parse(services.GetTypeDescription(ShelfType, "Put", Args(Arg("BlobDotNet", "System.Int32"))));
            Assert.Equal("System.Int64", (string)picked.Element("data").Attribute("fullTypeName"));
        }

        [Fact]
        public void OverloadRulesWidenSpreadParamsAndReportMisses()
        {
            Services services = Loaded();
            // A magic number ranks double before long.
            XElement numeric = Parse(services.GetTypeDescription(ShelfType, "Put", Args(Arg("Numeric"))));
            Assert.Equal("System.Double", (string)numeric.Element("data").Attribute("fullTypeName"));
            // Trailing arguments spread into the params array.
            XElement spread = Parse(services.GetTypeDescription(ShelfType, "Put", Args(Arg("Alpha"), Arg("Numeric"), Arg("Numeric"))));
            Assert.Equal("System.String", (string)spread.Element("data").Attribute("fullTypeName"));

            Assert.Equal("NO_SIGNATURE_MATCH", Code(Parse(services.GetTypeDescription(ShelfType, "Put", Args(Arg("Boolean"))))));
            Assert.Equal("SIGNATURE_NOT_SUPPLIED", Code(Parse(services.GetTypeDescription(ShelfType, "Put", null))));
        }

        [Fact]
        public void OverloadBestAtTheFirstArgumentIsPicked()
        {
            Services services = Loaded();
            // Ranks {0,1} and {1,0}: the first argument decides.
            XElement picked = Parse(services.GetTypeDescription(ShelfType, "Pair", Args(Arg("Numeric"), Arg("Numeric"))));
            Assert.Equal("System.Double", (string)picked.Element("data").Attribute("fullTypeName"));
        }

        [Fact]
        public void EnumPropertyCountsTheOptionsItLists()
        {
            Services services = Loaded();
            XElement shade = Parse(services.GetBrowsableProperties(Fixtures + ".Lamp")).Descendants().Single(e => (string)e.Attribute("name") == "Shade");
            Assert.Equal(2, (int)shade.Attribute("optionsCount"));
        }

        [Fact]
        public void IsAssignableFromFollowsImplicitAndExplicitRules()
        {
            Services services = new Services();
            Func<string, string, bool, bool> assignable = (lhs, rhs, isExplicit) =>
                (bool)Parse(services.IsAssignableFrom(lhs, rhs, isExplicit)).Element("data");

            Assert.True(assignable(Arg("BlobDotNet", "System.Object"), Arg("Numeric"), false));
            Assert.True(assignable(Arg("BlobDotNet", "System.Int64"), Arg("BlobDotNet", "System.Int32"), false));
            Assert.False(assignable(Arg("BlobDotNet", "System.Int32"), Arg("BlobDotNet", "System.Int64"), false));
            Assert.True(assignable(Arg("BlobDotNet", "System.Int32"), Arg("BlobDotNet", "System.Int64"), true));
            Assert.True(assignable(Arg("Unicode"), Arg("BlobDotNet", "System.String"), false));
            Assert.False(assignable(Arg("Date"), Arg("Numeric"), true));
            Assert.True(assignable("<MagicTypeDesciption><storageAttr>BlobVector</storageAttr><cellStorageAttr>Numeric</cellStorageAttr><rank>1</rank></MagicTypeDesciption>",
                Arg("BlobDotNet", "System.Int32[]"), false));
        }

        [Fact]
        public void CompileCodeGivesTheAssemblyOrCompileError()
        {
            Services services = new Services();
            XElement compiled = Parse(services.CompileCode("public class Snippet { public int Twice(int i) { return i * 2; } }", false, "CSharp", false, null, "v4.0"));
            Assert.Equal("OK", Code(compiled));
            byte[] image = Convert.FromBase64String((string)compiled.Element("data").Element("assembly"));
            Assert.NotNull(Assembly.Load(image).GetType("Snippet"));

            XElement failed = Parse(services.CompileCode("public class Snippet { int Twice() { return x; } }", true, "CSharp", false, null, "v4.0"));
            Assert.Equal("COMPILE_ERROR", Code(failed));
            Assert.Contains("CS0103", (string)failed.Element("data").Element("compileErrors").Element("string"));
        }

        [Fact]
        public void AssemblyPropertiesDescribeTheLoadedAssembly()
        {
            Services services = Loaded();
            XElement properties = Parse(services.AssemblyProperties(TestAssemblyName)).Element("data");
            Assert.Equal(TestAssemblyName, (string)properties.Element("identity"));
            Assert.Equal("v4.0.30319", (string)properties.Element("runtimeVersion"));
            Assert.False((bool)properties.Element("strongName"));
            Assert.True(services.getAssemblyProperties("mscorlib").strongName);
        }

        [Fact]
        public void UnLoadAssemblyTakesItsTypesAway()
        {
            Services services = Loaded();
            Assert.Equal("OK", Code(Parse(services.UnLoadAssembly(TestAssemblyName))));
            Assert.False(services.IsAssemblyLoaded(TestAssemblyName));
            Assert.Equal("TYPE_NOT_FOUND", Code(Parse(services.GetTypesList(ShelfType, (int)ElementTypes.Method, false, true))));
            Assert.Equal("ASSEMBLY_NOT_FOUND", Code(Parse(services.UnLoadAssembly(TestAssemblyName))));
            Assert.Equal("OK", Code(Parse(services.LoadAssembly(TestAssembly, true))));
        }

        [Fact]
        public void UnLoadAssemblyKeepsANamespaceThatAnotherAssemblyExtends()
        {
            Services services = new Services();
            services.LoadAssembly(typeof(System.Xml.XmlDocument).Assembly.Location, true);
            services.LoadAssembly(typeof(System.Xml.Linq.XElement).Assembly.Location, true);
            Assert.Equal("OK", Code(Parse(services.UnLoadAssembly("System.Xml"))));
            Assert.Equal("OK", Code(Parse(services.GetTypeDescription("System.Xml.Linq", "XElement", null))));
        }
    }
}
