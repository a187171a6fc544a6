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
                StudioCommand.StudioCommand_Export, StudioCommand.StudioCommand_Import, StudioCommand.StudioCommand_CreateCabinet,
                StudioCommand.StudioCommand_GetDefinition, StudioCommand.StudioCommand_Go, StudioCommand.StudioCommand_Project,
                StudioCommand.ExecuteChecker, StudioCommand.ExecuteCheckerToEnd, StudioCommand.ExecuteNextChecker,
                StudioCommand.ForceToRun, StudioCommand.ForceToRunNoLog, StudioCommand.ExportWeb,
                StudioCommand.RightToLeftEnvironment, StudioCommand.LeftToRightEnvironment, StudioCommand.RightToLeftLanguage,
                StudioCommand.LeftToRightLanguage, StudioCommand.ProgramContext, StudioCommand.HideEditor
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

        // What the panes register on their own command services for the user to reach: the line tools
        // (EditorPaneBase), the components' and programs' repository commands, the expression editor and
        // the form designer's context menus (TaskEditorPane), the hybrid task editor's dialogs, the task
        // tree's context menu and the checker results' filters.
        private static readonly StudioCommand[] paneCommands =
        {
            StudioCommand.CreateLine, StudioCommand.DeleteLine, StudioCommand.CreateLineBefore, StudioCommand.CreateHeaderLine,
            StudioCommand.CreateHeaderLineBefore, StudioCommand.DeleteLineRange, StudioCommand.RepeatEntries, StudioCommand.MoveEntries,
            StudioCommand.OverwriteEntry, StudioCommand.JumpToRow, StudioCommand.LoadComponent, StudioCommand.DotNetAliases,
            StudioCommand.GenerateProgram, StudioCommand.VsCmdIDEXPREDIT,
            StudioCommand.ShowZOrder, StudioCommand.FitControlSize, StudioCommand.MoveForward, StudioCommand.MoveBackward,
            StudioCommand.LinkParent, StudioCommand.UnlinkParent, StudioCommand.IndicateParent, StudioCommand.GotoObject,
            StudioCommand.ReturnFromObject, StudioCommand.FitToForm, StudioCommand.GenerateFormComponent, StudioCommand.GenerateControlsAccessor,
            StudioCommand.GenerateHTMLAll, StudioCommand.GenerateHTMLMetaData,
            StudioCommand.Zoom, StudioCommand.Sort, StudioCommand.Reindex, StudioCommand.DataSource, StudioCommand.RangeLocate,
            StudioCommand.TaskProperties, StudioCommand.Contracts, StudioCommand.ZoomInMenu, StudioCommand.DataReload,
            StudioCommand.GenerateAPGOnTask, StudioCommand.ShowExpressionEvaluator,
            StudioCommand.TaskEditorDoDefaultAction, StudioCommand.TaskEditorOpenProperties, StudioCommand.TaskEditorDesignerView,
            StudioCommand.TaskEditorListingView, StudioCommand.TaskEditorOpenAsXml, StudioCommand.TaskEditorOpenAsXmlWithSchemaVersion,
            StudioCommand.TaskEditorOpenXrefNewPane, StudioCommand.TaskEditorResetWindowLayout, StudioCommand.TaskEditorExecuteCheckerTask,
            StudioCommand.TaskEditorClearCompilationWarnings, StudioCommand.TaskEditorChangeStatusToSpec,
            StudioCommand.TaskEditorChangeStatusToNeedsCoding, StudioCommand.TaskEditorChangeStatusToModified,
            StudioCommand.TaskEditorChangeStatusToTestOk, StudioCommand.TaskEditorChangeStatusToDone,
            StudioCommand.TaskEditorChangeStatusToProduction,
            StudioCommand.CheckerPaneErrorsFilter, StudioCommand.CheckerFilterWarnings, StudioCommand.CheckerFilterInfos,
            StudioCommand.CheckerFilterSkippedCode
        };

        // The toolbar and context menus the code shows: CheckerResultPane, DesignerMenuService, TaskVisualTreeManager.
        private static readonly StudioCommand[] shownMenus =
        {
            StudioCommand.ErrorListToolBar, StudioCommand.FormDesignerControlContextMenu, StudioCommand.FormDesignerFormContextMenu,
            StudioCommand.TaskTreeContextMenu
        };

        private static XDocument Table()
        {
            return XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HybridStudio.vsct"));
        }

        private static int Value(XElement symbol)
        {
            string v = (string)symbol.Attribute("value");
            return v.StartsWith("0x") ? Convert.ToInt32(v.Substring(2), 16) : int.Parse(v);
        }

        // The (command set, number) an element's guid and id attributes name; a shell extern's id has no number here.
        private static Tuple<Guid, int> Command(XDocument table, XElement element, string guid = "guid", string id = "id")
        {
            var set = table.Descendants(ns + "GuidSymbol").SingleOrDefault(g => (string)g.Attribute("name") == (string)element.Attribute(guid));
            if (set == null)
                return null;
            var symbol = set.Elements(ns + "IDSymbol").Single(s => (string)s.Attribute("name") == (string)element.Attribute(id));
            return Tuple.Create(new Guid((string)set.Attribute("value")), Value(symbol));
        }

        // Each (command, group) a button's or combo's parent or a command placement puts it in; a combo's list
        // (idCommandList) stands with its combo.
        private static Tuple<Tuple<Guid, int>, Tuple<Guid, int>>[] Placements(XDocument table)
        {
            return table.Descendants(ns + "Button").Concat(table.Descendants(ns + "Combo")).Concat(table.Descendants(ns + "CommandPlacement"))
                .Where(b => b.Element(ns + "Parent") != null)
                .Select(b => Tuple.Create(Command(table, b), Command(table, b.Element(ns + "Parent"))))
                .Concat(table.Descendants(ns + "Combo").Select(c => Tuple.Create(Command(table, c, id: "idCommandList"), Command(table, c.Element(ns + "Parent")))))
                .ToArray();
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
        public void EveryRegisteredCommandIsAButtonOrComboOfTheTableUnderItsNumber()
        {
            var table = Table();
            var buttons = table.Descendants(ns + "Button").Concat(table.Descendants(ns + "Combo")).Select(b => Command(table, b))
                .Concat(table.Descendants(ns + "Combo").Select(c => Command(table, c, id: "idCommandList"))).ToList();

            var missing = registered.Where(r => !buttons.Contains(Tuple.Create(new Guid(r.Item1), r.Item2))).ToList();
            Assert.Empty(missing);
        }

        [Fact]
        public void EveryRegisteredCommandSitsInAMenuOrToolbarOfTheShellOrTheTable()
        {
            var table = Table();
            var menus = table.Descendants(ns + "Menu").Select(m => Command(table, m)).ToList();
            Assert.Empty(shownMenus.Where(m => !menus.Contains(Tuple.Create(new Guid(StudioCmdSet), (int)m))));

            // A group counts when its parent is a menu of the shell (an extern, no number here) or of the table.
            var groups = table.Descendants(ns + "Group")
                .Where(g => { var parent = Command(table, g.Element(ns + "Parent")); return parent == null || menus.Contains(parent); })
                .Select(g => Command(table, g)).ToList();
            var placed = Placements(table).Where(p => groups.Contains(p.Item2)).Select(p => p.Item1).ToList();

            var unplaced = registered.Select(r => Tuple.Create(new Guid(r.Item1), r.Item2))
                .Concat(paneCommands.Select(c => Tuple.Create(new Guid(StudioCmdSet), (int)c)))
                .Where(c => !placed.Contains(c)).ToList();
            Assert.Empty(unplaced);
        }

        [Fact]
        public void TheAncestorFormIsTheDropDownComboWhoseListItsGetListCommandAnswers()
        {
            // AncestorFormManager.OnSelectAncestorForm and OnAncestorFormGetList take a combo's in and out values.
            var table = Table();
            var combo = Assert.Single(table.Descendants(ns + "Combo"));
            Assert.Equal("DropDownCombo", (string)combo.Attribute("type"));
            Assert.Equal((int)StudioCommand.SelectAncestorForm, Command(table, combo).Item2);
            Assert.Equal((int)StudioCommand.AncestorFormGetList, Command(table, combo, id: "idCommandList").Item2);
            Assert.Equal("StudioToolsGroup", (string)combo.Element(ns + "Parent").Attribute("id"));
            Assert.DoesNotContain(table.Descendants(ns + "Button"), b => ((string)b.Attribute("id")).Contains("AncestorForm"));
        }

        [Fact]
        public void TheDesignersHtmlCommandsSitInBothMenusDesignerMenuServiceAddsThemTo()
        {
            var table = Table();
            var placements = Placements(table);
            foreach (var command in new[] { StudioCommand.GenerateControlHTML, StudioCommand.GenerateControlHTMLWithChildren })
            {
                var groups = placements.Where(p => p.Item1.Item2 == (int)command).Select(p => p.Item2.Item2).ToList();
                Assert.Equal(new[] { 0x7003, 0x7004 }, groups.OrderBy(g => g));   // ControlContextGroup, FormContextGroup
            }
        }

        [Fact]
        public void EntriesWhoseStatusHidesThemCarryDynamicVisibility()
        {
            // Their status hides them: always (StudioPackageBase.QueryCommandStatus, no handler), outside the
            // pane that registers them (EditorPaneBase.QueryCommandStatus), or where the task tree has no
            // handler (TaskTreeWindowPane.QueryCommandStatus). The shell hides only a button with DynamicVisibility.
            var table = Table();
            var hiddenByStatus = new[]
            {
                StudioCommand.StudioCommand_ZoomModel, StudioCommand.StudioCommand_ZoomVariable, StudioCommand.StudioCommand_ZoomGlobalVariable,
                StudioCommand.StudioCommand_ZoomExternalVariable, StudioCommand.StudioCommand_ZoomResource, StudioCommand.StudioCommand_AddClassDefinition,
                StudioCommand.StudioCommand_DefaultWebGenerationSettings, StudioCommand.LoadComponent, StudioCommand.DotNetAliases, StudioCommand.GenerateProgram
            }.Select(c => (int)c).Concat(Enumerable.Range((int)StudioCommand.TaskEditorDoDefaultAction, 16)).ToList();

            // The zooms 532-535 are placed once, in View under the navigation set.
            var buttons = table.Descendants(ns + "Button").Where(b => b.Element(ns + "Parent") != null && hiddenByStatus.Contains(Command(table, b).Item2)).ToList();
            Assert.Equal(hiddenByStatus.Count, buttons.Count);
            Assert.All(buttons, b => Assert.Contains("DynamicVisibility", b.Elements(ns + "CommandFlag").Select(f => f.Value)));
        }

        [Fact]
        public void KeyBindingsAreThoseTheCodeNamesInTheScopeTheCommandHooksTranslate()
        {
            var table = Table();
            var bindings = table.Descendants(ns + "KeyBinding").Select(k => new
            {
                Command = Command(table, k),
                Scope = new Guid((string)table.Descendants(ns + "GuidSymbol").Single(g => (string)g.Attribute("name") == (string)k.Attribute("editor")).Attribute("value")),
                Keys = (string)k.Attribute("mod1") + "+" + (string)k.Attribute("key1")
            }).ToList();

            // Zoom: CommandShortcutHelper's Ctrl+J; Help: the F1 command 016 and 005's keyboard filter wait for.
            Assert.Equal(new[] { Tuple.Create((int)StudioCommand.Zoom, "Control+J"), Tuple.Create((int)StudioCommand.Help, "+VK_F1") },
                bindings.Select(b => Tuple.Create(b.Command.Item2, b.Keys)).ToArray());
            Assert.All(bindings, b => Assert.Equal(new Guid(StudioCmdSet), b.Command.Item1));
            Assert.All(bindings, b => Assert.Equal(TorriMex.Studio.Guids.guidRepositoryEditorFactory, b.Scope));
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
