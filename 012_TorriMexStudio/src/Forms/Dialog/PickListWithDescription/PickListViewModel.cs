/*
 * Connects a pick list's element view model to its description view model: whenever the current
 * item changes, the description is rebuilt from the current data item. The subscription goes
 * through WPF's CurrentChangedEventManager, so the source holds only a weak reference to this
 * listener.
 */
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using System;
using System.Windows;
using System.ComponentModel;

namespace TorriMex.Studio.Forms.Dialog.PickListWithDescription
{
    public class PickListViewModel : ObservableObject, IWeakEventListener
    {
        #region Properties
        public IMultipleElementManagerViewModel MultipleElementManagerViewModel { get; set; }       
        public DescriptionViewModel DescriptionViewModel { get; set; }
        #endregion
        #region Ctor
        public PickListViewModel(IMultipleElementManagerViewModel mvem, DescriptionViewModel dvm)
        {
            MultipleElementManagerViewModel = mvem;
            DescriptionViewModel = dvm;
            RegisterEventHandler();
        }
        #endregion

        private void RegisterEventHandler()
        {
            CurrentChangedEventManager.AddListener(MultipleElementManagerViewModel, this);
        }

        /// <summary>
        /// Besides removing the listener, cancels any pending edit and clears the filter on the
        /// element view model.
        /// </summary>
        internal void UnregisterEventHandlers()
        {
            CurrentChangedEventManager.RemoveListener(MultipleElementManagerViewModel, this);
            MultipleElementManagerViewModel.CancelEdit();
            MultipleElementManagerViewModel.Filter = null;
        }

        #region IWeakEventListener Members
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(CurrentChangedEventManager) && sender == MultipleElementManagerViewModel)
            {
                MultipleElementManagerViewModel_CurrentChanged(sender, e);
            }
            // Reports every event as handled, including events from other managers or senders,
            // which are otherwise ignored.
            return true;
        }

        void MultipleElementManagerViewModel_CurrentChanged(object sender, EventArgs e)
        {
            DescriptionViewModel.Update(MultipleElementManagerViewModel.CurrentDataItem);
        }
        #endregion
    }
}
