/*
 * Item manager over an existing collection of APGLink elements. It allows every edit and accepts
 * every field value, never runs the checker, and does nothing on commit.
 */
using System;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.GenerateProgram
{
    class LinksSelectionManager : MultipleElementManager
    {
        /// <summary>
        /// The base gets DllObjectType.None, and the given collection reference is used as the
        /// managed collection.
        /// </summary>
        public LinksSelectionManager(DataElementCollection linksList) : base(DllObjectType.None)
        {
            dataElementCollection = linksList;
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
            errorMessage = "";
            return true;
        }

        internal override Type ElementType
        {
            get { return typeof(APGLink); }
        }

        public override void CommitChanges(object currentEdit)
        {
            
        }
    }
}
