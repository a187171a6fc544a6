/*
 * Selects the task line whose Break ISN matches a given number and makes it the current item of
 * the presenter's view model.
 */
using System;
using System.Windows;
using System.Linq;
using TorriMex.Studio.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Common.ViewModel;

namespace TorriMex.Studio.Navigation
{
    public class FindTaskLineByHandlerISN : IItemLookupStrategy
    {
        private readonly int itemIsn;

        public FindTaskLineByHandlerISN(int itemIsn)
        { 
            this.itemIsn = itemIsn; 
        }

        public bool SelectItem(ItemsPresenter presenter, ref object selectedItem)
        {
            var dataElementsViewModel = presenter.DataContext as IMultipleElementManagerViewModel;
            // Every item must be a TaskLine with a non-null Break, or the cast or the member
            // access throws. Only the first match is used.
            var task = dataElementsViewModel.MultipleElementManager.DataElementCollection.Items.Where(x => ((TaskLine)x).Break.Isn == this.itemIsn).FirstOrDefault();
            if (task == null)
            {
                // This class does not override ToString, so the message shows the type name rather
                // than the ISN.
                throw new OperationCanceledException("Failed locating item by " + this + " on " + presenter);
            }

            dataElementsViewModel.MoveCurrentTo(task);
            selectedItem = dataElementsViewModel.CurrentItem;
            return selectedItem != null;
        }
    }
}
