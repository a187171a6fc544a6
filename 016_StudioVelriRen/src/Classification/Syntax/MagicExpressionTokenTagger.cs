/*
 * Tokenizes a Magic Expression buffer for highlighting. The whole snapshot text goes through the
 * native parser in StudioDllWrapper, which returns a block of TEXT_SPAN structures; each one
 * becomes a tag named after its classification. Text between the parser's spans is split on
 * punctuation found outside quoted literals, and each piece is tagged "none". A "none" tag
 * covering everything up to the end of the first requested span is always added first, underneath
 * the others. Buffers of the signature help content type receive null instead of tags, and the
 * tagger never raises TagsChanged.
 */
using TorriMex.Common;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program.Expressions;
using TorriMex.Studio.Utils;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Text.Tagging;
using Microsoft.VisualStudio.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.InteropServices;

namespace Studio.VelriRen.Classification.Syntax
{
    [Export(typeof(ITaggerProvider))]
    [ContentType("Magic Expression")]
    [TagType(typeof(MagicExpressionTokenTag))]
    internal class ExpressionTokenTagProvider : ITaggerProvider
    {
        public ITagger<T> CreateTagger<T>(ITextBuffer buffer) where T : ITag {
            // Builds a new tagger on every call; its only state is the buffer. The as cast yields
            // null when the requested tag type is not MagicExpressionTokenTag.
            return new MagicExpressionTokenTagger(buffer) as ITagger<T>;
        }
    }
    /// <summary>
    /// Used for magic expression highlighting
    /// </summary>
    public class MagicExpressionTokenTag : ITag
    {
        public MagicExpressionTokenTag(string type)
        {
            Type = type;
        }

        /// <summary>
        /// The classification name: either "none" or the name of the parser's textType enum value.
        /// </summary>
        public string Type { get; private set; }
    }

    /// <summary>
    /// Used for magic expression token classification
    /// </summary>
    public sealed class MagicExpressionTokenTagger : ITagger<MagicExpressionTokenTag>
    {
        ITextBuffer buffer;

        /// <summary>
        /// Both accessors discard the handler, so the editor is never told that tags went stale.
        /// Tags change only when the editor asks for them again.
        /// </summary>
        public event EventHandler<SnapshotSpanEventArgs> TagsChanged {
            add { }
            remove { }
        }

        public MagicExpressionTokenTagger(ITextBuffer buffer)
        {
            this.buffer = buffer;
        }

        /// <summary>
        /// Searches the given span for any instances of tokens, and returns a TagSpan for each token 
        /// </summary>
        public IEnumerable<ITagSpan<MagicExpressionTokenTag>> GetTags(NormalizedSnapshotSpanCollection spans)
        {
            // Signature help buffers share this tagger provider but get no tags at all.
            if (buffer.ContentType.DisplayName == "Magic Expression Signature Help")
                return null;

            List<ITagSpan<MagicExpressionTokenTag>> collection = new List<ITagSpan<MagicExpressionTokenTag>>();
            // The entire snapshot is parsed, whatever spans were requested, so the parser always
            // sees a complete expression.
            string parsableText = spans[0].Snapshot.GetText().Replace(Constants.NewLineSurrogate, " "); //(X.Y != 'z\r\nd') would break the dll parsing if there were no replacement

            IntPtr result = IntPtr.Zero;
            // This unmanaged copy of the text is released in the finally block, on both success
            // and failure.
            IntPtr text = MarshalObject.MarshalStringUni(parsableText);
            StudioDllWrapper.TEXT_SPANS spansArray = null;
            List<TextSpan> textSpans = null;
            try
            {
                // result receives a pointer to a TEXT_SPANS header. Its spans field points to a
                // contiguous array of textSpansCount elements.
                StudioDllWrapper.Instance.ParseExpressionText(text, out result);
                spansArray = (StudioDllWrapper.TEXT_SPANS)Marshal.PtrToStructure(result, typeof(StudioDllWrapper.TEXT_SPANS));
                textSpans = new List<TextSpan>();
                for (var i = 0; i < spansArray.textSpansCount; i++)
                {
                    TextSpan textSpan = new TextSpan();
                    // The address of element i is the array base plus i times the marshalled size
                    // of one TEXT_SPAN.
                    textSpan.ConvertFromDllElement(spansArray.spans + i * Marshal.SizeOf<StudioDllWrapper.TEXT_SPAN>(new StudioDllWrapper.TEXT_SPAN()));
                    textSpans.Add(textSpan);
                }
            }
            finally
            {
                // The inner array is freed through the pointer copied into the managed struct,
                // before the header that held it. spansArray is still null when parsing or
                // marshalling failed, so only the memory actually obtained is released.
                if (spansArray != null)
                    Marshal.FreeCoTaskMem(spansArray.spans);
                if (result != IntPtr.Zero)
                    Marshal.FreeCoTaskMem(result);
                Marshal.FreeCoTaskMem(text);
            }

            // Appends gap spans to textSpans, so the loop below emits them after the parser's own
            // spans.
            CreateSpansForUnclassifiedText(parsableText, textSpans);
            // This base "none" tag runs from 0 to the end of the first requested span. Text that
            // receives no more specific tag still has a tag underneath it.
            collection.Add(CreateUnclassifiedTagSpan(spans[0].Snapshot, 0, spans[0].End.Position));
            foreach (TextSpan textSpan in textSpans)
            {
                // The length is end minus start. For example, start 3 and end 7 give a 4-character
                // span at position 3.
                TagSpan<MagicExpressionTokenTag> tagSpan = new TagSpan<MagicExpressionTokenTag>(new SnapshotSpan(spans[0].Snapshot, new Span(textSpan.start, textSpan.end - textSpan.start)), new MagicExpressionTokenTag(textSpan.textType.ToString()));
                collection.Add(tagSpan);
            }

            return collection;
        }

        private TagSpan<MagicExpressionTokenTag> CreateUnclassifiedTagSpan(ITextSnapshot snapshot, int startPosition, int endPosition)
        {
            return new TagSpan<MagicExpressionTokenTag>(new SnapshotSpan(snapshot, new Span(startPosition, endPosition - startPosition)), new MagicExpressionTokenTag("none"));
        }

        /// <summary>
        /// Adds spans for the text between the spans classified by the parser
        /// </summary>
        private void CreateSpansForUnclassifiedText(string parsableText, List<TextSpan> textSpans)
        {
            // Captured before the loop so that spans appended during the loop are never treated as
            // parser spans and revisited.
            int count = textSpans.Count;
            for (int i = 0; i < count; i++)
            {
                // A span starting at 0 has no text in front of it to fill.
                if (textSpans[i].start == 0)
                    continue;

                // A previous end one short of this start means the two spans leave no gap.
                if (i > 0 && textSpans[i - 1].end + 1 == textSpans[i].start)
                    continue;

                // The gap begins one past the previous span's end, or at 0 for the first span.
                int start = i == 0 ? 0 : textSpans[i - 1].end + 1;
                if (start >= parsableText.Length)
                    break;

                // Gap length is the next start minus one minus the gap start, clamped at zero. For
                // example, a previous end of 4 and a next start of 10 give start 5 and length 4,
                // covering positions 5 to 8.
                string gap = parsableText.Substring(start, Math.Max(textSpans[i].start - 1 - start, 0));
                ParseSubstringAndAddSpans(gap, textSpans, start);
            }

            // Text after the last parser span, or the whole text when the parser returned no
            // spans, is split the same way.
            ParseSubstringAndAddSpans(parsableText.Substring(count > 0 ? textSpans[count - 1].end : 0), textSpans, count > 0 ? textSpans[count - 1].end + 1 : 0);
        }

        /// <summary>
        /// Splits the given text on punctuation outside of literals and adds a span for each part
        /// </summary>
        private void ParseSubstringAndAddSpans(string s, List<TextSpan> textSpans, int offset)
        {
            if (string.IsNullOrEmpty(s))
                return;

            // Toggled on every apostrophe, so a doubled '' flips twice and leaves the state
            // unchanged.
            bool insideLiteral = false;
            int lastPunctuation = -1;
            TextSpan textSpan;
            for (int i = 0; i < s.Length; i++)
            {
                char currentCharacter = s[i];
                if (currentCharacter == '\'')
                {
                    insideLiteral = !insideLiteral;
                }
                else if (char.IsPunctuation(s[i]) && !insideLiteral)
                {
                    // A punctuation mark at index 0 has no preceding text, so only its own marker
                    // span is added.
                    if (i > 0)
                    {
                        // Covers the text since the previous punctuation mark. For s = "ab,c" at
                        // offset 10, reaching the comma adds span 10 to 12, then the marker span
                        // 12 to 12.
                        textSpan = new TextSpan() { start = lastPunctuation + 1 + offset, end = i + offset, textType = TextClassification.none };
                        textSpans.Add(textSpan);
                    }
                    textSpan = new TextSpan() { start = i + offset, end = i + offset, textType = TextClassification.none };
                    textSpans.Add(textSpan);
                    lastPunctuation = i;
                }
            }

            // Adds the text after the last punctuation mark; in the "ab,c" example this is span 13
            // to 13. When s contains no punctuation outside literals, nothing is added and the
            // base "none" tag alone covers it.
            if (lastPunctuation != -1 && lastPunctuation != s.Length - 1)
            {
                textSpan = new TextSpan() { start = lastPunctuation + offset + 1, end = s.Length + offset - 1, textType = TextClassification.none };
                textSpans.Add(textSpan);
            }
        }
    }
}
