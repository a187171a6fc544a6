using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Project;
using TorriMex.Studio.Validation;

namespace TorriMex.Studio.Repositories.Tables.DB.Keys
{
    /// <summary>
    /// DbIndexItemHierarchyBuilder class to build a hierarchy of HeaderItems and leaf items for a DbIndex Repository.
    /// Implements specific indexing behavior of the DbIndex Repository
    /// </summary>
    internal class DbIndexItemHierarchyBuilder : IndexedItemsHierarchyBuilderBase
    {
        // Constructor that takes an DbIndexManager.
        public DbIndexItemHierarchyBuilder(DbIndexManager dbIndexManager) : base(dbIndexManager, null, new PerHeaderIndexingStrategy(item => item.Data is Key)){}
        #region overridden methods from the base class

        /// <summary>
        /// Children come from the enumerator, so keys hold their matching segments and segments
        /// hold nothing.
        /// </summary>
        protected override System.Collections.IEnumerable GetChildItems(object parentItem)
        {
            return Enumerator.GetChildItems(parentItem);
        }

        protected override HierarchyItemView CreateHierarchyItem(object item)
        {
            // Every row can be validated. The predicate marks keys, which are the header rows,
            // apart from segment leaves.
            return new ValidatableItemView(item, (x => x is Key));
        }
        #endregion
    }//class
}
