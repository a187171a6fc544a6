using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Encoding = System.Text.Encoding;
using System.Xml.Serialization;
using Torrimex.iBolt.Common;
using Torrimex.iBolt.Common.AddOnConnector;
using Torrimex.iBolt.Common.AssemblyHandler;
using Torrimex.iBolt.Common.ExpressionDependenciesSeekers;
using Torrimex.iBolt.Common.ExpressionVariablesSeekers;
using Torrimex.iBolt.Common.FindReference;
using Torrimex.iBolt.Common.Services;
using Torrimex.iBolt.Common.TextSearch;
using Torrimex.iBolt.Common.TypeValidators;
using Torrimex.iBolt.Common.Utilities;
using TorriMex.Integration.UserComponents;
using TorriMex.Integration.UserComponents.Interfaces;
using Xunit;

namespace Enterprise.Tests.iBoltCommon
{
    /// <summary>
    /// A step component as an add-on exports it; found through MEF by its full type name.
    /// </summary>
    [Export(typeof(IUserComponent))]
    public class ExportedStepComponent : IUserComponent
    {
        public object CreateDataObject() { return null; }
        public bool? Configure(ref object dataObject, ISDKStudioUtils utils, IReadOnlyResourceConfiguration resourceData, object NavigateTo, out bool configurationChanged) { configurationChanged = false; return null; }
        public SchemaInfo GetSchema() { return null; }
        public ICheckerResult Check(ref object data, IReadOnlyResourceConfiguration resourceData) { return null; }
        public bool ValidateResource(IReadOnlyResourceConfiguration resourceData, out string errorMsg) { errorMsg = null; return true; }
        public void InvokeResourceHelper(string helperID, IResourceConfiguration resouceData) { }
    }

    public class iBoltCommonTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ibolt_" + Guid.NewGuid().ToString("N"));

        public iBoltCommonTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        // a catalog over an add-on folder that holds this test assembly, with its exported step
        private AggregateCatalog AddOnCatalog()
        {
            var addOnDir = Directory.CreateDirectory(Path.Combine(dir, "addon")).FullName;
            var testAssembly = typeof(ExportedStepComponent).Assembly.Location;
            File.Copy(testAssembly, Path.Combine(addOnDir, Path.GetFileName(testAssembly)));
            return new AggregateCatalog(new DirectoryCatalog(addOnDir));
        }

        [Fact]
        public void AddOnDiscovery_FindsTheExportedStepByFullNameOnly()
        {
            var catalog = AddOnCatalog();

            var found = AddOnComponentAdaptorInstance.GetAddOnAdaptorAdaptor(catalog, typeof(ExportedStepComponent).FullName);

            Assert.NotNull(found);
            Assert.Equal(typeof(ExportedStepComponent).FullName, found.GetType().FullName);
            Assert.Null(AddOnComponentAdaptorInstance.GetAddOnAdaptorAdaptor(catalog, typeof(ExportedStepComponent).Name));
            Assert.Null(AddOnComponentAdaptorInstance.GetAddOnAdaptorAdaptor(new AggregateCatalog(), typeof(ExportedStepComponent).FullName));
        }

        [Fact]
        public void AddOnDiscovery_KeepsNoHoldOnTheFoundStepOnceTheCallerDropsIt()
        {
            var catalog = AddOnCatalog();

            WeakReference found = FindStep(catalog);
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();

            Assert.False(found.IsAlive);
            GC.KeepAlive(catalog);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static WeakReference FindStep(AggregateCatalog catalog)
        {
            var step = AddOnComponentAdaptorInstance.GetAddOnAdaptorAdaptor(catalog, typeof(ExportedStepComponent).FullName);
            Assert.NotNull(step);
            return new WeakReference(step);
        }

        [Fact]
        public void AddOnDescriptor_ReadFromXml_HandsTheKeyToItsDefinitions()
        {
            const string xml = @"<AddOnAdaptorSettings>
  <Name>S3</Name><Id>7</Id><EncryptionKey>secret-key</EncryptionKey>
  <StepDefinitions><UIImplementationClass>Amazon.S3.StepUI</UIImplementationClass><ConfigRequiresResServ>true</ConfigRequiresResServ></StepDefinitions>
  <ResourceDefinition><RS_Type_Name>AWS</RS_Type_Name>
    <RS_HELP></RS_HELP>
    <Property><ID>1</ID><Name>access_key</Name><DisplaySequenceID>2</DisplaySequenceID></Property>
    <Property><ID>2</ID><Name>aws_service_url</Name></Property>
  </ResourceDefinition>
  <Struct_ErrorsList><ErrorsListComp><ErrorCode>42</ErrorCode><ErrorDescription>bad bucket</ErrorDescription></ErrorsListComp></Struct_ErrorsList>
</AddOnAdaptorSettings>";
            var setting = (AddOnComponentAdaptorSetting)new XmlSerializer(typeof(AddOnComponentAdaptorSetting)).Deserialize(new StringReader(xml));
            setting.Initialize();

            Assert.Equal(7, setting.Id);
            Assert.Equal("Amazon.S3.StepUI", setting.StepDefinitions.UIImplementationClass);
            Assert.True(setting.StepDefinitions.ConfigRequiresResServ);
            Assert.Equal(new[] { "access_key", "aws_service_url" }, setting.ResourceDefinition.PropertiesDefinitionCollection.Select(p => p.Name));
            Assert.Equal("2", setting.ResourceDefinition.PropertiesDefinitionCollection[0].DisplaySequenceID);
            Assert.Equal(Encoding.Default.GetBytes("secret-key"), setting.ResourceDefinition.EncryptionKey);
            Assert.Null(setting.ServiceDefinition);
            Assert.Equal("bad bucket", setting.AddOnaAdaptorErrorCollection.Single().ErrorDescription);
        }

        [Fact]
        public void Compression_DirectoryRoundTrip()
        {
            var source = Directory.CreateDirectory(Path.Combine(dir, "src")).FullName;
            Directory.CreateDirectory(Path.Combine(source, "sub"));
            File.WriteAllText(Path.Combine(source, "a.txt"), "alpha");
            File.WriteAllText(Path.Combine(source, "sub", "b.txt"), "beta");
            var zip = Path.Combine(dir, "out.zip");

            CompressionServices.CompressDirectory(source, zip);
            var target = Path.Combine(dir, "dst");
            CompressionServices.DecompressFile(zip, target);

            var files = Directory.GetFiles(target, "*", SearchOption.AllDirectories);
            Assert.Equal("alpha", File.ReadAllText(files.Single(f => f.EndsWith("a.txt"))));
            Assert.Equal("beta", File.ReadAllText(files.Single(f => f.EndsWith("b.txt"))));
        }

        [Fact]
        public void Encryption_RoundTripsAndRejectsBadKeys()
        {
            var service = new EncryptionService();
            var key = EncryptionService.GetRealKey(Encoding.ASCII.GetBytes("0123456789abcdef"));

            var cipher = service.Encrypt("dashboard-secret", true, key);

            Assert.NotEqual("dashboard-secret", cipher);
            Assert.Equal("dashboard-secret", service.Decrypt(cipher, true, key));
            Assert.NotEqual("dashboard-secret", service.Decrypt(cipher, true, EncryptionService.GetRealKey(Encoding.ASCII.GetBytes("another-key-0000"))));
            Assert.Throws<ArgumentException>(() => service.Encrypt("x", true, new byte[4]));
            Assert.Throws<ArgumentNullException>(() => service.Encrypt("x", true, null));
        }

        [Fact]
        public void Seekers_FindVariablesNodesAndDependencies()
        {
            var flowTag = FindReferenceTagBuilder.GetVariableTag(FindReferenceTypeEnum.FlowVariable, "F-GUID", 3, 2);
            var bpTag = FindReferenceTagBuilder.GetVariableTag(FindReferenceTypeEnum.BPVariables, "B-GUID", 0, 5);
            var expression = "<#!%@$>getNodeName(root/item)<#!%@$> & " + flowTag + " & " + bpTag + " & " + flowTag + " & <#!%@$>getODSName(ODS-1)<#!%@$>";

            var flowVars = new FlowVariablesSeeker().FindVariables(expression);
            Assert.Equal("F-GUID", flowVars.Single().VariableGUID);
            Assert.Equal(2, flowVars[0].BpID);
            Assert.Equal(3, flowVars[0].FlowID);
            Assert.Equal("B-GUID", new BpVariablesSeeker().FindVariables(expression).Single().VariableGUID);
            Assert.Equal("root/item", new MapperNodeSeeker().FindMapperNodes(expression).Single().NodePath);

            var dependencies = new DependenciesSeekers().FindDependencies(expression);
            var flow = dependencies.First(d => d.RepositoryType == RepositoryType.FlowVariable);
            Assert.Equal("F-GUID", flow.GUID.Trim('\''));
            Assert.Equal(3, flow.FlowId);
            Assert.Contains(dependencies, d => d.RepositoryType == RepositoryType.BPVariable && d.BPId == 5);
            Assert.Contains(dependencies, d => d.RepositoryType == RepositoryType.ODS && d.GUID == "ODS-1");
        }

        [Fact]
        public void Seekers_KeepTwoTagsJoinedByAnOperator()
        {
            var dependencies = new DependenciesSeekers().FindDependencies("<#!%@$>getODSName(ODS-1)<#!%@$> + <#!%@$>getConverterName(CNV-2)<#!%@$>");

            Assert.Equal(new[] { "ODS-1", "CNV-2" }, dependencies.Select(d => d.GUID));
        }

        [Fact]
        public void TextSearch_CountsWholeWordsAndCase()
        {
            var result = new TextSearchResult();
            var data = new TextSearchData { SearchText = "cat", MatchWholeWord = true };

            Assert.True("cat catalog Cat".FindText(result, data));
            Assert.Equal(2, result.NumOfInstances);
            Assert.Equal("cat catalog Cat", result.Description);

            data.MatchCase = true;
            Assert.True("cat catalog Cat".FindText(result, data));
            Assert.Equal(1, result.NumOfInstances);
            Assert.False("catalog".FindText(new TextSearchResult(), data));
        }

        [Fact]
        public void FindReference_VariableTagsCarryTheKindDigit()
        {
            Assert.Equal("<#!%@$>getVarName(2,'G',4,9)<#!%@$>", FindReferenceTagBuilder.GetVariableTag(FindReferenceTypeEnum.ContextVariable, "G", 9, 4));
            Assert.Equal("<#!%@$>getFlowName(12)<#!%@$>", FindReferenceTagBuilder.GetFlowTag(12));
        }

        [Fact]
        public void Scheduler_WeeklyAndIntervalSettingsRoundTrip()
        {
            var weekly = new SchedulerData(true) { trigger_type = "W", Interval = 2, DaysOfWeek = "1,3", TimeInDay = "08:00-12:00,18:00" };
            weekly.Init();
            Assert.Equal(new[] { true, false, true, false, false, false, false }, weekly.WeeklyScheduler.ExecuteDays.ToArray());
            weekly.WeeklyScheduler.ExecuteDays[6] = true;
            weekly.PrepareForSave();
            Assert.Equal("1,3,7", weekly.DaysOfWeek);
            Assert.Equal("08:00-12:00,18:00", weekly.TimeInDay);

            var interval = new SchedulerData(true) { Interval = 90061 };
            interval.Init();
            Assert.Equal(1, interval.IntervalScheduler.Days);
            Assert.Equal(1, interval.IntervalScheduler.Seconds);
            interval.IntervalScheduler.Days = 0;
            interval.PrepareForSave();
            Assert.Equal(3661, interval.Interval);
        }

        [Fact]
        public void Scheduler_WeeklyWithNoDaySelectedReopens()
        {
            var weekly = new SchedulerData(true) { trigger_type = "W", Interval = 1, DaysOfWeek = "", TimeInDay = "08:00" };
            weekly.Init();

            Assert.Equal(new bool[7], weekly.WeeklyScheduler.ExecuteDays.ToArray());
            weekly.PrepareForSave();
            Assert.Equal("", weekly.DaysOfWeek);
        }

        [Fact]
        public void NewResource_NumberedAfterTheLoadedOnes()
        {
            const string xml = @"<ResourceElementsCollection>
  <Main_Resource_Defintion><Resource_Type_ID>1</Resource_Type_ID><Resource_Type_Name>dev</Resource_Type_Name></Main_Resource_Defintion>
  <Main_Resource_Defintion><Resource_Type_ID>2</Resource_Type_ID><Resource_Type_Name>test</Resource_Type_Name></Main_Resource_Defintion>
  <Main_Resource_Defintion><Resource_Type_ID>3</Resource_Type_ID><Resource_Type_Name>prod</Resource_Type_Name></Main_Resource_Defintion>
</ResourceElementsCollection>";
            var resources = (ResourceElementsCollection)new XmlSerializer(typeof(ResourceElementsCollection)).Deserialize(new StringReader(xml));
            resources.Init();

            var created = ResourceElement.CreateNewResourceDef(new RS_DefinitonElement { PropertiesDefinitionCollection = new System.Collections.Generic.List<RS_Property_Definition>() }, "stage");

            Assert.Equal("4", created.Resource_Type_ID);
        }

        [Fact]
        public void SavedResources_ReopenWithTheirDefault()
        {
            const string xml = @"<ResourceElementsCollection>
  <DefaultResource>test</DefaultResource>
  <Main_Resource_Defintion><Resource_Type_ID>1</Resource_Type_ID><Resource_Type_Name>dev</Resource_Type_Name></Main_Resource_Defintion>
  <Main_Resource_Defintion><Resource_Type_ID>2</Resource_Type_ID><Resource_Type_Name>test</Resource_Type_Name></Main_Resource_Defintion>
</ResourceElementsCollection>";
            var resources = (ResourceElementsCollection)new XmlSerializer(typeof(ResourceElementsCollection)).Deserialize(new StringReader(xml));
            resources.Init();

            Assert.Equal("test", resources.DefaultResource);
            Assert.True(resources.GetMainDefElementByRsName("test").IsDefault);
            Assert.False(resources.GetMainDefElementByRsName("dev").IsDefault);
        }

        [Fact]
        public void DateValidator_RejectsAYearFirstDateWithAOneDigitMonth()
        {
            var validator = new DateTypeValidator(MagicDateFormatType.Scandinavian);

            Assert.True(validator.ValidateFormat("2024/03/15"));
            Assert.False(validator.ValidateFormat("2024/3/15"));
        }

        [Fact]
        public void SortedCollection_SortsRepeatedItems()
        {
            var numbers = new SortedObservableCollection<int>(new[] { 3, 1, 3, 2, 1 });
            numbers.Comparer = System.Collections.Generic.Comparer<int>.Default;

            numbers.Sort();

            Assert.Equal(new[] { 1, 1, 2, 3, 3 }, numbers);
        }
    }
}
