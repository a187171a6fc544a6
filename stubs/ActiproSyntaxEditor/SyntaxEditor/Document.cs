// Stand-in for the document of ActiproSoftware.SyntaxEditor.Net20 (commercial, not served): keeps
// the text, the span indicators (read-only spans refuse edits) and the line/offset mapping.
// Outlining, languages and parsing are kept as settings only: no parser or highlighter is rebuilt.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

namespace ActiproSoftware.SyntaxEditor
{
    public enum LineTerminator
    {
        CarriageReturnNewline,
        Newline
    }

    public enum OutliningMode
    {
        None,
        Manual,
        Automatic
    }

    public class OutliningManager
    {
        public OutliningMode Mode { get; set; }
    }

    public abstract class SyntaxLanguage
    {
        protected SyntaxLanguage(string key)
        {
            Key = key;
        }

        public string Key { get; private set; }
    }

    /// <summary>
    /// The characters from StartOffset up to, not including, EndOffset.
    /// </summary>
    public struct TextRange
    {
        public TextRange(int startOffset, int endOffset)
            : this()
        {
            StartOffset = startOffset;
            EndOffset = endOffset;
        }

        public int StartOffset { get; private set; }

        public int EndOffset { get; private set; }
    }

    /// <summary>
    /// A zero-based line and character index.
    /// </summary>
    public struct DocumentPosition
    {
        public DocumentPosition(int line, int character)
            : this()
        {
            Line = line;
            Character = character;
        }

        public int Line { get; private set; }

        public int Character { get; private set; }
    }

    public abstract class SpanIndicator
    {
        public TextRange TextRange { get; internal set; }
    }

    /// <summary>
    /// Marks its range as one that no edit may change.
    /// </summary>
    public class ReadOnlySpanIndicator : SpanIndicator
    {
    }

    public class SpanIndicatorLayer : Collection<SpanIndicator>
    {
        public SpanIndicatorLayer(string key, int displayPriority)
        {
            Key = key;
            DisplayPriority = displayPriority;
        }

        public string Key { get; private set; }

        public int DisplayPriority { get; private set; }

        public void Add(SpanIndicator indicator, TextRange textRange)
        {
            indicator.TextRange = textRange;
            Add(indicator);
        }
    }

    public class SpanIndicatorLayerCollection : Collection<SpanIndicatorLayer>
    {
        /// <summary>
        /// The layer with the key, or null.
        /// </summary>
        public SpanIndicatorLayer this[string key]
        {
            get { return this.FirstOrDefault(layer => layer.Key == key); }
        }
    }

    public class Document
    {
        private readonly StringBuilder text = new StringBuilder();

        public Document()
        {
            SpanIndicatorLayers = new SpanIndicatorLayerCollection();
            Outlining = new OutliningManager();
        }

        public event EventHandler TextChanged;

        public bool ReadOnly { get; set; }

        public bool LineModificationMarkingEnabled { get; set; }

        public SyntaxLanguage Language { get; set; }

        public object LanguageData { get; set; }

        public bool SemanticParsingEnabled { get; set; }

        public bool LexicalParsingEnabled { get; set; }

        public OutliningManager Outlining { get; private set; }

        public SpanIndicatorLayerCollection SpanIndicatorLayers { get; private set; }

        public int Length
        {
            get { return text.Length; }
        }

        /// <summary>
        /// Replaces the whole text; line ends are kept as "\n" whatever the text brings.
        /// </summary>
        public string Text
        {
            get { return text.ToString(); }
            set
            {
                text.Clear();
                text.Append(Normalize(value));
                OnTextChanged();
            }
        }

        public string GetText(LineTerminator lineTerminator)
        {
            return lineTerminator == LineTerminator.CarriageReturnNewline ? text.ToString().Replace("\n", "\r\n") : text.ToString();
        }

        /// <summary>
        /// Inserts the text at the offset unless the document or a read-only span there refuses it.
        /// </summary>
        public bool InsertText(int offset, string value)
        {
            if (ReadOnly || IsReadOnly(offset, 0))
            {
                return false;
            }
            value = Normalize(value);
            text.Insert(offset, value);
            MoveSpans(offset, value.Length);
            OnTextChanged();
            return true;
        }

        /// <summary>
        /// Deletes the characters unless the document is read-only or they touch a read-only span.
        /// </summary>
        public bool DeleteText(int offset, int length)
        {
            if (ReadOnly || IsReadOnly(offset, length))
            {
                return false;
            }
            text.Remove(offset, length);
            MoveSpans(offset + length, -length);
            OnTextChanged();
            return true;
        }

        /// <summary>
        /// An insertion (length 0) is refused strictly inside a read-only span, a deletion
        /// wherever it overlaps one.
        /// </summary>
        private bool IsReadOnly(int offset, int length)
        {
            foreach (SpanIndicatorLayer layer in SpanIndicatorLayers)
            {
                foreach (SpanIndicator span in layer.OfType<ReadOnlySpanIndicator>())
                {
                    TextRange range = span.TextRange;
                    if (length == 0 ? range.StartOffset < offset && offset < range.EndOffset
                                    : offset < range.EndOffset && offset + length > range.StartOffset)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Moves the spans that start at or after the offset by delta characters.
        /// </summary>
        private void MoveSpans(int offset, int delta)
        {
            foreach (SpanIndicatorLayer layer in SpanIndicatorLayers)
            {
                foreach (SpanIndicator span in layer)
                {
                    if (span.TextRange.StartOffset >= offset)
                    {
                        span.TextRange = new TextRange(span.TextRange.StartOffset + delta, span.TextRange.EndOffset + delta);
                    }
                }
            }
        }

        /// <summary>
        /// The offset of the position; a character past the line's end gives the line's end.
        /// </summary>
        public int PositionToOffset(DocumentPosition position)
        {
            string value = text.ToString();
            int lineStart = 0;
            for (int line = 0; line < position.Line; line++)
            {
                int lineEnd = value.IndexOf('\n', lineStart);
                if (lineEnd < 0)
                {
                    throw new ArgumentOutOfRangeException("position", "The document has no line " + position.Line + ".");
                }
                lineStart = lineEnd + 1;
            }
            int end = value.IndexOf('\n', lineStart);
            int lineLength = (end < 0 ? value.Length : end) - lineStart;
            return lineStart + Math.Max(0, Math.Min(position.Character, lineLength));
        }

        public DocumentPosition OffsetToPosition(int offset)
        {
            int line = 0;
            int lineStart = 0;
            for (int i = 0; i < offset; i++)
            {
                if (text[i] == '\n')
                {
                    line++;
                    lineStart = i + 1;
                }
            }
            return new DocumentPosition(line, offset - lineStart);
        }

        private static string Normalize(string value)
        {
            return (value ?? string.Empty).Replace("\r\n", "\n").Replace('\r', '\n');
        }

        private void OnTextChanged()
        {
            if (TextChanged != null)
            {
                TextChanged(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Stand-in for the semantic parser service: no parser is rebuilt, it only knows whether it runs.
    /// </summary>
    public static class SemanticParserService
    {
        public static bool IsRunning { get; private set; }

        public static void Start()
        {
            IsRunning = true;
        }

        public static void Stop()
        {
            IsRunning = false;
        }
    }
}
