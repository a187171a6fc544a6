using System.Collections;


namespace TorriMex.Common.ViewModel
{
    /// <summary>
    /// Hierarchy enumerator over a flat list.
    /// </summary>
    public class FlatHierarchyEnumerator : IHierarchyTraversingEnumerator
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="source">Source enumerable.</param>
        public FlatHierarchyEnumerator(IEnumerable source)
        {
            // GetChildItems(null) returns this whole source as the top level, and any item returns
            // null, meaning no children. A builder therefore gets a one-level tree under a root
            // whose data is null.
            sourceEnumerable = source;
            sourceEnumerator = sourceEnumerable.GetEnumerator();

            // Reset is called at once, so the source's enumerator must support Reset. C# iterator
            // blocks throw NotSupportedException from Reset.
            Reset();
        }

        /// <summary>
        /// By definition, there's no root item - i.e: all items are at the same level.
        /// </summary>      
        public object RootItem { get { return null; } }

        /// <summary>
        /// Returns the given items (input item) child items.
        /// </summary>
        /// <param name="item">Item to return its child items.</param>
        /// <returns>Child items of the specified item.</returns>
        public IEnumerable GetChildItems(object item) { return (item == null) ? sourceEnumerable : null; }

        /// <summary>
        /// Returns the parent item of a specified item.
        /// </summary>
        /// <param name="item">Item to return its parent item.</param>
        /// <returns>Parent item of the specified item.</returns>
        public object GetParent(object item) { return null; }

        /// <summary>
        /// Returns the currently enumerated item.
        /// </summary>
        public object Current { get { return sourceEnumerator.Current; } }

        /// <summary>
        /// Moves to the next item in the enumeration.
        /// </summary>
        /// <returns>True if element was found, false otherwise.</returns>
        public bool MoveNext() { return sourceEnumerator.MoveNext(); }

        /// <summary>
        /// Resets the enumeration.
        /// </summary>
        public void Reset() { sourceEnumerator.Reset(); }
        
        /// <summary>
        /// Source enumerable.
        /// </summary>
        private IEnumerable sourceEnumerable;

        /// <summary>
        /// Source collection enumerator.
        /// </summary>
        private IEnumerator sourceEnumerator;
    }
}
