using System;
using MgSyntaxEditor;

namespace MgSyntaxEditorExample
{
    /// <summary>
    /// Does the native host's part: creates the editor, gives it a text with a locked first line,
    /// reads the text back, parks the caret and destroys the editor.
    /// </summary>
    class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            ISyntaxEditor editor = new MgSyntaxEditor.MgSyntaxEditor();
            int handle = editor.Create();
            if (handle == 0)
            {
                Console.WriteLine("Create failed");
                return 1;
            }
            Console.WriteLine("Create: window handle " + handle);

            string header = "// generated, do not edit\r\n";
            editor.SetText(header + "class Step\r\n{\r\n}\r\n");
            editor.SetLanguage("VisualBasic");
            Console.WriteLine("AddReadOnlyRegion: " + editor.AddReadOnlyRegion(0, header.Length - 2));
            Console.WriteLine("GetText:");
            Console.Write(editor.GetText());
            editor.ParkAtPosition(2, 1);
            Console.WriteLine("ParkAtPosition(2, 1): done");
            editor.Destroy();
            Console.WriteLine("Destroy: done");
            return 0;
        }
    }
}
