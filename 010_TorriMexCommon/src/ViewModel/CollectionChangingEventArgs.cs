/*
 * Event data raised before a collection change. It carries the pending action and the affected
 * item, and Cancel starts as false so handlers can set it.
 */
namespace TorriMex.Common.ViewModel
{
    using System.Collections.Specialized;
    using System.ComponentModel;

    /// <summary>
    /// Collection changing event args
    /// </summary>
    public class CollectionChangingEventArgs : CancelEventArgs
    {
        public CollectionChangingEventArgs(NotifyCollectionChangedAction action, object changedItem)
            : base(false)
        {
            this.Action = action;
            this.ChangedItem = changedItem;
        }

        public NotifyCollectionChangedAction Action { get; private set; }
        public object ChangedItem { get; private set; }
    }
}
