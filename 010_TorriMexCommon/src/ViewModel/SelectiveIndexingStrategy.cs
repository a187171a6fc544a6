namespace TorriMex.Common.ViewModel
{
    using System;

    /// <summary>
    /// An indexing strategy that let you specify exactly which items should be indexed - which further
    /// allows incremental indexing
    /// </summary>
    public class SelectiveIndexingStrategy : IIndexingStrategy
    {
        protected int startIndex;
        /// <summary>
        /// Starts at 0 rather than startIndex, so Reset has to run before the first GetNextIndex
        /// for numbering to begin at startIndex.
        /// </summary>
        private int nextIndex = 0;

        /// <summary>
        /// Criteria that indicates which items should not have a display index
        /// </summary>
        protected Predicate<HierarchyItemView> ExcludeFromIndexing { get; private set; }

        /// <summary>
        /// Constructs a new indexing strategy based on the specified rules
        /// </summary>
        /// <param name="startIndex">Start index</param>
        /// <param name="excludeFromIndexingRule">Exclusion rule - items that match this rule, will not have a display index. All others will count</param>
        public SelectiveIndexingStrategy(int startIndex, Predicate<HierarchyItemView> excludeFromIndexingRule)
        {
            this.startIndex = startIndex;
            this.ExcludeFromIndexing = excludeFromIndexingRule;
        }

        #region Protected methods

        /// <summary>
        /// Resets the next index to start from
        /// </summary>
        protected void ResetNextIndex()
        {
            this.nextIndex = startIndex;
        }

        #endregion

        #region IIndexingStrategy Members
        
        /// <summary>
        /// Gets next display index for a particular item
        /// </summary>
        /// <param name="item">Item to get index for</param>
        /// <returns>Next index for item</returns>
        public virtual int GetNextIndex(HierarchyItemView item)
        {
            // Excluded items get 0 and do not advance the counter; with a start of 1, 0 marks an
            // unindexed item.
            var ind = 0;

            if (!this.ExcludeFromIndexing(item))
            {
                // Returns the current value and then advances it; with a start of 1, three items
                // get 1, 2, 3.
                ind = this.nextIndex++;
            }
            return ind;
        }

        /// <summary>
        /// Resets the strategy (called once before building a new display indexes)
        /// </summary>
        public virtual void Reset()
        {
            // Virtual so derived strategies can clear extra state; overrides should still call
            // this so the counter restarts.
            ResetNextIndex();
        }

        #endregion
    }
}
