/*
 * Supplies a read-only list of environment databases for the database pick list. The constructor
 * creates a managed collection and copies into it each studio-environment database for which
 * IsApplicable(filter) is true, keeping the environment's order. The overrides then refuse every
 * create, delete, edit and checker action, so the grid can only be browsed and selected from.
 */
using System.Reflection;
using log4net;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using com.torrimex.util;

namespace TorriMex.Studio.Repositories.Tables.DB.PickLists
{
    class DatabaseSelectionManager : MultipleElementManager
    {
        /// <summary>
        /// Logger handed to the managed collection.
        /// </summary>
        static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public DatabaseSelectionManager(DatabaseFilters filter)
            : base(DllObjectType.None)
        {
            dataElementCollection = new DataElementCollectionManaged(log);
            FillCollection(filter);
        }

        /// <summary>
        /// Databases that fail the filter are left out; an empty environment, or a filter that
        /// matches nothing, gives an empty list.
        /// </summary>
        private void FillCollection(DatabaseFilters filter)
        {
            foreach (EnvironmentDatabase item in StudioEnvironment.EnvironmentDatabaseCollection.EnvironmentDatabaseCollection.Items)
            {
                if (item.IsApplicable(filter))
                {
                    dataElementCollection.Items.Add(item);
                }
            }
        }

        public override void CommitChanges(object currentEdit)
        {
            throw new System.NotImplementedException();
        }

        #region Abstract members implementation

        internal override System.Type ElementType
        {
            get { return typeof(EnvironmentDatabase); }
        }
        /// <summary>
        /// Every Can check in this region returns false, which keeps the list read-only whatever
        /// row is current.
        /// </summary>
        internal override bool CanCreateHeaderLine(ITableElement CurrentItem)
        {
            return false;
        }

        internal override bool CanCreateHeaderLineBefore(ITableElement CurrentItem)
        {
            return false;
        }

        internal override bool CanCreateLine(ITableElement CurrentItem)
        {
            return false;
        }

        internal override bool CanCreateLineBefore(ITableElement CurrentItem)
        {
            return false;
        }

        internal override bool CanDeleteLine(ITableElement CurrentItem)
        {
            return false;
        }

        internal override bool CanEditItem(ITableElement CurrentItem)
        {
            return false;
        }

        /// <summary>
        /// Returns null instead of an element, in line with the refusals above.
        /// </summary>
        internal override ITableElement CreateGroupHeaderLine(InsertLocation insertLocation, ITableElement o)
        {
            return null;
        }
        internal override ITableElement CreateLine(InsertLocation insertLocation, ITableElement o)
        {
            return null;
        }

        internal override int GetGroupIsn(ITableElement o)
        {
            throw new System.NotImplementedException();
        }

        internal override bool IsGroupItem(object o)
        {
            return false;
        }

        internal override bool CanExecuteChecker(ITableElement CurrentItem)
        {
            return false;
        }

        internal override bool ValidateFieldData(ITableElement item, string fieldIndex, object newValue, out string errorMessage)
        {
            errorMessage = null;
            throw new System.NotImplementedException();
        }

        
        #endregion
    }
}
