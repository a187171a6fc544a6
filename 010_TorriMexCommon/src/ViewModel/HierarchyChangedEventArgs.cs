/*
 * Immutable event data for a change in a hierarchy of HierarchyItemView items. It carries the
 * collection action, the item the change is reported against and the index of the changed item,
 * all fixed at construction.
 */
namespace TorriMex.Common.ViewModel
{
    using System;
    using System.Collections.Specialized;

    /// <summary>
    /// item changed event args for <see cref="IItemsHierarchyBuilder"/>
    /// </summary>
    public class HierarchyChangedEventArgs : EventArgs
    {
        public HierarchyChangedEventArgs(NotifyCollectionChangedAction action, HierarchyItemView referenceItem, int changedItemIndex)
        {
            this.Action = action;
            this.ReferenceItem = referenceItem;
            this.ChangedItemIndex = changedItemIndex;
        }

        public NotifyCollectionChangedAction Action { get; private set; }
        public HierarchyItemView ReferenceItem { get; private set; }
        public int ChangedItemIndex { get; private set; }
    }
}
