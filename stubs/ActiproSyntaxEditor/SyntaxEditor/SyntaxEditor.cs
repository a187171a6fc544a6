// Stand-in for the SyntaxEditor control of ActiproSoftware.SyntaxEditor.Net20 (commercial, not
// served): a plain text editor over a Document, with a caret and the key bindings of its
// CommandLinks. IntelliPrompt popups, incremental search and highlighting are not rebuilt: they
// never show, so their Visible and Active stay false.
using System;
using System.Drawing;
using System.Windows.Forms;
using ActiproSoftware.WinUICore.Commands;
using ActiproSoftware.WinUICore.Input;
using EditorModifierKeys = ActiproSoftware.WinUICore.Input.ModifierKeys;

namespace ActiproSoftware.SyntaxEditor
{
    public class SyntaxEditor : Control
    {
        private Document document;

        public SyntaxEditor()
        {
            SetStyle(ControlStyles.Selectable | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = SystemColors.Window;
            Font = new Font(FontFamily.GenericMonospace, 10f);
            Caret = new Caret(this);
            IntelliPrompt = new IntelliPrompt();
            SelectedView = new EditorView();
            CommandLinks = new CommandLinkCollection();
            Document = new Document();

            AddCommandLink(EditorModifierKeys.None, Keys.Left, () => Caret.Offset--);
            AddCommandLink(EditorModifierKeys.None, Keys.Right, () => Caret.Offset++);
            AddCommandLink(EditorModifierKeys.None, Keys.Up, () => MoveLines(-1));
            AddCommandLink(EditorModifierKeys.None, Keys.Down, () => MoveLines(1));
            AddCommandLink(EditorModifierKeys.None, Keys.Home, () => MoveInLine(0));
            AddCommandLink(EditorModifierKeys.None, Keys.End, () => MoveInLine(int.MaxValue));
            AddCommandLink(EditorModifierKeys.Control, Keys.Home, () => Caret.Offset = 0);
            AddCommandLink(EditorModifierKeys.Control, Keys.End, () => Caret.Offset = document.Length);
            AddCommandLink(EditorModifierKeys.None, Keys.Back, () =>
            {
                if (Caret.Offset > 0 && document.DeleteText(Caret.Offset - 1, 1))
                {
                    Caret.Offset--;
                }
            });
            AddCommandLink(EditorModifierKeys.None, Keys.Delete, () =>
            {
                if (Caret.Offset < document.Length)
                {
                    document.DeleteText(Caret.Offset, 1);
                }
            });
            AddCommandLink(EditorModifierKeys.None, Keys.Enter, () => TypeText("\n"));
            AddCommandLink(EditorModifierKeys.None, Keys.Tab, () => TypeText("\t"));
            AddCommandLink(EditorModifierKeys.Control, Keys.V, Paste);
            AddCommandLink(EditorModifierKeys.Shift, Keys.Insert, Paste);
        }

        public Document Document
        {
            get { return document; }
            set
            {
                if (document != null)
                {
                    document.TextChanged -= document_TextChanged;
                }
                document = value;
                document.TextChanged += document_TextChanged;
                Caret.Offset = 0;
                Invalidate();
            }
        }

        /// <summary>
        /// The document's text.
        /// </summary>
        public override string Text
        {
            get { return document == null ? string.Empty : document.Text; }
            set
            {
                if (document != null)
                {
                    document.Text = value;
                }
            }
        }

        public Caret Caret { get; private set; }

        public IntelliPrompt IntelliPrompt { get; private set; }

        public EditorView SelectedView { get; private set; }

        /// <summary>
        /// The keys the editor handles itself, each with what it does.
        /// </summary>
        public CommandLinkCollection CommandLinks { get; private set; }

        public bool BracketHighlightingVisible { get; set; }

        public bool IndentationGuidesVisible { get; set; }

        public bool LineNumberMarginVisible { get; set; }

        private void AddCommandLink(EditorModifierKeys modifiers, Keys key, Action execute)
        {
            CommandLinks.Add(new CommandLink(new KeyBinding(modifiers, key), execute));
        }

        private void document_TextChanged(object sender, EventArgs e)
        {
            Caret.Offset = Caret.Offset;
            Invalidate();
        }

        private void TypeText(string text)
        {
            int length = document.Length;
            if (document.InsertText(Caret.Offset, text))
            {
                Caret.Offset += document.Length - length;
            }
        }

        private void Paste()
        {
            if (Clipboard.ContainsText())
            {
                TypeText(Clipboard.GetText());
            }
        }

        private void MoveLines(int lines)
        {
            DocumentPosition position = document.OffsetToPosition(Caret.Offset);
            int line = position.Line + lines;
            if (line >= 0 && line <= document.OffsetToPosition(document.Length).Line)
            {
                Caret.Offset = document.PositionToOffset(new DocumentPosition(line, position.Character));
            }
        }

        private void MoveInLine(int character)
        {
            Caret.Offset = document.PositionToOffset(new DocumentPosition(document.OffsetToPosition(Caret.Offset).Line, character));
        }

        private static EditorModifierKeys ToModifierKeys(Keys modifiers)
        {
            EditorModifierKeys result = EditorModifierKeys.None;
            if ((modifiers & Keys.Control) != 0) result |= EditorModifierKeys.Control;
            if ((modifiers & Keys.Shift) != 0) result |= EditorModifierKeys.Shift;
            if ((modifiers & Keys.Alt) != 0) result |= EditorModifierKeys.Alt;
            return result;
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return CommandLinks.Find(ToModifierKeys(keyData & Keys.Modifiers), keyData & Keys.KeyCode) != null || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled)
            {
                CommandLink link = CommandLinks.Find(ToModifierKeys(e.Modifiers), e.KeyCode);
                if (link != null)
                {
                    link.Execute();
                    e.Handled = true;
                }
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!e.Handled && !char.IsControl(e.KeyChar))
            {
                TypeText(e.KeyChar.ToString());
                e.Handled = true;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        /// <summary>
        /// Draws the line numbers, the read-only spans shaded, the text (a tab as one blank, so
        /// that columns stay characters) and the caret.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            TextFormatFlags flags = TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix;
            float charWidth = TextRenderer.MeasureText(g, "MMMMMMMMMM", Font, Size.Empty, flags).Width / 10f;
            int lineHeight = Font.Height;
            int margin = LineNumberMarginVisible ? TextRenderer.MeasureText(g, "00000", Font, Size.Empty, flags).Width : 0;

            string[] lines = document.Text.Split('\n');
            int lineStart = 0;
            for (int line = 0; line < lines.Length; line++)
            {
                int y = line * lineHeight;
                int lineEnd = lineStart + lines[line].Length;
                foreach (SpanIndicatorLayer layer in document.SpanIndicatorLayers)
                {
                    foreach (SpanIndicator span in layer)
                    {
                        int start = Math.Max(span.TextRange.StartOffset, lineStart);
                        int end = Math.Min(span.TextRange.EndOffset, lineEnd + 1);
                        if (span is ReadOnlySpanIndicator && start < end)
                        {
                            g.FillRectangle(Brushes.Gainsboro, margin + (start - lineStart) * charWidth, y, (end - start) * charWidth, lineHeight);
                        }
                    }
                }
                if (LineNumberMarginVisible)
                {
                    TextRenderer.DrawText(g, (line + 1).ToString(), Font, new Point(0, y), SystemColors.GrayText, flags);
                }
                TextRenderer.DrawText(g, lines[line].Replace('\t', ' '), Font, new Point(margin, y), ForeColor, flags);
                lineStart = lineEnd + 1;
            }

            if (Focused)
            {
                DocumentPosition caret = document.OffsetToPosition(Caret.Offset);
                float x = margin + caret.Character * charWidth;
                g.DrawLine(SystemPens.WindowText, x, caret.Line * lineHeight, x, (caret.Line + 1) * lineHeight);
            }
        }
    }

    public class Caret
    {
        private readonly SyntaxEditor editor;
        private int offset;

        internal Caret(SyntaxEditor editor)
        {
            this.editor = editor;
        }

        /// <summary>
        /// Kept within the document.
        /// </summary>
        public int Offset
        {
            get { return offset; }
            set
            {
                offset = Math.Max(0, Math.Min(value, editor.Document == null ? 0 : editor.Document.Length));
                editor.Invalidate();
            }
        }
    }

    public class IntelliPrompt
    {
        public IntelliPrompt()
        {
            SmartTag = new SmartTagSettings();
            MemberList = new IntelliPromptPopup();
            QuickInfo = new IntelliPromptPopup();
            ParameterInfo = new IntelliPromptPopup();
        }

        public bool DropShadowEnabled { get; set; }

        public SmartTagSettings SmartTag { get; private set; }

        public IntelliPromptPopup MemberList { get; private set; }

        public IntelliPromptPopup QuickInfo { get; private set; }

        public IntelliPromptPopup ParameterInfo { get; private set; }
    }

    public class SmartTagSettings
    {
        public bool ClearOnDocumentModification { get; set; }

        public bool MultipleSmartTagsEnabled { get; set; }
    }

    public class IntelliPromptPopup
    {
        public bool Visible { get; private set; }
    }

    public class EditorView
    {
        public EditorView()
        {
            FindReplace = new FindReplace();
        }

        public FindReplace FindReplace { get; private set; }
    }

    public class FindReplace
    {
        public FindReplace()
        {
            IncrementalSearch = new IncrementalSearch();
        }

        public IncrementalSearch IncrementalSearch { get; private set; }
    }

    public class IncrementalSearch
    {
        public bool Active { get; private set; }
    }
}
