/*
 * Read-only MultipleElementManager behind the mobile device pick list. Every Can... check returns
 * false and no item is a group item. Field validation accepts any value, and ElementType reports
 * MobileDeviceItem. The constructor takes the already loaded item collection from
 * StudioEnvironment.MobileDeviceItemCollection, the same source the presenter searches by name. As
 * a result, the item it selects is one of the rows this manager lists.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using System;

namespace TorriMex.Studio.Program.MobilePreview
{
    class MobileDeviceSelectionManager : MultipleElementManager
    {
        public MobileDeviceSelectionManager()
            : base(DllObjectType.EnvMobileDeviceItemObject)
        {
            // Reuses the existing collection instead of opening a new one, so no second native
            // open or load happens for the picker.
            dataElementCollection = StudioEnvironment.MobileDeviceItemCollection.MobileDeviceItemsCollection;
        }

        #region Overriden methods

        #region Group methods

        internal override int GetGroupIsn(ITableElement o)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// No grouping is used, so every device is a plain line.
        /// </summary>
        internal override bool IsGroupItem(object o)
        {
            return false;
        }

        internal override ITableElement CreateGroupHeaderLine(InsertLocation insertLocation, ITableElement o)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region Line methods

        internal override ITableElement CreateLine(InsertLocation insertLocation, ITableElement o)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Creating, inserting, deleting and editing are refused for every item, which leaves the
        /// grid usable only for picking.
        /// </summary>
        internal override bool CanCreateLine(ITableElement CurrentItem)
        {
            return false;
        }

        internal override bool CanCreateHeaderLine(ITableElement CurrentItem)
        {
            return false;
        }

        internal override bool CanDeleteLine(ITableElement CurrentItem)
        {
            return false;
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
            return false;
        }

        #endregion

        /// <summary>
        /// Returns false for every item.
        /// </summary>
        internal override bool CanExecuteChecker(ITableElement CurrentItem)
        {
            return false;

        }

        /// <summary>
        /// Any value passes with an empty error message. Nothing reaches it through editing anyway,
        /// because CanEditItem is always false.
        /// </summary>
        internal override bool ValidateFieldData(ITableElement item, string fieldIndex, object newValue, out string errorMessage)
        {
            errorMessage = string.Empty;
            return true;
        }

        public override void CommitChanges(object currentEdit)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Tells the base manager that rows are MobileDeviceItem instances.
        /// </summary>
        internal override Type ElementType
        {
            get { return typeof(MobileDeviceItem); }
        }
        #endregion
    }
}
