namespace TorriMex.Common.ViewModel
{
    using System;

    /// <summary>
    /// A CommandIndex every header indexing strategy. Every header starts its sub items from 1
    /// and the root itself doesn't get an index.
    /// </summary>
    public class PerHeaderIndexingStrategy : SelectiveIndexingStrategy
    {
        /// <summary>
        /// Constructs a new header indexing strategy
        /// </summary>
        /// <param name="isHeaderNode">Criteria for header</param>
        public PerHeaderIndexingStrategy(Predicate<HierarchyItemView> isHeaderNode) : base(1, isHeaderNode)
        {
        }

        /// <summary>
        /// Returns the next index according to the strategy
        /// </summary>
        /// <param name="item">Item to calc next index for</param>
        /// <returns>Index for item</returns>
        public override int GetNextIndex(HierarchyItemView item)
        {
            // New header node means restart from start index
            if (this.ExcludeFromIndexing(item))
            {
                // A header restarts the count before it is numbered itself; being excluded it gets
                // 0, and the items after it count from 1 again. E.g. H, a, b, H, c gives 0, 1, 2,
                // 0, 1.
                this.ResetNextIndex();
            }
            return base.GetNextIndex(item);
        }
    }
}
