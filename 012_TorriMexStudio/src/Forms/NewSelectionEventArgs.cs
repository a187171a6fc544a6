/*
 * Routed event data that pairs a routed event identifier with the list of newly selected items.
 */
using System.Windows;
using System.Collections;

namespace TorriMex.Studio.Forms
{
    public class NewSelectionEventArgs : RoutedEventArgs
    {
        public NewSelectionEventArgs(RoutedEvent id, IList newSelection) : base(id)
        {
            this.NewSelection = newSelection;
        }

        /// <summary>
        /// Assigned only by the constructor, which stores the list as given, null included.
        /// </summary>
        public IList NewSelection { get; private set; }
    }
}
