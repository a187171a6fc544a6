using log4net;
using System;
using com.torrimex.controls.utils;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
namespace TorriMex.Studio.Environment
{
    /// <summary>
    /// manager that manages the application's fonts selection for a task/application
    /// </summary>
    public class FontSelectionManager : MultipleElementManager
    {
        /// <summary>
        /// Rows with Isn at or below this count can never be deleted, so the first ten fonts are a
        /// fixed minimum. With 12 fonts only Isn 12 can be deleted; once it is gone Isn 11 becomes
        /// last and deletable, but Isn 10 never does.
        /// </summary>
        private const int MAX_APPL_FONTS_CNT = 10;

        /// <summary>
        /// initializes the dataItTable
        /// </summary>
        public FontSelectionManager():base(DllObjectType.ApplicationFontTableObject)
        {
            // The factory builds a fresh FontItem for every row the collection loads, so rows
            // never share an instance.
            dataElementCollection = new DataElementCollection(delegate { return new FontItem(); }, Log);
            // The table is opened and loaded in the constructor, so the manager holds the current
            // fonts as soon as it exists.
            dataElementCollection.Open(0, 1, DllObjectType.ApplicationFontTableObject);
            // InitData runs after Open so the rows are read from the table just opened.
            dataElementCollection.InitData();
        }

        /// <summary>
        /// the dirty state of the manager
        /// </summary>
        public override bool IsDirty { get; set; }

        #region implemented abstract members of MultipleElementManager
        /// <summary>
        /// returns the entry that is the header of the given data element. used to verify a group header exists  before updating the
        /// data element collection.
        /// </summary>
        internal override int GetGroupIsn(ITableElement o)
        {
            return 0;
        }

        /// <summary>
        /// The font table is flat: no row is a group item, and both header Can* checks refuse
        /// headers.
        /// </summary>
        internal override bool IsGroupItem(object o)
        {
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
            // The new line is placed after o's Isn and insertLocation is ignored. o is
            // dereferenced, so it must not be null; CanCreateLine rejects null before this is
            // reached through it.
            ITableElement item = dataElementCollection.CreateLine(o.Isn, 0);
            if (item != null)
            {
                // The manager is marked dirty only when a line was really created; a null result
                // leaves the state unchanged.
                IsDirty = true;
            }
            return item;
        }

        /// <summary>
        /// whether it is possible to create a new entry in the given line for the current user type
        /// </summary>
        /// <param name="CurrentItem">the entry to create and entry after.</param>
        /// <returns>true if the entry can be created. else false</returns>
        internal override bool CanCreateLine(ITableElement CurrentItem)
        {
            // A line may be added only after the last row, on the rule that Isn is 1-based and
            // contiguous. With 10 fonts, only the row with Isn 10 allows a new line.
            return ((CurrentItem != null) && (dataElementCollection.Items.Count == CurrentItem.Isn));
        }

        /// <summary>
        /// whether it is possible to create an entry for a group header on the given line for the current user type
        /// </summary>
        /// <param name="CurrentItem">the entry to create and entry after.</param>
        /// <returns>true if the entry can be created. else false</returns>
        internal override bool CanCreateHeaderLine(ITableElement CurrentItem)
        {
            return false;
        }

        /// <summary>
        /// whether it is possible to delete the given entry.
        /// </summary>
        /// <param name="CurrentItem">the entry to delete.</param>
        /// <returns>true if the entry can be deleted. else false.</returns>
        internal override bool CanDeleteLine(ITableElement CurrentItem)
        {
            // Only the last row may be deleted, and only above the fixed minimum. With 11 fonts,
            // Isn 11 passes; with 10 fonts nothing can be deleted.
            return ((CurrentItem != null) && ((dataElementCollection.Items.Count == CurrentItem.Isn) && (CurrentItem.Isn > MAX_APPL_FONTS_CNT)));
        }

        /// <summary>
        /// whether it is possible to create an entry - with insert location - for the current user type
        /// </summary>
        /// <param name="CurrentItem">the entry to create and entry after.</param>
        /// <returns>true if the entry can be created. else false</returns>
        internal override bool CanCreateLineBefore(ITableElement CurrentItem)
        {
            // New fonts are only appended after the last row, never inserted before one.
            return false;
        }

        /// <summary>
        /// whether it is possible to create an entry for a group header - with insert location - on the given line for the current user type
        /// </summary>
        /// <param name="CurrentItem">the entry to create and entry after.</param>
        /// <returns>true if the entry can be created. else false</returns>
        internal override bool CanCreateHeaderLineBefore(ITableElement CurrentItem)
        {
            return false;
        }

        /// <summary>
        /// returns whether the given entry can be edited.
        /// </summary>
        /// <param name="CurrentItem">the entry to edit</param>
        /// <returns>true if the entry can be edited. else false</returns>
        internal override bool CanEditItem(ITableElement CurrentItem)
        {
            return true; // all fields can be edited
        }

        /// <summary>
        /// handles the activation of the checker of this misc type.
        /// </summary>
        /// <param name="CurrentItem">the entry to execute.</param>
        /// <returns>true if successful. else false.</returns>
        internal override bool CanExecuteChecker(ITableElement CurrentItem)
        {
            // Fonts have no checker to run.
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
        internal override bool ValidateFieldData(ITableElement item, string fieldIndex, object newValue, out string errorMessage)
        {
            errorMessage = string.Empty;
            return true;  // all input is valid
        }

        public override void CommitChanges(object currentEdit)
        {
            // currentEdit is cast with as, so an object that is not an IDataElement reaches
            // UpdateElement as null.
            UpdateElement(DataElementCollection.Handle, currentEdit as IDataElement);
        }

        internal override Type ElementType
        {
            // Must name the same type the factory in the constructor creates.
            get { return typeof(FontItem); }
        }
        #endregion
    }
}
