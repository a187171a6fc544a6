/*
 * Fills completion sessions for expression buffers from a native autocomplete service. The text
 * from the buffer start to the caret is handed to the native library, which returns a block of
 * items; each becomes a Completion with an icon chosen by image id, and its item type is stored
 * under "itemtype" for the command handler. Items are kept sorted by display text and offered as
 * one completion set. Its applicable span is worked out from the word and punctuation left of the
 * caret.
 */
using Microsoft.VisualStudio.Language.Intellisense;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.BraceCompletion;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Operations;
using Microsoft.VisualStudio.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows.Media;
using Studio.VelriRen.Classification;
using Microsoft.VisualStudio.Text.Tagging;
using Microsoft.VisualStudio.Text.Classification;
using System.Runtime.InteropServices;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Utils;

namespace Studio.VelriRen.Intellisense
{
    internal class ExpressionMethodCompletionSource : ICompletionSource
    {
        /// <summary>
        /// Culture-sensitive, case-sensitive order by display text; as the SortedSet comparer it
        /// also makes items with equal display text count as duplicates, so only the first of them
        /// is kept.
        /// </summary>
        public class ByDisplayString : IComparer<Completion>
        {
            public int Compare(Completion x, Completion y)
            {
                return string.Compare(x.DisplayText, y.DisplayText);
            }
        }

        private ExpressionMethodCompletionSourceProvider m_sourceProvider;
        private ITextBuffer m_textBuffer;
        private bool m_isDisposed;

        public ExpressionMethodCompletionSource(ExpressionMethodCompletionSourceProvider sourceProvider, ITextBuffer textBuffer)
        {
            m_sourceProvider = sourceProvider;
            m_textBuffer = textBuffer;
        }

        void ICompletionSource.AugmentCompletionSession(ICompletionSession session, IList<CompletionSet> completionSets)
        {
            if (session.IsDismissed)
            {
                return;
            }

            // The request string is allocated natively and freed right after the call; the
            // returned block is freed after the loop.
            IntPtr pString = MarshalObject.MarshalStringUni(m_textBuffer.CurrentSnapshot.GetText().Substring(0, session.TextView.Caret.Position.BufferPosition.Position));
            IntPtr pInfo = IntPtr.Zero;
            StudioDllWrapper.Instance.GetAutoCompletionList(pString, out pInfo);
            MarshalObject.UnmarshalAndFreeUnicode(pString);

            SortedSet<Completion> list = new SortedSet<Completion>(new ByDisplayString());

            // The result block holds a count and a pointer to a contiguous item array; item i is
            // read at Items plus i times the marshalled item size.
            var info = (StudioDllWrapper.AUTOCOMPLETE_INFO)Marshal.PtrToStructure(pInfo, typeof(StudioDllWrapper.AUTOCOMPLETE_INFO));
            for (int i = 0; i < info.Count; i++)
            {
                var item =
                    (StudioDllWrapper.AUTOCOMPLETE_ITEM)Marshal.PtrToStructure(info.Items + i * Marshal.SizeOf(new StudioDllWrapper.AUTOCOMPLETE_ITEM()), typeof(StudioDllWrapper.AUTOCOMPLETE_ITEM));

                // Each item's strings are freed as they are read: display and inserted text as
                // ANSI, the description as Unicode.
                string displayedText = MarshalObject.UnmarshalAndFreeAnsi(item.displayedText);
                string insertedText = MarshalObject.UnmarshalAndFreeAnsi(item.insertedText);

                string description = displayedText;
                description = MarshalObject.UnmarshalAndFreeUnicode(item.description);

                var comp = new Completion(displayedText, insertedText, description, GetImage(item.ImageId), null);
                comp.Properties.AddProperty("itemtype", item.itemType);
                list.Add(comp);
            }

            Marshal.FreeCoTaskMem(pInfo);
            // Shown in the list as Functions; the applicable span decides which typed text the
            // session filters on and replaces on commit.
            completionSets.Add(new ExpressionCompletionSet("Functions", "Functions_s", FindTokenSpanAtPosition(session), list, null));
        }

        /// <summary>
        /// Finds the span a completion replaces, starting from the character just before the caret
        /// so that the word being typed is found. Mostly this is that word, but after a dot it
        /// grows to include the dot: for "a.bc" with the caret at 4, the word "bc" starts at 2,
        /// currentPoint moves from 3 back by 4-2 to 1, and the span is ".bc" at 1 with length 3.
        /// For the listed punctuation pairs it shrinks to one character.
        /// </summary>
        private ITrackingSpan FindTokenSpanAtPosition(ICompletionSession session)
        {
            SnapshotPoint currentPoint = session.TextView.Caret.Position.BufferPosition;
            
            if (currentPoint > 0)
            {
                currentPoint -= 1;
            }

            ITextStructureNavigator navigator = m_sourceProvider.NavigatorService.GetTextStructureNavigator(m_textBuffer);
            TextExtent extent = navigator.GetExtentOfWord(currentPoint);
            SnapshotSpan span;

            string lineText = m_textBuffer.CurrentSnapshot.GetText().Substring(0, session.TextView.Caret.Position.BufferPosition.Position);

            if (extent.Span.Start > 0 && lineText[extent.Span.Start - 1] == '.')
            {
                int difference = lineText.Length - extent.Span.Start;
                currentPoint -= (difference);
                span = new SnapshotSpan(currentPoint, extent.Span.Length + 1);
            }
            else if (extent.Span.Start > 0 && lineText.Substring(extent.Span.Start).Equals("()."))
            {
                // Word start to caret reads "()." here, so only the final dot, just before the
                // caret, is replaced.
                span = new SnapshotSpan(currentPoint, 1);
            }
            else if (extent.Span.Start > 0 && lineText[extent.Span.Start] == ']' && extent.Span.Length == 2 && lineText.Length >= extent.Span.Start + extent.Span.Length && lineText[extent.Span.Start + 1] == '.')
            {
                // Two-character word "]." here: the span is the single character before the caret.
                span = new SnapshotSpan(currentPoint, 1);
            }
            else if (extent.Span.Start > 0 && lineText[extent.Span.Start] == '.' && extent.Span.Length == 2 && m_textBuffer.CurrentSnapshot.GetText()[extent.Span.Start + 1] == ')')
            {
                // Two-character word ".)" here; the ')' is read from the whole buffer because it
                // can lie at or past the caret.
                span = new SnapshotSpan(currentPoint, 1);
            }
            else if (extent.Span.Start > 0 && lineText[extent.Span.Start] == '.' && extent.Span.Length == 2 && m_textBuffer.CurrentSnapshot.GetText()[extent.Span.Start + 1] == '.' && currentPoint == extent.Span.Start)
            {
                // Two-character word ".." that starts right before the caret.
                span = new SnapshotSpan(currentPoint, 1);
            }
            else
            {
                span = extent.Span;
            }

            // EdgeInclusive lets the span grow as the user keeps typing at its end.
            return currentPoint.Snapshot.CreateTrackingSpan(span, SpanTrackingMode.EdgeInclusive);
        }

        /// <summary>
        /// Maps a native image id to a bitmap in the application's Resources folder, loaded through
        /// a pack URI; ids without a case get numeric.png. A new BitmapImage is created for each
        /// completion.
        /// </summary>
        private ImageSource GetImage(int imageId)
        {
            var imageName = "numeric.png";

            switch ((MagicCompletionImageId)imageId)
            {
                case MagicCompletionImageId.AC_FIELD:
                    imageName = "AutoComplete1.png";
                    break;
                case MagicCompletionImageId.AC_VIRTUAL:
                    imageName = "AutoComplete2.png";
                    break;
                case MagicCompletionImageId.AC_STRING:
                    imageName = "AutoComplete3.png";
                    break;
                case MagicCompletionImageId.AC_REAL:
                    imageName = "AutoComplete4.png";
                    break;
                case MagicCompletionImageId.AC_PARAMETER:
                    imageName = "AutoComplete5.png";
                    break;
                case MagicCompletionImageId.AC_GLOBAL:
                    imageName = "AutoComplete6.png";
                    break;
                case MagicCompletionImageId.AC_TABLE:
                    imageName = "AutoComplete7.png";
                    break;
                case MagicCompletionImageId.AC_COLUMN:
                    imageName = "AutoComplete8.png";
                    break;
                case MagicCompletionImageId.AC_BOOLEAN:
                    imageName = "AutoComplete9.png";
                    break;
                case MagicCompletionImageId.AC_ALIAS:
                    imageName = "AutoComplete10.png";
                    break;
                case MagicCompletionImageId.AC_ARRAY:
                    imageName = "AutoComplete11.png";
                    break;
                case MagicCompletionImageId.AC_DATE:
                    imageName = "AutoComplete12.png";
                    break;
                case MagicCompletionImageId.AC_TIME:
                    imageName = "AutoComplete13.png";
                    break;
                case MagicCompletionImageId.AC_ME:
                    imageName = "dotnet_control_small.png";
                    break;
                case MagicCompletionImageId.AC_VARIABLE_LOCATION:
                    imageName = "variable.png";
                    break;
                case MagicCompletionImageId.AC_LITERAL:
                    imageName = "literal.png";
                    break;
            }

            Uri uri = new Uri("pack://application:,,,/Torrimex.Studio;component/Resources/" + imageName);
            return new System.Windows.Media.Imaging.BitmapImage(uri);
        }

        /// <summary>
        /// Only records disposal and suppresses finalization; no other state is released.
        /// </summary>
        public void Dispose()
        {
            if (!m_isDisposed)
            {
                GC.SuppressFinalize(this);

                m_isDisposed = true;
            }
        }
    }
}
