/*
 * Builds the tree of item views for the expressions held by a MultipleElementManager. The filter
 * accepts every item, each item becomes an ExpressionItemView, and child items come from
 * Enumerator.GetChildItems.
 */
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Expressions;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace Studio.VSIntegration.Expressions
{
    internal class ExpressionHierarchyBuilder : IndexedItemsHierarchyBuilderBase
    {

        MultipleElementManager expressionManager;

        /// <summary>
        /// The manager must be an ExpressionsManager, because ExpressionItemView casts it to that
        /// type. The indexing strategy's predicate selects item views whose Data is null.
        /// </summary>
        public ExpressionHierarchyBuilder(MultipleElementManager expressionManager)
            : base(expressionManager,
            (o) => true,
            new SelectiveIndexingStrategy(1, iv => iv.Data == null)
          )
        {
            this.expressionManager = expressionManager;
        }

        protected override HierarchyItemView CreateHierarchyItem(object item)
        {
            // Each item must be an Expression, or the cast throws.
            return new ExpressionItemView((Expression)item, expressionManager);
        }

        protected override IEnumerable GetChildItems(object parentItem)
        {
            return Enumerator.GetChildItems(parentItem);
        }
    }
}
