using log4net;
using System;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;
namespace TorriMex.Studio.Environment
{
    /// <summary>
    /// manager that manages print attribute selection
    /// </summary>
    public class PrintAttributeSelectionManager : MultipleElementManager
    {
        /// <summary>
        /// initializes the dataItTable
        /// </summary>
        public PrintAttributeSelectionManager():base(DllObjectType.PrintAttributeObject)
        {
            // Each loaded row gets its own PrintAttributeItem from this factory.
            dataElementCollection = new DataElementCollection(delegate { return new PrintAttributeItem(); }, Log);
            // we can open here before we know the datamanager since there is no possibilety of adding items
            dataElementCollection.Open(0, 1, DllObjectType.PrintAttributeObject);
            // Rows are loaded once, at construction. Nothing in this class reloads them.
            dataElementCollection.InitData();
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
            // The print attribute table is flat, with no group items.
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
            // No row can be deleted, so the row count stays what InitData loaded.
            return false;
        }

        /// <summary>
        /// whether it is possible to create an entry - with insert location - for the current user type
        /// </summary>
        /// <param name="CurrentItem">the entry to create and entry after.</param>
        /// <returns>true if the entry can be created. else false</returns>
        internal override Boolean CanCreateLineBefore(ITableElement CurrentItem)
        {
            // Nothing can be inserted before an existing row either.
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
            // Items cannot be edited, which is why every field passes validation unchecked.
            return false;
        }

        /// <summary>
        /// handles the activation of the checker of this misc type.
        /// </summary>
        /// <param name="CurrentItem">the entry to execute.</param>
        /// <returns>true if successful. else false.</returns>
        internal override Boolean CanExecuteChecker(ITableElement CurrentItem)
        {
            // There is no checker for print attributes.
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
            // Must match the type the factory in the constructor creates.
            get { return typeof(PrintAttributeItem); }
        }
        #endregion
    }
}
