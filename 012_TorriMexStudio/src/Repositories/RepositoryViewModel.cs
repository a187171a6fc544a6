/*
 * Serves as the view model of a repository screen, pairing the repository with a
 * RepositoryItemHierarchyBuilder that uses the given filter. Table elements are found in the
 * hierarchy by equality, and other data falls back to the base lookup. Edit permission is
 * delegated to the element manager.
 */
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using System;

namespace TorriMex.Studio.Repositories
{
    internal class RepositoryViewModel : MultipleElementManagerViewModel
    {
        public RepositoryViewModel(RepositoryBase repository, Predicate<object> filter)
            : base(repository, new RepositoryItemHierarchyBuilder(repository, filter))
        {
        }
        #region Hierarchy management
        protected override HierarchyItemView FindHierarchyItemByData(object itemData)
        {
            if (itemData is ITableElement)
            {
                return FindFirst(item => itemData.Equals(item));
            }
            return base.FindHierarchyItemByData(itemData);
        }
        #endregion

        #region CanXXX methods
        public override bool CanEditItem(object item)
        {
            return MultipleElementManager.CanEditItem(item as ITableElement);
        }
        #endregion
    }
}
