/*
 * Selects an item by its one-based display position, moving the view model's current item there.
 */
using System;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Common.ViewModel;

namespace TorriMex.Studio.Navigation
{
    public class FindItemByDisplayIndex : IItemLookupStrategy
    {
        private readonly int itemIndex;

        /// <summary>
        /// The index is stored zero-based, so FindItemByDisplayIndex(3) moves to position 2 and
        /// ToString shows {DisplayIndex 2}.
        /// </summary>
        public FindItemByDisplayIndex(int displayIndex) 
        { itemIndex = displayIndex - 1; }

        bool IItemLookupStrategy.SelectItem(ItemsPresenter presenter, ref object selectedItem)
        {
            var dataElementsViewModel = presenter.DataContext as IMultipleElementManagerViewModel;
            var currentItem = dataElementsViewModel.MoveCurrentToPosition(itemIndex);
            // A failed move throws OperationCanceledException. A successful move returns true only
            // if CurrentDataItem is not null.
            if (!currentItem)
                throw new OperationCanceledException("Failed locating item by " + this + " on " + presenter);

            selectedItem = dataElementsViewModel.CurrentDataItem;
            return selectedItem != null;
        }

        public override string ToString()
        {
            return "{DisplayIndex " + itemIndex + "}";
        }
    }
}
