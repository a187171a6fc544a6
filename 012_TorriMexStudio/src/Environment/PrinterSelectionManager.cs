using log4net;
using System;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
namespace TorriMex.Studio.Environment
{
    /// <summary>
    /// table of printers in the environment.
    /// </summary>
    class PrinterSelectionManager : MultipleElementManager
    {
        /// <summary>
        /// initializes the dataItTable
        /// </summary>
        public PrinterSelectionManager():base(DllObjectType.PrinterTableObject)
        {
            // Reuses the collection held by StudioEnvironment.PrinterItemCollection instead of
            // opening a table, so this manager and that holder share one set of rows. No Open or
            // InitData runs here.
            dataElementCollection  = StudioEnvironment.PrinterItemCollection.PrinterItemCollection;
        }

        #region implemented abstract members of MultipleElementManager
        /// <summary>
        /// returns the entry that is the header of the given data element. used to verify a group header exists  before updating the
        /// data element collection.
        /// </summary>
        internal override int GetGroupIsn(ITableElement o)
        {
            return 0;
        }

        internal override bool IsGroupItem(Object o)
        {
            // The printer table is flat, with no group items.
            return false;
        }

        /// <summary>
        /// creates a new group in the given line in the datatable.
        /// </summary>
        /// <param name="insertLocation">where to add the new line (all insertion types are not supported by all managers).</param>
        /// <param name="o">the IDataElement item to base the new entry on.</param>
        /// <returns>the new created header, null in case of failure</returns>
        internal override ITableElement CreateGroupHeaderLine(InsertLocation insertLocation, ITableElement o)
        {
            return null;
        }

        /// <summary>
        /// creates a new line in the given line in the datatable.
        /// </summary>
        /// <param name="insertLocation">where to add the new line (all insertion types are not supported by all managers).</param>
        /// <param name="o">the item to add after</param>
        /// <returns>the new created line, null in case of failure</returns>
        internal override ITableElement CreateLine(InsertLocation insertLocation, ITableElement o)
        {
            return null;
        }

        /// <summary>
        /// whether it is possible to create a new entry in the given line for the current user type
        /// </summary>
        /// <param name="CurrentItem">the entry to create and entry after.</param>
        /// <returns>true if the entry can be created. else false</returns>
        internal override Boolean CanCreateLine(ITableElement CurrentItem)
        {
            // Read-only table: no rows can be added.
            return false;
        }

        /// <summary>
        /// whether it is possible to create an entry for a group header on the given line for the current user type
        /// </summary>
        /// <param name="CurrentItem">the entry to create and entry after.</param>
        /// <returns>true if the entry can be created. else false</returns>
        internal override Boolean CanCreateHeaderLine(ITableElement CurrentItem)
        {
            return false;
        }

        /// <summary>
        /// whether it is possible to delete the given entry.
        /// </summary>
        /// <param name="CurrentItem">the entry to delete.</param>
        /// <returns>true if the entry can be deleted. else false.</returns>
        internal override Boolean CanDeleteLine(ITableElement CurrentItem)
        {
            // No printer row can be deleted.
            return false;
        }

        /// <summary>
        /// whether it is possible to create an entry - with insert location - for the current user type
        /// </summary>
        /// <param name="CurrentItem">the entry to create and entry after.</param>
        /// <returns>true if the entry can be created. else false</returns>
        internal override Boolean CanCreateLineBefore(ITableElement CurrentItem)
        {
            // Nothing can be inserted before a row.
            return false;
        }

        /// <summary>
        /// whether it is possible to create an entry for a group header - with insert location - on the given line for the current user type
        /// </summary>
        /// <param name="CurrentItem">the entry to create and entry after.</param>
        /// <returns>true if the entry can be created. else false</returns>
        internal override Boolean CanCreateHeaderLineBefore(ITableElement CurrentItem)
        {
            return false;
        }

        /// <summary>
        /// returns whether the given entry can be edited.
        /// </summary>
        /// <param name="CurrentItem">the entry to edit</param>
        /// <returns>true if the entry can be edited. else false</returns>
        internal override Boolean CanEditItem(ITableElement CurrentItem)
        {
            // Printer rows cannot be edited, which is why validation accepts every value.
            return false;
        }

        /// <summary>
        /// handles the activation of the checker of this misc type.
        /// </summary>
        /// <param name="CurrentItem">the entry to execute.</param>
        /// <returns>true if successful. else false.</returns>
        internal override Boolean CanExecuteChecker(ITableElement CurrentItem)
        {
            // There is no checker for printers.
            return false;
        }

        /// <summary>
        /// check the validity of the input (for example fields cannot stay empty, a password should be doubly inserted...)
        /// </summary>
        /// <param name="item">the item being checked.</param>
        /// <param name="fieldIndex">the field being checked</param>
        /// <param name="newValue">the value of teh field</param>
        /// <param name="errorMessage">in case of error, holds the error reason</param>
        /// <returns>true if the input is valid. else false.</returns>
        internal override Boolean ValidateFieldData(ITableElement item, string fieldIndex, Object newValue, out string errorMessage)
        {
            errorMessage = string.Empty;
            return true;  // all input is valid
        }

        public override void CommitChanges(object currentEdit)
        {
            UpdateElement(DataElementCollection.Handle, currentEdit as IDataElement);
        }

        internal override Type ElementType
        {
            // Must match the PrinterItem type that the shared collection creates.
            get { return typeof(PrinterItem); }
        }
        #endregion
    }
}
