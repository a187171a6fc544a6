/*
 * Builds the hierarchy that a validating grid shows. Each source item is wrapped in a
 * ValidatableItemView so validation calls reach the data, and children come from the base
 * Enumerator. The constructors chain down to the three-argument form, which supplies the default
 * indexing strategy when none is given.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TorriMex.Common.ViewModel;

namespace TorriMex.Studio.Validation
{
    partial class ValidatableHierarchyBuilder : IndexedItemsHierarchyBuilderBase
    {
        #region Constructors
        /// <summary>
        /// Passes explicitly the same strategy that the three-argument constructor would use as its
        /// fallback, so this behaves like passing null.
        /// </summary>
        public ValidatableHierarchyBuilder
        (
              IEnumerableHierarchy sourceCollection, 
              Predicate<object> filter
        ) : this (sourceCollection, filter, new SelectiveIndexingStrategy(1, item => (item.Data == null || item.IsHeader)))
        {
        }

        /// <summary>
        /// Every row is shown and indexed as the default indexing does.
        /// </summary>
        public ValidatableHierarchyBuilder(IEnumerableHierarchy sourceCollection)
            : this(sourceCollection, null)
        {
        }

        /// <summary>
        /// Numbers the rows by the given strategy; without one, as the constructor above.
        /// </summary>
        public ValidatableHierarchyBuilder
        (
              IEnumerableHierarchy sourceCollection,
              Predicate<object> filter,
              IIndexingStrategy indexingStrategy
        ) : base (sourceCollection, filter, indexingStrategy ?? new SelectiveIndexingStrategy(1, item => (item.Data == null || item.IsHeader)))
        {
        }

        #endregion Constructors

        protected override HierarchyItemView CreateHierarchyItem(object item)
        {
            return new ValidatableItemView(item);
        }

        /// <summary>
        /// Children are taken as the base Enumerator reports them, with no filtering here.
        /// </summary>
        protected override IEnumerable GetChildItems(object parentItem)
        {
            return this.Enumerator.GetChildItems(parentItem);
        }
    }
}
