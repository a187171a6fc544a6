/*
 * Gives display indices to hierarchy items inside a component. When a collection of exposed items
 * is given, an item's index is its position in that collection, found by its Isn, plus the start
 * index; otherwise the base selective strategy numbers the items.
 */
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Utils
{
    class ComponentDisplayIndexingStrategy : Common.ViewModel.SelectiveIndexingStrategy
    {
        private DataElementCollection exposedItemsInComponent;

        public ComponentDisplayIndexingStrategy(int startIndex, DataElementCollection exposedItemsInComponent) :
            base(startIndex, item => item.Data == null || item.IsHeader)
        {
            this.exposedItemsInComponent = exposedItemsInComponent;
        }

        public override int GetNextIndex(Common.ViewModel.HierarchyItemView item)
        {
            if (exposedItemsInComponent != null)
            {
                // For example, a start index of 10 and an item at position 3 of the exposed
                // collection give index 13.
                return this.startIndex + exposedItemsInComponent.Isn2Idx(((ITableElement)item.Data).Isn);
            }

            return base.GetNextIndex(item);
        }
    }
}
