using Microsoft.VisualStudio.TextManager.Interop;

namespace TorriMex.Common.VisualStudio.Controls
{
    /// <summary>
    /// One change of a code editor's text, as the text buffer reported it.
    /// </summary>
    public class CodeTextChange
    {
        public CodeTextChange(TextLineChange change)
        {
            this.OldEndIndex = change.iOldEndIndex;
            this.NewEndIndex = change.iNewEndIndex;
        }

        /// <summary>
        /// Column where the changed text ended before the change.
        /// </summary>
        public int OldEndIndex { get; private set; }

        /// <summary>
        /// Column where the changed text ends after the change.
        /// </summary>
        public int NewEndIndex { get; private set; }
    }
}
