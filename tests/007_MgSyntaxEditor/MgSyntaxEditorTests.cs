using System;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.WinUICore.Input;
using MgSyntaxEditor;
using Xunit;

namespace Enterprise.Tests.MgSyntaxEditor
{
    /// <summary>
    /// Drives the editor as the native host does, through ISyntaxEditor.
    /// </summary>
    public class MgSyntaxEditorTests : IDisposable
    {
        private readonly ISyntaxEditor editor = new global::MgSyntaxEditor.MgSyntaxEditor();
        private readonly int handle;

        public MgSyntaxEditorTests()
        {
            handle = editor.Create();
        }

        public void Dispose()
        {
            editor.Destroy();
        }

        [Fact]
        public void TextGoesInAndComesOut()
        {
            Assert.NotEqual(0, handle);
            editor.SetText("class A\r\n{\r\n}");
            Assert.Equal("class A\n{\n}", editor.GetText());
        }

        [Fact]
        public void ReadOnlyRegionRefusesEdit()
        {
            var control = (SyntaxEditor)Control.FromHandle((IntPtr)handle);
            Action backspace = () => control.CommandLinks.Find(ModifierKeys.None, Keys.Back).Execute();
            editor.SetText("locked\nfree");
            Assert.True(editor.AddReadOnlyRegion(0, 5));

            editor.ParkAtPosition(0, 6);
            backspace();
            Assert.Equal("locked\nfree", editor.GetText());

            editor.ParkAtPosition(1, 3);
            backspace();
            Assert.Equal("locked\nfre", editor.GetText());
        }

        [Fact]
        public void BoundKeysAreHandledInternally()
        {
            Assert.True(editor.isHandledInternaly(true, false, false, (int)Keys.V));
            Assert.True(editor.isHandledInternaly(false, false, true, (int)Keys.Insert));
            Assert.False(editor.isHandledInternaly(true, false, false, (int)Keys.Insert));
            Assert.False(editor.isHandledInternaly(true, false, false, (int)Keys.Q));
            Assert.False(editor.isHandledInternaly(false, false, false, (int)Keys.Escape));
        }
    }
}
