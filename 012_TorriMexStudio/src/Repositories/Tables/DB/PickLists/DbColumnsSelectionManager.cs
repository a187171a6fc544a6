/*
 * Provides a read-only list of one table's fields for a column pick list. Each Fld of the given
 * table is added to the collection as is, in the table's order, and a null table gives an empty
 * list. Every create, delete, edit and checker check returns false, and validation accepts any
 * value with an empty message.
 */
using System;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using log4net;

namespace TorriMex.Studio.Repositories.Tables.DB.PickLists
{
    class DbColumnsSelectionManager : MultipleElementManager, IEnumerableHierarchy
    {
        public DbColumnsSelectionManager(DataSourceDBH dbh) : base(DllObjectType.None)
        {
            // The delegate lets the collection make blank Fld rows; Init fills it with the table's
            // own fields instead.
            dataElementCollection = new DataElementCollection(delegate { return new Fld(); }, Log, null);
            
            Init(dbh);
        }

        private void Init(DataSourceDBH dbh)
        {
            // Without a table, nothing is added.
            if (dbh != null)
            {
                foreach (Fld fld in dbh.FldCollection.Items)
                {
                    dataElementCollection.Items.Add(fld);
                }
            }
        }


        #region implementation of MultipleElementManager


        internal override int GetGroupIsn(ITableElement o)
        {
            throw new NotImplementedException();
        }

        internal override bool IsGroupItem(object o)
        {
            return false;
        }

        internal override ITableElement CreateGroupHeaderLine(InsertLocation insertLocation, ITableElement o)
        {
            throw new NotImplementedException();
        }

        internal override ITableElement CreateLine(InsertLocation insertLocation, ITableElement o)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// These refusals keep the list browse-only, whatever row is current.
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

        internal override bool CanExecuteChecker(ITableElement CurrentItem)
        {
            return false;
        }

        /// <summary>
        /// Always reports the value as valid, since no cell can be edited.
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

        internal override Type ElementType
        {
            get { return typeof(Fld); }
        }

        #endregion
    }

}
