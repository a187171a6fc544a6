/*
 * Presents the environment's service items as a read-only selection list. The collection comes
 * from StudioEnvironment when the manager is created, and every create, delete, edit and checker
 * query answers false. Committing an edit still passes the edited item to UpdateElement with the
 * collection's handle.
 */
using System;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;

namespace TorriMex.Studio.Program.Logic.Services
{
    internal class ServicesSelectionManager : MultipleElementManager
    {
        public ServicesSelectionManager() : base(DllObjectType.None)
        {
            dataElementCollection = StudioEnvironment.ServiceItemsCollection.ServiceItemCollection;
        }

        internal override Type ElementType
        {
            get
            {
                return typeof(ServiceItem);
            }
        }

        public override void CommitChanges(object currentEdit)
        {
            // currentEdit is cast with as, so an object that isn't an IDataElement reaches
            // UpdateElement as null.
            UpdateElement(DataElementCollection.Handle, currentEdit as IDataElement);
        }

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

        internal override bool CanExecuteChecker(ITableElement CurrentItem)
        {
            return false;
        }

        internal override bool ValidateFieldData(ITableElement item, string fieldIndex, object newValue, out string errorMessage)
        {
            // Field validation accepts any value and reports an empty error message.
            errorMessage = string.Empty;
            return true;
        }
    }
}
