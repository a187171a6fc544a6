using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;

namespace TorriMex.Studio.Repositories.Tables.DB.ForeignKeys
{
    /// <summary>
    /// The foreign keys of a table as group rows, each followed by its segment rows.
    /// </summary>
    internal class DbForKeyViewModel : MultipleElementManagerViewModel
    {
        public DbForKeyViewModel(MultipleElementManager mem)
            : base(mem, new DbForKeyItemHierarchyBuilder((mem as DbForKeyManager)))
        {
            base.IsGroupPredicate = (x) => x is ForeignKey;
            ((DbForKeyManager)MultipleElementManager).ForKeyCollection.PropertyValueChanged += MultipleElementManagerOnHandlePropertyChanged;
        }

        protected override HierarchyItemView FindHierarchyItemByData(object itemData)
        {
            // Table elements are found by equality with the item data, as in the index view.
            if (itemData is ITableElement)
                return FindFirst((object item) => itemData.Equals(item));

            return base.FindHierarchyItemByData(itemData);
        }

        public override bool CanEditItem(object item)
        {
            return MultipleElementManager.CanEditItem(item as ITableElement);
        }

        protected override void UnregisterCollectionEventHandlers()
        {
            base.UnregisterCollectionEventHandlers();
            ((DbForKeyManager)MultipleElementManager).ForKeyCollection.PropertyValueChanged -= MultipleElementManagerOnHandlePropertyChanged;
        }
    }
}
