namespace TorriMex.Common.ViewModel
{
    using System.Collections.Specialized;

    /// <summary>
    /// Hierarchy changing event args
    /// </summary>
    public class HierarchyChangingEventArgs : CollectionChangingEventArgs
    {
        public HierarchyChangingEventArgs(NotifyCollectionChangedAction action, HierarchyItemView changedItem)
            : base(action, changedItem)
        {
            // The default is true, so a handler must clear it explicitly to keep the subtree.
            this.RemoveChildItems = true;
        }

        /// <summary>
        /// Hides the base property with a typed cast. The constructor only accepts a
        /// HierarchyItemView, so the cast cannot fail.
        /// </summary>
        public new HierarchyItemView ChangedItem
        {
            get
            {
                return (HierarchyItemView)base.ChangedItem;
            }
        }

        public bool RemoveChildItems { get; set; }
    }
}
