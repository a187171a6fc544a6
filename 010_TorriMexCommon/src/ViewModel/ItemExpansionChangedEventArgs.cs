namespace TorriMex.Common.ViewModel
{
    using System;

    /// <summary>
    /// Event args when an item's expansion state is changed
    /// </summary>
    public class ItemExpansionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// changedItem must not be null; Data is read once here, so a later change to the view's
        /// Data is not reflected in Item.
        /// </summary>
        public ItemExpansionChangedEventArgs(HierarchyItemView changedItem)
        {
            this.ItemView = changedItem;
            this.Item = changedItem.Data;
        }

        /// <summary>
        /// Item that has changed
        /// </summary>
        public object Item { get; private set; }

        /// <summary>
        /// Gets/sets the event is item expanded.
        /// </summary>
        public bool IsExpanding;

        /// <summary>
        /// Item view representing the changed item
        /// </summary>
        public HierarchyItemView ItemView { get; private set; }
    }
}
