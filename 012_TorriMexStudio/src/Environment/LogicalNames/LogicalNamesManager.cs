/*
 * Table manager for the environment's logical names that shares the collection loaded by the
 * logical name table rather than opening its own. Grouping is switched off: every item reports
 * group Isn 0 and none is a group item. Edits reach the engine only through CommitChanges, which
 * sends the edited element to the update call with the shared collection's handle.
 */
using System;
using TorriMex.Common.Controls.DataGrid;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Validation;

namespace TorriMex.Studio.Environment.LogicalNames
{
    /// <summary>
    /// Read-only manager over the environment's logical names. Every Can query and
    /// ValidateFieldData accept nothing to change. The list is flat and creates no lines; a commit
    /// writes the item back to the engine.
    /// </summary>
    internal class LogicalNamesManager : MultipleElementManager
    {
        public LogicalNamesManager()
            : base(DllObjectType.LogicalNameObject)
        {
            // Points at the same collection instance that the logical name table holds; no
            // separate Open or InitData is done here.
            dataElementCollection = StudioEnvironment.LogicalNamesCollection.LogicalNamesCollection;
        }

        internal override int GetGroupIsn(ITableElement o)
        {
            return 0;
        }

        internal override bool IsGroupItem(object o)
        {
            return false;
        }

        internal override ITableElement CreateGroupHeaderLine(InsertLocation insertLocation, ITableElement o)
        {
            return null;
        }

        internal override ITableElement CreateLine(InsertLocation insertLocation, ITableElement o)
        {
            return null;
        }

        internal override bool CanCreateLine(ITableElement CurrentItem)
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

        internal override bool CanCreateHeaderLine(ITableElement CurrentItem)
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

        internal override bool ValidateFieldData(ITableElement item, string fieldIndex, object newValue, out string errorMessage)
        {
            // Accepts any value with an empty message, so no field edit is rejected at this point.
            errorMessage = string.Empty;
            return true;
        }

        internal override Type ElementType
        {
            // The grid element type is LogicalNameItem, matching the factory used by the logical
            // name table.
            get { return typeof(LogicalNameItem); }
        }

        public override void CommitChanges(object currentEdit)
        {
            // A currentEdit that is not an IDataElement reaches UpdateElement as null because of
            // the as cast.
            UpdateElement(DataElementCollection.Handle, currentEdit as IDataElement);
        }
    }


}
