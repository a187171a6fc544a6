using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

namespace TorriMex.Common.VisualStudio.Controls
{
    /// <summary>
    /// Reads and scrolls one text view and its buffer, and connects event sinks to them.
    /// </summary>
    public class TextViewHelper
    {
        private const int SB_HORZ = 0;
        private const int SB_VERT = 1;

        private readonly IVsTextView textView;

        public TextViewHelper(IVsTextView textView)
        {
            this.textView = textView;
        }

        public IVsTextLines GetBuffer()
        {
            IVsTextLines lines;
            ErrorHandler.ThrowOnFailure(textView.GetBuffer(out lines));
            return lines;
        }

        public string GetText()
        {
            IVsTextLines lines = GetBuffer();
            int lastLine, lastIndex;
            string text;
            ErrorHandler.ThrowOnFailure(lines.GetLastLineIndex(out lastLine, out lastIndex));
            ErrorHandler.ThrowOnFailure(lines.GetLineText(0, 0, lastLine, lastIndex, out text));
            return text;
        }

        public int GetTextLength()
        {
            int length;
            ErrorHandler.ThrowOnFailure(GetBuffer().GetSize(out length));
            return length;
        }

        public int GetLineCount()
        {
            int count;
            ErrorHandler.ThrowOnFailure(GetBuffer().GetLineCount(out count));
            return count;
        }

        public uint AdviseTextViewEvents(IVsTextViewEvents sink)
        {
            return Advise(textView, typeof(IVsTextViewEvents).GUID, sink);
        }

        public void UnadviseTextViewEvents(uint cookie)
        {
            ConnectionPoint(textView, typeof(IVsTextViewEvents).GUID).Unadvise(cookie);
        }

        public uint AdviseTextLinesEvents(IVsTextLinesEvents sink)
        {
            return Advise(GetBuffer(), typeof(IVsTextLinesEvents).GUID, sink);
        }

        /// <summary>
        /// Scrolls so that the given line is the top one and the given column the leftmost one.
        /// </summary>
        public void ScrollTo(int line, int column)
        {
            textView.SetScrollPosition(SB_VERT, line);
            textView.SetScrollPosition(SB_HORZ, column);
        }

        /// <summary>
        /// The top visible line and the leftmost visible column.
        /// </summary>
        public void GetScrollPosition(out int line, out int column)
        {
            int min, max, visible;
            textView.GetScrollInfo(SB_VERT, out min, out max, out visible, out line);
            textView.GetScrollInfo(SB_HORZ, out min, out max, out visible, out column);
        }

        private static uint Advise(object source, System.Guid eventsGuid, object sink)
        {
            uint cookie;
            ConnectionPoint(source, eventsGuid).Advise(sink, out cookie);
            return cookie;
        }

        private static IConnectionPoint ConnectionPoint(object source, System.Guid eventsGuid)
        {
            IConnectionPoint connectionPoint;
            ((IConnectionPointContainer)source).FindConnectionPoint(ref eventsGuid, out connectionPoint);
            return connectionPoint;
        }
    }
}
