/*
 * Wraps an existing DataElementCollection as a manager for a task that cannot be changed through
 * the grid. The constructor copies every element into a new managed collection, and the overrides
 * refuse creating, deleting and editing lines. ElementType reports Expression as the element type.
 */
using System;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Program.Expressions;

namespace TorriMex.Studio.Program.InternalEvents
{
    class SelectReadOnlyManagerForCollectionManager : TaskMultipleElementManager
    {
        public SelectReadOnlyManagerForCollectionManager(Task Task, DataElementCollection basicDataElementCollection) : base(Task, DllObjectType.None)
        {
            dataElementCollection = new DataElementCollectionManaged(Log);
            
            // Elements are added one at a time, in the order the source collection enumerates
            // them.
            foreach (DataElement.IDataElement o in basicDataElementCollection)
            {
                dataElementCollection.AddItem(o);
            }
        }

        protected override NavigationHintBase NavigationHint
        {
            get { throw new NotImplementedException(); }
        }

        internal override ITableElement CreateLine(InsertLocation insertLocation, ITableElement o)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// All three edit checks return false regardless of the current item.
        /// </summary>
        internal override bool CanDeleteLine(ITableElement CurrentItem)
        {
            return false;
        }

        internal override bool CanCreateLine(ITableElement CurrentItem)
        {
            return false;
        }

        internal override Type ElementType
        {
            get { return typeof(Expression); }
        }

        public override void CommitChanges(object currentEdit)
        {
            throw new NotImplementedException();
        }

        internal override bool CanEditItem(ITableElement CurrentItem)
        {
            return false;
        }

        private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
