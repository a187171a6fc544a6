using System;
using System.Collections.Specialized;
using System.ComponentModel;

namespace TorriMex.Common.ViewModel
{
    /// <summary>
    /// Defines an ICollectionView which provides hierarchy information for the 
    /// underlying data structure. In addition, it allows several extra manipulations of the 
    /// data which are frequently required when developing tree-based UI controls.
    /// </summary>
    public interface IHierarchyView : ICollectionView, INotifyCollectionChanged
    {
        /// <summary>
        /// Gets a value corresponding to the currently selected data item.
        /// </summary>
        object CurrentDataItem { get; }

        /// <summary>
        /// Called when a parent of the specified item is expanded.
        /// Should be called when a parent of a specified node is expanded to ensure the node and all it's parents are visible. 
        /// This is usually required when implementing "SelectNode" functions.
        /// </summary>
        /// <param name="item"></param>
        void EnsureVisibility(object item);

        /// <summary>
        /// Raised when an item is about to be expanded.
        /// </summary>
        event EventHandler<ItemExpansionChangedEventArgs> ItemExpanding;

        /// <summary>
        /// Raised when an item expanded.
        /// </summary>
        event EventHandler<ItemExpansionChangedEventArgs> ItemExpanded;

        /// <summary>
        /// Raised when an item is about to be collapsed.
        /// </summary>
        event EventHandler<ItemExpansionChangedEventArgs> ItemCollapsing;

        /// <summary>
        /// Raised when an item collapsed.
        /// </summary>
        event EventHandler<ItemExpansionChangedEventArgs> ItemCollapsed;

        /// <summary>
        /// Raised when the structure of the hierarchy is changed.
        /// </summary>
        event EventHandler<HierarchyChangedEventArgs> HierarchyChanged;

        /// <summary>
        /// Sets an item to expanded.
        /// </summary>
        /// <param name="itemToExpand"></param>
        void Expand(object itemToExpand);

        /// <summary>
        /// Sets an item to collapsed.
        /// </summary>
        /// <param name="itemToCollapse"></param>
        void Collapse(object itemToCollapse);

        /// <summary>
        /// Commands
        /// </summary>
        void ExpandCurrentItem();

        /// <summary>
        /// Collapses the current item; counterpart of ExpandCurrentItem.
        /// </summary>
        void CollapseCurrentItem();
    }

    /// <summary>
    /// Not to be confused with IIndexedListView which provides {int this[index]}
    /// </summary>
    public interface IIndexedCollectionView : ICollectionView, INotifyCollectionChanged
    {
        // expose the number of items in the collection regardless the view
        int Count { get; }
        /// <summary>
        /// Position of the item in the whole collection, consistent with Count rather than the
        /// filtered view.
        /// </summary>
        int IndexOf(object item);

        /// <summary>
        /// The overloads narrow the search by start index and by the number of items to examine.
        /// </summary>
        int FindIndex(int startIndex, int count, Predicate<object> match);
        int FindIndex(int startIndex, Predicate<object> match);
        int FindIndex(Predicate<object> match);
        /// <summary>
        /// Searches from the end of the collection toward the start.
        /// </summary>
        int FindLastIndex(Predicate<object> match);
    }
}
