/*
 * Manages the application color table as an editable list. The constructor opens a
 * DataElementCollection on ApplicationColorTableObject and loads its data, and the overrides
 * decide which grid operations are allowed. Lines can be added or removed only at the end of the
 * list, there are no header lines or group items, every item can be edited and every field value
 * is accepted. Edits are written back through UpdateElement on the collection's handle.
 */
using System;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Environment
{
    public class ColorSelectionManager : MultipleElementManager
    {
        public ColorSelectionManager()
            : base(DllObjectType.None)
        {
            // The factory ignores the marshalled data and the data manager and returns an empty
            // ColorItem.
            dataElementCollection = new DataElementCollection(delegate(IntPtr marshalledData, object dataManager)
            {
                return new ColorItem();
            }, Log);
            // The collection is opened and initialised inside the constructor, so Items can be
            // read as soon as the manager exists.
            dataElementCollection.Open(0, 1, DllObjectType.ApplicationColorTableObject);
            dataElementCollection.InitData();
        }

        public override bool IsDirty { get; set; }

        #region Group Items
        internal override bool IsGroupItem(object o)
        {
            return false;
        }
        #endregion

        internal override ITableElement CreateLine(InsertLocation insertLocation, ITableElement o)
        {
            // The line is created from the given item's Isn, and IsDirty is set only when a line
            // actually comes back.
            ITableElement item = dataElementCollection.CreateLine(o.Isn, 0);
            if (item != null)
            {
                IsDirty = true;
            }
            return item;
        }
        internal override bool CanCreateLine(ITableElement CurrentItem)
        {
            // Allowed only on the item whose Isn equals the item count; with 3 items, only the
            // item with Isn 3 qualifies.
            return ((CurrentItem != null) && (dataElementCollection.Items.Count == CurrentItem.Isn));
        }
        internal override bool CanCreateHeaderLine(ITableElement CurrentItem)
        {
            return false;
        }
        internal override bool CanDeleteLine(ITableElement CurrentItem)
        {
            // Uses the same last-item rule as CanCreateLine and also needs an Isn above 2. With 3
            // items only Isn 3 can be deleted, and with 2 items none can.
            return (CurrentItem != null && (dataElementCollection.Items.Count == CurrentItem.Isn) && (CurrentItem.Isn > 2));
        }
        internal override bool CanCreateLineBefore(ITableElement CurrentItem)
        {
            return false;
        }
        internal override bool CanCreateHeaderLineBefore(ITableElement CurrentItem)
        {
            return false;
        }
        internal override bool CanEditItem(ITableElement CurrentItem)
        {
            return true;
        }
        internal override bool CanExecuteChecker(ITableElement CurrentItem)
        {
            return false;
        }
        internal override bool ValidateFieldData(ITableElement item, string fieldIndex, object newValue, out string errorMessage)
        {
            errorMessage = string.Empty;
            return true;
        }

        public override void CommitChanges(object currentEdit)
        {
            this.UpdateElement(this.DataElementCollection.Handle, currentEdit as IDataElement);
        }

        internal override Type ElementType
        {
            get { return typeof(ColorItem); }
        }

        private const int MAX_APPL_COLORS_CNT = 2;
    }
}
