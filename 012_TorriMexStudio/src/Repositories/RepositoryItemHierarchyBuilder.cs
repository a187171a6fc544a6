/*
 * Builds the view hierarchy of a repository screen. Child items come from the hierarchy
 * enumerator, and each node is a validatable view that treats folders as groups. The indexing
 * strategy receives 1 together with a predicate that accepts the root (null data) and folders.
 * Inserting or removing a node under a folder keeps that folder's ItemsCount in step, which
 * RepositoryBase.CanDeleteLine relies on.
 */
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Validation;
using System.Collections;

namespace TorriMex.Studio.Repositories
{
    internal class RepositoryItemHierarchyBuilder : IndexedItemsHierarchyBuilderBase
    {
        public RepositoryItemHierarchyBuilder(RepositoryBase repository, System.Predicate<object> filter)
            : base(repository, filter,
                  new SelectiveIndexingStrategy(1, item => (item.Data == null || item.Data is Folder)))
        {
        }

        protected override IEnumerable GetChildItems(object parentItem)
        {
            return Enumerator.GetChildItems(parentItem);
        }

        protected override HierarchyItemView CreateHierarchyItem(object item)
        {
            return new ValidatableItemView(item, x => x is Folder);
        }

        public override HierarchyItemView InsertItem(object newItem, HierarchyItemView parentHierarchyItem, int indexInParent)
        {
            HierarchyItemView ret = base.InsertItem(newItem, parentHierarchyItem, indexInParent);
            // The count changes only after the base insert returns, and only when the parent is a
            // folder; inserting at the root changes no count.
            Folder folder = parentHierarchyItem.Data as Folder;
            if (folder != null)
                folder.ItemAdded();
            return ret;
        }

        public override void RemoveItem(HierarchyItemView removedItem, bool includeChildren)
        {
            // The parent is read before the base removal. Only a folder parent is decremented, and
            // only once per call, even when children are removed too.
            HierarchyItemView parent = removedItem.Parent;
            base.RemoveItem(removedItem, includeChildren);
            Folder folder = parent.Data as Folder;
            if (folder != null)
                folder.ItemRemoved();
        }
    }
}
