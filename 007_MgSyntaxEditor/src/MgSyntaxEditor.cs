/*
 * Exposes an Actipro SyntaxEditor control to COM clients through an IUnknown-based interface, so a
 * native host can embed a code editor and drive it by plain calls. The host calls Create to build
 * the editor and receive its window handle. It then sets text, language, bounds, read-only regions
 * and the caret, and finally calls Destroy. All state is static, so every instance shares one
 * editor and one project resolver, and Create must run before any method that dereferences them.
 * The static constructor loads the editor libraries from embedded resources and answers the
 * runtime's assembly lookups from those in-memory copies.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Resources;
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Dom;
using System.Windows.Forms;
using ActiproSoftware.WinUICore.Input;

namespace MgSyntaxEditor
{
    /// <summary>
    /// Being IUnknown-based, clients bind to these methods by their position in the vtable, so the
    /// declared order of members is part of the contract.
    /// </summary>
    [Guid("06C96506-F685-4601-A0CD-04EC955E1BAE")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISyntaxEditor
    {
        /// <summary>
        /// Returns the editor's window handle as an int, or 0 when construction throws.
        /// </summary>
        int Create();

        void SetReadOnly([MarshalAs(UnmanagedType.I4)] int readOnly);
        void Destroy();
        void SetLanguage([MarshalAs(UnmanagedType.BStr)] string language);
        void SetBounds([MarshalAs(UnmanagedType.I4)] int x, [MarshalAs(UnmanagedType.I4)] int y, [MarshalAs(UnmanagedType.I4)] int width, [MarshalAs(UnmanagedType.I4)] int height);
        
        void AddReferenceForAssembly([MarshalAs(UnmanagedType.BStr)] string assembly);

        void SetText([MarshalAs(UnmanagedType.BStr)] string text);
        string GetText();

        /// <summary>
        /// Both offsets are inclusive; returns false if adding the region throws.
        /// </summary>
        bool AddReadOnlyRegion([MarshalAs(UnmanagedType.I4)] int startOffset, [MarshalAs(UnmanagedType.I4)] int endOffset);

        /// <summary>
        /// Reports whether the editor itself would act on this key combination, so the host can
        /// decide whether to process it too.
        /// </summary>
        bool isHandledInternaly([MarshalAs(UnmanagedType.Bool)] bool ControlPressed, [MarshalAs(UnmanagedType.Bool)] bool AltPressed, [MarshalAs(UnmanagedType.Bool)] bool ShiftPressed, [MarshalAs(UnmanagedType.I4)] int key);
        
        void ClearAllReadOnlyRegions();
        
        /// <summary>
        /// Moves the caret to the given line and column.
        /// </summary>
        void ParkAtPosition([MarshalAs(UnmanagedType.I4)] int lineNum, [MarshalAs(UnmanagedType.I4)] int columnIdx);
    }

    public class MgSyntaxEditor : ISyntaxEditor
    {
        /// <summary>
        /// Static, so it is shared by all instances; Create assigns it and Destroy disposes it and
        /// sets it back to null.
        /// </summary>
        private static DotNetProjectResolver dotNetProjectResolver = null;

        private static SyntaxEditor syntaxEditor = null;

        /// <summary>
        /// Assemblies are loaded before the static fields are set, so library types can be resolved
        /// once any member runs.
        /// </summary>
        static MgSyntaxEditor()
        {
            LoadAssemblies();
            InitStaticMembers();
        }

        /// <summary>
        /// modifiersTable is indexed as [control, alt, shift], each 0 or 1; for example Ctrl+Shift
        /// gives [1,0,1], which maps to ControlShift.
        /// </summary>
        public static void InitStaticMembers()
        {
            dotNetProjectResolver = null;
            syntaxEditor = null;
            modifiersTable = new ModifierKeys[2, 2, 2];
            modifiersTable[0, 0, 0] = ModifierKeys.None;
            modifiersTable[0, 0, 1] = ModifierKeys.Shift;
            modifiersTable[0, 1, 0] = ModifierKeys.Alt;
            modifiersTable[0, 1, 1] = ModifierKeys.ShiftAlt;
            modifiersTable[1, 0, 0] = ModifierKeys.Control;
            modifiersTable[1, 0, 1] = ModifierKeys.ControlShift;
            modifiersTable[1, 1, 0] = ModifierKeys.ControlAlt;
            modifiersTable[1, 1, 1] = ModifierKeys.ControlShiftAlt;
        }

        /// <summary>
        /// Each named resource holds the raw bytes of a library assembly; loading them places them
        /// in the current domain where the resolve handler can find them.
        /// </summary>
        public static void LoadAssemblies()
        {
            string[] arrResourceNames = {
                    "ActiproSoftware_Shared_Net20", "ActiproSoftware_SyntaxEditor_Addons_DotNet_Net20", "ActiproSoftware_SyntaxEditor_Net20",
                    "ActiproSoftware_WinUICore_Net20"
                };

            Assembly assembly = Assembly.GetExecutingAssembly();
            ResourceManager rm = new ResourceManager("MgSyntaxEditor.Properties.Resources", assembly);
            int idx;
            for (idx = 0; idx < arrResourceNames.Length; idx++)
            {
                Assembly.Load((Byte[])rm.GetObject(arrResourceNames[idx]));
            }

            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
        }

        /// <summary>
        /// Matches only on the simple name (the text before the first comma), ignoring version,
        /// culture and key; returns null when no loaded assembly has that name.
        /// </summary>
        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            Assembly retVal = null;
            string name = args.Name.Split(',')[0];

            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm.ToString().Split(',')[0].Equals(name))
                {
                    retVal = asm;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Builds the editor with C# as the default language and the resolver as its LanguageData,
        /// adding a reference to mscorlib for code intelligence.
        /// </summary>
        public int Create()
        {
            try
            {
                dotNetProjectResolver = new DotNetProjectResolver();
                SyntaxEditor syntaxEditor1 = syntaxEditor = new SyntaxEditor();
                Document document = new Document();
                syntaxEditor1.AllowDrop = true;
                syntaxEditor1.BracketHighlightingVisible = true;
                document.LineModificationMarkingEnabled = true;
                syntaxEditor1.Document = document;
                syntaxEditor1.IntelliPrompt.DropShadowEnabled = true;
                syntaxEditor1.IntelliPrompt.SmartTag.ClearOnDocumentModification = true;
                syntaxEditor1.IntelliPrompt.SmartTag.MultipleSmartTagsEnabled = false;
                syntaxEditor1.LineNumberMarginVisible = true;
                syntaxEditor1.Name = "syntaxEditor1";
                syntaxEditor1.IndentationGuidesVisible = false;

                syntaxEditor1.Document.Language = new ActiproSoftware.SyntaxEditor.Addons.CSharp.CSharpSyntaxLanguage();
                syntaxEditor1.Document.LanguageData = dotNetProjectResolver;
                syntaxEditor1.Document.Outlining.Mode = OutliningMode.Automatic;
                syntaxEditor1.Document.SemanticParsingEnabled = true;
                syntaxEditor1.Document.LexicalParsingEnabled = true;

                dotNetProjectResolver.AddExternalReferenceForMSCorLib();
                syntaxEditor1.KeyDown += new KeyEventHandler(syntaxEditor_KeyDown);

                // Started here and stopped in Destroy.
                SemanticParserService.Start();

                // The host embeds the control by this handle; the catch path returns 0 instead.
                return (int)syntaxEditor1.Handle;
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        /// <summary>
        /// Only writes the result of isHandledInternaly to the console; it does not change
        /// e.Handled or the key's processing.
        /// </summary>
        void syntaxEditor_KeyDown(object sender, KeyEventArgs e)
        {
            if (
                    isHandledInternaly(
                            (e.Modifiers & Keys.Control) != 0, (e.Modifiers & Keys.Alt) != 0, (e.Modifiers & Keys.Shift) != 0, (int)e.KeyCode)
            )
            {
                Console.WriteLine("handled");
            }
            else
            {
                Console.WriteLine("not handled");
            }

        }

        /// <summary>
        /// Comparison ignores case; any other name leaves the current language as it is, and the
        /// call does nothing before Create.
        /// </summary>
        public void SetLanguage(string language)
        {
            if (syntaxEditor != null)
            {
                if (language.Equals("CSharp", StringComparison.OrdinalIgnoreCase))
                {
                    syntaxEditor.Document.Language = new ActiproSoftware.SyntaxEditor.Addons.CSharp.CSharpSyntaxLanguage();
                }
                else if (language.Equals("VisualBasic", StringComparison.OrdinalIgnoreCase))
                {
                    syntaxEditor.Document.Language = new ActiproSoftware.SyntaxEditor.Addons.VB.VBSyntaxLanguage();
                }
            }
        }

        /// <summary>
        /// Disposes the editor, then the resolver, then stops the semantic parser service that
        /// Create started.
        /// </summary>
        public void Destroy()
        {
            syntaxEditor.Dispose();
            syntaxEditor = null;
            dotNetProjectResolver.Dispose();
            dotNetProjectResolver = null;
            SemanticParserService.Stop();
        }

        public void SetBounds(int x, int y, int width, int height)
        {
            syntaxEditor.SetBounds(x, y, width, height);
        }

        public void SetText(string text)
        {
            syntaxEditor.Text = text;
        }

        /// <summary>
        /// Line breaks in the returned text use the Newline terminator.
        /// </summary>
        public string GetText()
        {
            return syntaxEditor.Document.GetText(LineTerminator.Newline);
        }

        /// <summary>
        /// Passes the assembly name straight to the resolver so its types become available to code
        /// intelligence.
        /// </summary>
        public void AddReferenceForAssembly(string assembly)
        {
            dotNetProjectResolver.AddExternalReferenceForSystemAssembly(assembly);

        }

        /// <summary>
        /// Adds the read only region.
        /// </summary>
        /// <param name="startOffset">The start offset.</param>
        /// <param name="endOffset">The end offset.</param>
        public bool AddReadOnlyRegion(int startOffset, int endOffset)
        {
            try
            {
                // All read-only spans share one layer named "Read-only", created on first use and
                // reused afterwards.
                SpanIndicatorLayer layer = syntaxEditor.Document.SpanIndicatorLayers["Read-only"];
                if (layer == null)
                {
                    layer = new SpanIndicatorLayer("Read-only", 0);
                    syntaxEditor.Document.SpanIndicatorLayers.Add(layer);
                }

                // TextRange's end is exclusive, so one is added to include endOffset; for example,
                // 10 and 14 protect the five characters at offsets 10 through 14.
                layer.Add(new ReadOnlySpanIndicator(), new TextRange(startOffset, endOffset + 1));
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        public void ClearAllReadOnlyRegions()
        {
            // Removes the spans but keeps the layer, so the next AddReadOnlyRegion reuses it.
            SpanIndicatorLayer layer = syntaxEditor.Document.SpanIndicatorLayers["Read-only"];
            if (layer != null)
            {
                layer.Clear();
            }
        }

        public bool isHandledInternaly(bool ControlPressed, bool AltPressed, bool ShiftPressed, int key)
        {
            // Escape counts as handled only while a member list, quick info, parameter info or
            // incremental search is open, since the editor uses it to close them.
            if (key == (int)Keys.Escape)
            {
                if ((syntaxEditor.IntelliPrompt.MemberList.Visible) ||
                     (syntaxEditor.IntelliPrompt.QuickInfo.Visible) ||
                     (syntaxEditor.IntelliPrompt.ParameterInfo.Visible) ||
                     (syntaxEditor.SelectedView.FindReplace.IncrementalSearch.Active == true)
                        )
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // For every other key, the first enabled command link whose key and modifiers both
                // match exactly makes the result true.
                ModifierKeys modifiers = getModifier(ControlPressed, AltPressed, ShiftPressed);
                // key is a Keys code without modifier bits, matching e.KeyCode from the KeyDown
                // handler.
                Keys cases = (Keys)key;

                for (int i = 0; i < syntaxEditor.CommandLinks.Count; i++)
                {
                    ActiproSoftware.WinUICore.Commands.CommandLink link = syntaxEditor.CommandLinks[i];

                    if (link.KeyBinding.Key == cases && link.KeyBinding.Modifiers == modifiers && link.Enabled == true)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Filled in InitStaticMembers and read only by getModifier.
        /// </summary>
        private static ModifierKeys[,,] modifiersTable;

        private static ModifierKeys getModifier(bool ControlPressed, bool AltPressed, bool ShiftPressed)
        {
            return modifiersTable
                    [ControlPressed ? 1 : 0,
                     AltPressed ? 1 : 0,
                     ShiftPressed ? 1 : 0];
        }

        /// <summary>
        /// Converts the line and column to a document offset and places the caret there.
        /// </summary>
        public void ParkAtPosition(int lineNum, int columnIdx)
        {
            DocumentPosition dp = new DocumentPosition(lineNum, columnIdx);
            int offSet = syntaxEditor.Document.PositionToOffset(dp);
            syntaxEditor.Caret.Offset = offSet;
        }

        public void SetReadOnly(int readOnly)
        {
            // Any nonzero value makes the document read-only; zero makes it editable.
            syntaxEditor.Document.ReadOnly = readOnly == 0 ? false : true;
        }
    }
}
