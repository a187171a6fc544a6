/*
 * Highlights the matching pair at the caret in Magic Expression views: parentheses, square
 * brackets, and the apostrophes that delimit quoted literals. The tagger stores the caret point
 * whenever the caret moves or the view's snapshot changes, then raises TagsChanged over the whole
 * buffer. GetTags checks the character after the caret for an opening brace and the one before it
 * for a closing brace. It then scans forward or backward line by line for the partner, jumping
 * over quoted literals by means of the apostrophe positions that FindApostrophs collects. A match
 * yields two "bracehighlight" marker tags.
 */
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Utilities;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Utilities;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.Text.Tagging;
using System;

namespace VelriRen.BracesMatching
{
    internal class BraceMatchingTagger : ITagger<TextMarkerTag>
    {
        /// <summary>
        /// The apostrophe maps to itself, so it passes both the key test and the value test in
        /// GetTags and acts as both an opening and a closing character.
        /// </summary>
        private Dictionary<char, char> m_braceList; // Open/Close Brace mapping
        private ITextView View { get; set; }
        private ITextBuffer SourceBuffer { get; set; }
        /// <summary>
        /// Null until a caret event maps into the source buffer. While it is null, GetTags yields
        /// nothing.
        /// </summary>
        private SnapshotPoint? CurrentPoint { get; set; }

        internal BraceMatchingTagger(ITextView view, ITextBuffer sourceBuffer)
        {
            m_braceList = new Dictionary<char, char>();
            m_braceList.Add('\'', '\'');
            m_braceList.Add('(', ')');
            m_braceList.Add('[', ']');

            View = view;
            SourceBuffer = sourceBuffer;
            CurrentPoint = null;
            View.Caret.PositionChanged += CaretPositionChanged;
            View.LayoutChanged += ViewLayoutChanged;
        }

        public event EventHandler<SnapshotSpanEventArgs> TagsChanged;

        private void ViewLayoutChanged(object sender, TextViewLayoutChangedEventArgs e)
        {
            // Layout changes that keep the same snapshot, such as scrolling, do not move any
            // brace, so no update is needed.
            if (e.NewSnapshot != e.OldSnapshot) // The buffer for the view changed.
                UpdateAtCaretPosition(View.Caret.Position);
        }

        private void CaretPositionChanged(object sender, CaretPositionChangedEventArgs e)
        {
            UpdateAtCaretPosition(e.NewPosition);
        }

        private void UpdateAtCaretPosition(CaretPosition caretPosition)
        {
            // Stored even when the mapping fails. A null point then keeps GetTags empty, and the
            // early return skips raising TagsChanged.
            CurrentPoint = caretPosition.Point.GetPoint(SourceBuffer, caretPosition.Affinity);

            if (!CurrentPoint.HasValue)
                return;

            // The whole buffer is reported so that the previous highlight is cleared wherever it
            // was.
            if (TagsChanged != null)
                TagsChanged(this, new SnapshotSpanEventArgs(new SnapshotSpan(SourceBuffer.CurrentSnapshot, 0, SourceBuffer.CurrentSnapshot.Length)));
        }

        public IEnumerable<ITagSpan<TextMarkerTag>> GetTags(NormalizedSnapshotSpanCollection spans)
        {
            if (spans.Count == 0)
                yield break;

            if (!CurrentPoint.HasValue)
                yield break;

            SnapshotPoint currentPoint = CurrentPoint.Value;
            // The stored caret point can belong to an older snapshot than the one being tagged.
            // Positive tracking moves it right past text inserted exactly at it.
            if (currentPoint.Snapshot != spans[0].Snapshot)
                currentPoint = currentPoint.TranslateTo(spans[0].Snapshot, PointTrackingMode.Positive);

            char currentCharacter = '\0';
            // At the end of the buffer there is no character after the caret. '\0' is used
            // instead, and the brace map does not contain it.
            if (currentPoint.Position < currentPoint.Snapshot.Length)
                currentCharacter = currentPoint.GetChar();

            // At position 0 the previous point is the caret point itself, so both characters come
            // from the same position.
            SnapshotPoint previousPoint = currentPoint == 0 ? currentPoint : currentPoint - 1;
            char previousCharacter = '\0';
            if (previousPoint.Position < previousPoint.Snapshot.Length)
                previousCharacter = previousPoint.GetChar();

            SnapshotSpan pairSpan = new SnapshotSpan();

            // We only care if one of the braces match a non opposite side brace (Based on the brace mapping)
            if (m_braceList.ContainsKey(currentCharacter) || m_braceList.ContainsValue(previousCharacter))
            {
                // The apostrophes before the caret decide whether the caret is inside a literal;
                // the full list is used to skip literals while scanning.
                List<int> apostrophsBeforeCurrentPosition = FindApostrophs(currentPoint.Position);
                List<int> allApostrophsInText = FindApostrophs(View.TextSnapshot.Length);
                // An odd count before the caret means a literal is open at the caret.
                if (apostrophsBeforeCurrentPosition.Count % 2 == 1) //if we're inside a string - no need to try and find a match
                    yield break;

                // Opening braces take priority: with the caret between ')' and '(', the '(' after
                // the caret is the one matched.
                if (currentCharacter == '(' || currentCharacter == '[')
                {
                    char closeChar;
                    m_braceList.TryGetValue(currentCharacter, out closeChar);
                    // The count of formatted view lines caps how many lines past the start line
                    // are scanned.
                    if (FindMatchingCloseChar(allApostrophsInText, currentPoint, currentCharacter, closeChar, View.TextViewLines.Count, out pairSpan) == true)
                    {
                        yield return new TagSpan<TextMarkerTag>(new SnapshotSpan(currentPoint, 1), new TextMarkerTag("bracehighlight"));
                        yield return new TagSpan<TextMarkerTag>(pairSpan, new TextMarkerTag("bracehighlight"));
                    }
                }
                else if (previousCharacter == ')' || previousCharacter == ']')
                {
                    // Reverse lookup of the brace map, so ')' yields '(' and ']' yields '['.
                    // ElementAt(0) always finds a key, because both closing characters are values
                    // in the map.
                    var key = m_braceList.Where(n => n.Value.Equals(previousCharacter)).Select(n => n.Key);
                    if (FindMatchingOpenChar(allApostrophsInText, previousPoint, key.ElementAt(0), previousCharacter, View.TextViewLines.Count, out pairSpan) == true)
                    {
                        yield return new TagSpan<TextMarkerTag>(new SnapshotSpan(previousPoint, 1), new TextMarkerTag("bracehighlight"));
                        yield return new TagSpan<TextMarkerTag>(pairSpan, new TextMarkerTag("bracehighlight"));
                    }
                }
                else if (currentCharacter == '\'')
                {
                    if (previousCharacter == '\'' && currentPoint != 0) //Weak Escape sequence for ''
                        yield break;
                    // The list passed here holds only apostrophes before the caret, so none are
                    // jumped over. Because the close test comes before the open test, the first
                    // lone apostrophe after the caret is the match.
                    if (FindMatchingCloseChar(apostrophsBeforeCurrentPosition, currentPoint, currentCharacter, '\'', View.TextViewLines.Count, out pairSpan) == true)
                    {
                        yield return new TagSpan<TextMarkerTag>(new SnapshotSpan(currentPoint, 1), new TextMarkerTag("bracehighlight"));
                        yield return new TagSpan<TextMarkerTag>(pairSpan, new TextMarkerTag("bracehighlight"));
                    }
                }
                else if (previousCharacter == '\'')
                {
                    // The apostrophe before the caret closes a literal. Since the count is even
                    // here, its opening apostrophe is the second-to-last entry.
                    if (apostrophsBeforeCurrentPosition.Count < 2)
                        yield break;
                    // For the text 'ab' with the caret at 4, the list is [0, 3], so the partner is
                    // at 0.
                    var location = apostrophsBeforeCurrentPosition[apostrophsBeforeCurrentPosition.Count - 2];
                    yield return new TagSpan<TextMarkerTag>(new SnapshotSpan(previousPoint, 1), new TextMarkerTag("bracehighlight"));
                    yield return new TagSpan<TextMarkerTag>(new SnapshotSpan(currentPoint.Snapshot, location, 1), new TextMarkerTag("bracehighlight"));
                }
            }
        }

        /// <summary>
        /// Find the positions of the apostrophs before the given position
        /// </summary>
        private List<int> FindApostrophs(int position)
        {
            // Rescans from the start of the buffer on every call, so the cost grows with the
            // position.
            char[] text = View.TextBuffer.CurrentSnapshot.GetText().Substring(0, position).ToCharArray();
            List<int> positions = new List<int>();

            for (int i = 0; i < position; i++)
            {
                if (text[i] == '\'')
                {
                    // Inside a literal (odd count so far), a doubled apostrophe is an escaped
                    // quote and is not recorded. For 'a''b' the result is [0, 5].
                    if (i < position - 1 && text[i + 1] == '\'' && positions.Count % 2 == 1) // ('')
                    {
                        i++;
                    }
                    else
                    {
                        positions.Add(i);
                    }
                }
            }

            return positions;
        }
        /// <summary>
        /// Find matching close char for a given open char
        /// </summary>
        private bool FindMatchingCloseChar(List<int> apostrophs, SnapshotPoint startPoint, char open, char close, int maxLines, out SnapshotSpan pairSpan)
        {
            // A buffer shorter than two characters cannot hold a pair.
            if (startPoint.Snapshot.Length < 2)
            {
                pairSpan = new SnapshotSpan();
                return false;
            }

            // A placeholder value. Callers read pairSpan only when the method returns true.
            pairSpan = new SnapshotSpan(startPoint.Snapshot, 1, 1);
            ITextSnapshotLine line = startPoint.GetContainingLine();
            string lineText = line.GetText();
            int lineNumber = line.LineNumber;

            // Scanning starts one character past the opening character, measured within its line.
            int offset = startPoint.Position - line.Start.Position + 1;
            int endLine = startPoint.Snapshot.LineCount - 1;
            if (maxLines > 0)
                endLine = Math.Min(endLine, lineNumber + maxLines);

            // Counts nested opening characters of the same kind that are still waiting for their
            // close.
            int stack = 0;
            while (true)
            {
                while (offset < line.Length)
                {
                    char currentCharacter = lineText[offset];
                    char nextChar = (offset < line.Length - 1) ? lineText[offset + 1] : '\0';

                    // A doubled apostrophe is stepped over as one unit before any literal check.
                    if (currentCharacter == '\'' && nextChar == '\'') // ''
                        offset += 2;
                    else
                    {
                        // At a recorded apostrophe other than the last one, the scan jumps to the
                        // next recorded apostrophe and then steps one past it. With apostrophes at
                        // 10 and 15 on a line starting at 0, offset 10 becomes 16.
                        int index = apostrophs.IndexOf(line.Start.Position + offset);
                        if (index > -1 && index < apostrophs.Count - 1)
                        {
                            offset += (apostrophs[index + 1] - apostrophs[index]); //move to next apostroph
                        }
                        else if (currentCharacter == close)
                        {
                            if (stack > 0)
                                stack--;
                            else
                            {
                                pairSpan = new SnapshotSpan(startPoint.Snapshot, line.Start + offset, 1);
                                return true;
                            }
                        }
                        else if (currentCharacter == open) // nesting of the same char
                            stack++;

                        offset++;
                    }
                }

                // Moves on to the next line from its first character. The method returns false
                // once the line limit is passed without a match.
                if (++lineNumber > endLine)
                    break;
                line = line.Snapshot.GetLineFromLineNumber(lineNumber);
                lineText = line.GetText();
                offset = 0;
            }

            return false;
        }

        /// <summary>
        /// Find the matching open char for a given close char
        /// </summary>
        private static bool FindMatchingOpenChar(List<int> apostrophs, SnapshotPoint startPoint, char open, char close, int maxLines, out SnapshotSpan pairSpan)
        {
            // At position 0 there is no text before the closing character to search.
            if (startPoint.Snapshot.Length < 2 || startPoint == 0)
            {
                pairSpan = new SnapshotSpan();
                return false;
            }

            pairSpan = new SnapshotSpan(startPoint, startPoint);

            ITextSnapshotLine line = startPoint.GetContainingLine();
            int lineNumber = line.LineNumber;
            // Starts one character left of the closing character. If that character begins its
            // line, the scan starts at the end of the previous line, which exists because position
            // 0 was rejected above.
            int offset = startPoint - line.Start - 1; //move the offset to the character before this one
            if (offset < 0)
            {
                line = line.Snapshot.GetLineFromLineNumber(--lineNumber);
                offset = line.Length - 1;
            }


            string lineText = line.GetText();

            int endLine = 0;
            if (maxLines > 0)
                endLine = Math.Max(endLine, lineNumber - maxLines);

            int stack = 0;
            while (true)
            {
                while (offset >= 0)
                {
                    char currentCharacter = lineText[offset];
                    char prevChar = offset > 0 ? lineText[offset - 1] : '\0';

                    if (currentCharacter == '\'' && prevChar == '\'') // ''
                        offset -= 2;
                    else
                    {
                        // Any recorded apostrophe except the first jumps back to the one before
                        // it, then steps one further. With apostrophes at 3 and 8, offset 8
                        // becomes 2.
                        int index = apostrophs.IndexOf(line.Start.Position + offset);
                        if (index >= 1)
                        {
                            offset -= (apostrophs[index] - apostrophs[index - 1]); //move to prev apostroph
                        }
                        else if (currentCharacter == open)
                        {
                            if (stack > 0)
                                stack--;
                            else
                            {
                                pairSpan = new SnapshotSpan(line.Start + offset, 1);
                                return true;
                            }
                        }
                        else if (currentCharacter == close) // nesting of the same char
                            stack++;

                        offset--;
                    }
                }

                // Continues from the last character of the previous line until the line limit is
                // passed.
                if (--lineNumber < endLine)
                    break;

                line = line.Snapshot.GetLineFromLineNumber(lineNumber);
                lineText = line.GetText();
                offset = line.Length - 1;
            }

            return false;
        }
    }

    /// <summary>
    /// Creates a brace-matching tagger for each Magic Expression view that requests marker tags.
    /// </summary>
    [Export(typeof(IViewTaggerProvider))]
    [ContentType("Magic Expression")]
    [TagType(typeof(TextMarkerTag))]
    internal class BraceMatchingTaggerProvider : IViewTaggerProvider
    {
        public ITagger<T> CreateTagger<T>(ITextView textView, ITextBuffer buffer) where T : ITag
        {
            if (textView == null)
                return null;

            //provide highlighting only on the top-level buffer
            if (textView.TextBuffer != buffer)
                return null;

            // The as cast yields null when the requested tag type is not TextMarkerTag.
            return new BraceMatchingTagger(textView, buffer) as ITagger<T>;
        }
    }
}
