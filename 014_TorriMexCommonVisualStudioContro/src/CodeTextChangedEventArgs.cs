using System.Collections.Generic;
using System.Windows;

namespace TorriMex.Common.VisualStudio.Controls
{
    /// <summary>
    /// Carries the changes of CodeEditor.CodeTextChangedEvent.
    /// </summary>
    public class CodeTextChangedEventArgs : RoutedEventArgs
    {
        public CodeTextChangedEventArgs(RoutedEvent routedEvent, object source, IList<CodeTextChange> changes)
            : base(routedEvent, source)
        {
            this.Changes = changes;
        }

        public IList<CodeTextChange> Changes { get; private set; }
    }
}
