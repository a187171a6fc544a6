/*
 * Builds the foreign key tree view. The base class gets the manager and a per-header indexing
 * strategy that treats items whose Data is a ForeignKey as headers, child lookups go to the base's
 * Enumerator, and each item view is told which items are keys.
 */
using System.Collections;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Validation;
using TorriMex.Studio.DataSource;

namespace TorriMex.Studio.Repositories.Tables.DB.ForeignKeys
{
    internal class DbForKeyItemHierarchyBuilder : IndexedItemsHierarchyBuilderBase
    {
        public DbForKeyItemHierarchyBuilder(DbForKeyManager dbForKeyManager)
            : base(dbForKeyManager, null, new PerHeaderIndexingStrategy(item => item.Data is ForeignKey))
        {
        }

        protected override IEnumerable GetChildItems(object parentItem)
        {
            return Enumerator.GetChildItems(parentItem);
        }

        protected override HierarchyItemView CreateHierarchyItem(object item)
        {
            return new ValidatableItemView(item, x => (x) is ForeignKey);
        }
    }
}
