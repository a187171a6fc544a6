using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using TorriMex.Studio.Forms;
using Xunit;

namespace Enterprise.Tests.HybridStudio
{
    /// <summary>
    /// The package registers its commands by (command set, StudioCommand value); Visual Studio shows and
    /// routes only those that its command table (HybridStudio.vsct) declares under the same numbers.
    /// </summary>
    public class CommandTableTests
    {
        private static readonly XNamespace ns = "http://schemas.microsoft.com/VisualStudio/2005-10-18/CommandTable";
        private const string StudioCmdSet = "9156638f-0730-4e4b-93c3-096ffce831e5";        // Guids.guidMagicStudioCmdSet
        private const string NavigationCmdSet = "B28E6786-32BE-418F-A4DC-6BFBD7615FF4";    // Guids.guidRepositoryNavigationCmdSet
        private const string OptionsCmdSet = "E345B1DB-6B70-424F-B583-3963D79B5545";       // Guids.guidMagicOptionsCmdSet
        private const string ToolbarsCmdSet = "EA882683-F7D3-4CB8-972F-F6643BF67F5E";      // GuidList.guidMagicToolbars

        // What StudioPackageBase.AddCommands and HybridStudioPackage.AddCommands register.
        private static readonly Tuple<string, int>[] registered =
            new[]
            {
                StudioCommand.StudioCommand_Zoom, StudioCommand.StudioCommand_Help, StudioCommand.StudioCommand_ZoomVariablesPane,
                StudioCommand.StudioCommand_ZoomModelPane, StudioCommand.StudioCommand_MobilePreview, StudioCommand.StudioCommand_SelectAncestorForm,
                StudioCommand.StudioCommand_AncestorFormGetList, StudioCommand.StudioCommand_AddClassDefinition, StudioCommand.StudioCommand_StartChecker,
                StudioCommand.StudioCommand_StartCRF, StudioCommand.StudioCommand_DefaultWebGenerationSettings, StudioCommand.StudioCommand_WebGenerationSettings,
                StudioCommand.StudioCommand_VerifyWebEnviroment, StudioCommand.StudioCommand_ShowRecentWebGenerationLog, StudioCommand.StudioCommand_ZoomModel,
                StudioCommand.ForceToRun, StudioCommand.ForceToRunNoLog, StudioCommand.ExportWeb
            }.Select(c => Tuple.Create(StudioCmdSet, (int)c))
            .Concat(new[]
            {
                StudioCommand.StudioCommand_ZoomVariable, StudioCommand.StudioCommand_ZoomGlobalVariable, StudioCommand.StudioCommand_ZoomExternalVariable,
                StudioCommand.StudioCommand_ZoomResource, StudioCommand.StudioCommand_Models, StudioCommand.StudioCommand_DataSources,
                StudioCommand.StudioCommand_Programs, StudioCommand.StudioCommand_Helps, StudioCommand.StudioCommand_Rights,
                StudioCommand.StudioCommand_Menus, StudioCommand.StudioCommand_CRR
            }.Select(c => Tuple.Create(NavigationCmdSet, (int)c)))
            .Concat(new[] { StudioCommand.StudioCommand_MobileDesignMode, StudioCommand.StudioCommand_ResetToolbox }.Select(c => Tuple.Create(OptionsCmdSet, (int)c)))
            .Concat(new[] { Tuple.Create(ToolbarsCmdSet, 0xF001), Tuple.Create(ToolbarsCmdSet, 0xF002) })
            .ToArray();

        private static XDocument Table()
        {
            return XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HybridStudio.vsct"));
        }

        private static int Value(XElement symbol)
        {
            string v = (string)symbol.Attribute("value");
            return v.StartsWith("0x") ? Convert.ToInt32(v.Substring(2), 16) : int.Parse(v);
        }

        [Fact]
        public void TheApplicationPagesZoomIsACommandOfItsOwn()
        {
            // GartaniaApplicationPropertyPage adds MGZoom to the Studio's command set, where
            // StudioPackageBase.AddCommands has added StudioCommand_Zoom: one number may stand once.
            var table = Table();
            var set = table.Descendants(ns + "GuidSymbol").Single(g => new Guid((string)g.Attribute("value")) == new Guid(StudioCmdSet));
            Assert.NotEqual((int)StudioCommand.StudioCommand_Zoom, (int)StudioCommand.MGZoom);
            Assert.Single(set.Elements(ns + "IDSymbol"), s => Value(s) == (int)StudioCommand.MGZoom);
            Assert.Contains(table.Descendants(ns + "Button"), b => (string)b.Attribute("guid") == (string)set.Attribute("name") && (string)b.Attribute("id") == "MGZoom");
        }

        [Fact]
        public void EveryRegisteredCommandIsAButtonOfTheTableUnderItsNumber()
        {
            var table = Table();
            var symbols = table.Descendants(ns + "GuidSymbol").ToDictionary(g => (string)g.Attribute("name"));
            var buttons = table.Descendants(ns + "Button").Select(b =>
            {
                var set = symbols[(string)b.Attribute("guid")];
                var id = set.Elements(ns + "IDSymbol").Single(s => (string)s.Attribute("name") == (string)b.Attribute("id"));
                return Tuple.Create(new Guid((string)set.Attribute("value")), Value(id));
            }).ToList();

            var missing = registered.Where(r => !buttons.Contains(Tuple.Create(new Guid(r.Item1), r.Item2))).ToList();
            Assert.Empty(missing);
        }

        [Fact]
        public void TheTablesCommandNamesCarryTheValuesOfStudioCommand()
        {
            var sets = new[] { StudioCmdSet, NavigationCmdSet, OptionsCmdSet }.Select(g => new Guid(g)).ToList();
            var ids = Table().Descendants(ns + "GuidSymbol")
                .Where(g => sets.Contains(new Guid((string)g.Attribute("value"))))
                .SelectMany(g => g.Elements(ns + "IDSymbol"))
                .Where(s => !((string)s.Attribute("name")).EndsWith("Group"))
                .ToList();

            Assert.NotEmpty(ids);
            var wrong = ids.Where(s =>
            {
                StudioCommand command;
                return !Enum.TryParse((string)s.Attribute("name"), out command) || (int)command != Value(s);
            }).Select(s => (string)s.Attribute("name")).ToList();
            Assert.Empty(wrong);
        }
    }
}
