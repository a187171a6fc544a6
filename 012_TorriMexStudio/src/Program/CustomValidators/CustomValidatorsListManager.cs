/*
 * Backs the custom validators grid with a managed collection filled from a CustomValidatorsList,
 * so edits stay on this manager and its items. New lines get Isns counting up from the task's
 * IsnCustomValidators. Inserts and deletes mark both the manager and its task dirty, and
 * CommitChanges does nothing. The last Isn handed out is kept in lastCustomValidatorIsn, and the
 * dialog's commit callback writes it back to the task.
 */
using System;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Navigation;

namespace TorriMex.Studio.Program.CustomValidators
{
    public class CustomValidatorsListManager : TaskMultipleElementManager
    {
        public int lastCustomValidatorIsn { get; set; }

        public CustomValidatorsList CustomValidatorsList { get; set; }

        public CustomValidatorsListManager(CustomValidatorsList sendCustomValidatorsList) : base(sendCustomValidatorsList.Task, DllObjectType.None)
        {
            // New Isns start one above the task's stored counter, so a counter of 5 gives the
            // first new line Isn 6.
            this.lastCustomValidatorIsn = this.Task.TskrData.IsnCustomValidators;

            // A managed collection is used, so no DLL object is opened for these items.
            this.dataElementCollection = new DataElementCollectionManaged(Log);

            if (sendCustomValidatorsList != null)
            {
                this.FillCollection(sendCustomValidatorsList);
            }

            this.CustomValidatorsList = sendCustomValidatorsList;
        }

        protected override NavigationHintBase NavigationHint
        {
            get { return new NavigateToZoomDialogHint(); }
        }

        internal override Type ElementType
        {
            get { return typeof(CustomValidator); }
        }

        internal override bool CanDeleteLine(ITableElement CurrentItem)
        {
            return CurrentItem != null;
        }

        internal override ITableElement CreateLine(InsertLocation insertLocation, ITableElement o)
        {
            CustomValidator item = new CustomValidator(this.Task);
            // Pre-increment: the counter moves first and the new value becomes the item's Isn.
            item.Isn = ++this.lastCustomValidatorIsn;

            int dataGridIndex = 0;
            if (insertLocation == InsertLocation.BeforeCurrentItem)
            {
                // An insert before the current item takes the display index one above the current
                // item's index, clamped at 0; any other insert takes the current item's index. For
                // a current item at index 3, that gives 2 before and 3 otherwise.
                dataGridIndex = Math.Max(this.dataElementCollection.DisplayIdxByItem(o) - 1, 0);
            }
            else
            {
                dataGridIndex = this.dataElementCollection.DisplayIdxByItem(o);
            }

            this.dataElementCollection.InsertItem(dataGridIndex, item);

            this.RegisterLineEventHandlers(item);
            this.Task.IsDirty = this.IsDirty = true;

            return item;
        }

        internal override StudioDllWrapper.MESSAGE_CODE DeleteLine(ITableElement element, object operationArgs)
        {
            // Removal goes by Isn and element inside the managed collection, and success is always
            // reported.
            this.dataElementCollection.RemoveItem(element.Isn, element);
            this.Task.IsDirty = this.IsDirty = true;

            return StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS;
        }

        internal override bool CanEditItem(ITableElement CurrentItem)
        {
            return true;
        }
        
        private void FillCollection(CustomValidatorsList sendCustomValidatorsList)
        {
            foreach (ITableElement customValidator in sendCustomValidatorsList.GetCustomValidatorsList())
            {
                // Items are added straight to Items rather than through InsertItem. Each one gets
                // line event handlers, which the presenter's UnRegisterEventhandlers removes
                // later.
                this.dataElementCollection.Items.Add(customValidator);
                this.RegisterLineEventHandlers(customValidator);
            }
        }

        /// <summary>
        /// Nothing is written here. The dialog's SelectedItem builds the resulting list from this
        /// manager's items, and its commit callback stores the Isn counter.
        /// </summary>
        public override void CommitChanges(object currentEdit)
        {
        }
    }
}
