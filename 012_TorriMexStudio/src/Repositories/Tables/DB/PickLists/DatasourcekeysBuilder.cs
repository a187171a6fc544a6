/*
 * Builds a read-only list of one table's keys for a key pick list. Each key becomes a
 * KeySelectionColumns row that carries the key's Isn and comment, plus a description listing the
 * key's name followed by the names of its segment fields. The remaining overrides refuse creating,
 * deleting and editing, and validation accepts any value.
 */
using System;
using System.Linq;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using log4net;

namespace TorriMex.Studio.Repositories.Tables.DB.PickLists
{
    class DatasourcekeysBuilder : MultipleElementManager, IEnumerableHierarchy
    {
        public DatasourcekeysBuilder(DataSourceDBH dbh) : base(DllObjectType.None)
        {
            // The delegate produces blank KeySelectionColumns rows for the collection; Init adds
            // the filled rows directly.
            dataElementCollection = new DataElementCollection(delegate { return new KeySelectionColumns(); }, Log, null);

            Init(dbh);
        }

        /// <summary>
        /// A null dbh leaves the list empty.
        /// </summary>
        private void Init(DataSourceDBH dbh)
        {
            if (dbh != null)
            {
                foreach (Key key in dbh.KeyCollection.Items)
                {
                    KeySelectionColumns item = new KeySelectionColumns();
                    item.KeyDescription = key.Name;
                    item.Comment = key.Comment;
                    // A segment belongs to a key when its HeaderIsn equals the key's Isn. Segments
                    // are taken in the order of the segment collection, and any whose field
                    // reference does not resolve are skipped.
                    foreach (IndexSegColumns segColumn in dbh.IndexSegCollection.Items.Where(seg => seg.HeaderIsn == key.Isn))
                    {
                        if (segColumn.FldReference.HasReferencedElement)
                        {
                            // Example: a key named CustKey with segments on fields Id and Region
                            // gets a description of CustKey, then a newline and a tab before Id,
                            // then another newline and tab before Region. The field is found by
                            // display index and must be a Fld, or the cast throws.
                            item.KeyDescription += "\n\t" + ((Fld)dbh.FldCollection.ByDisplayIndex(segColumn.FldReference.DisplayIndex)).Name;
                        }
                    }
                    // Copying the key's Isn lets a selected row be traced back to its key.
                    item.Isn = key.Isn;
                    dataElementCollection.Items.Add(item);
                }
            }
        }


        #region Abstract members implementation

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
        /// Validation accepts every value and returns an empty message.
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
            get { return typeof(KeySelectionColumns); }
        }

        #endregion
    }

}
