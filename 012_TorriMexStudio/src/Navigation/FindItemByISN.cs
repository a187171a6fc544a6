/*
 * Selects the item with a given ISN in a presenter's view model. For a composite view model it
 * searches the last inner view model, found with GetLastViewModel. A missing item is reported
 * through the native wrapper instead of by throwing.
 */
using TorriMex.Studio.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Project;
using TorriMex.Common.ViewModel;

namespace TorriMex.Studio.Navigation
{
    /// <summary>
    /// Finds the item in given presenter by it's ISN
    /// </summary>
    public class FindItemByISN : IItemLookupStrategy
    {
        private readonly int itemIsn;

        public FindItemByISN(int itemIsn)
        { this.itemIsn = itemIsn; }

        bool IItemLookupStrategy.SelectItem(ItemsPresenter presenter, ref object selectedItem)
        {
            var dataElementsViewModel = presenter.DataContext as IMultipleElementManagerViewModel;
            if (dataElementsViewModel is MultipleElementManagerViewModelComposite)
                dataElementsViewModel = ((MultipleElementManagerViewModelComposite)dataElementsViewModel).GetLastViewModel() as IMultipleElementManagerViewModel;

            var itemToSelect = dataElementsViewModel.MultipleElementManager.GetByIsn(this.itemIsn);
            if (itemToSelect != null)
            {
                // The move goes through the presenter, while selectedItem is read afterwards from
                // the view model.
                presenter.MoveCurrentToItem(itemToSelect);
            }
            else
            {
                StudioDllWrapper.Instance.Hybrid_CRF_Error(1, 0);
            }

            // selectedItem is set even when no item was found. It then holds whatever was current
            // before, while the return value reports false.
            selectedItem = dataElementsViewModel.CurrentItem;
            return itemToSelect != null;
        }

        public override string ToString()
        {
            return "{ISN " + this.itemIsn + "}";
        }
    }
}
