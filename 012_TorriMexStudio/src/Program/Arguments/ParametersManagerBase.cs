/*
 * Base for read-only parameter lists shown beside the arguments. It starts with an empty managed
 * collection of DisplayedVariableItem lines, which subclasses fill or replace. Every create,
 * delete, edit, checker and group query answers false, so the grid offers no editing.
 * CommitChanges does nothing and ValidateFieldData accepts every value.
 */
using System;
using System.Reflection;
using log4net;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Project;
using TorriMex.Studio.Program.Variables;


namespace TorriMex.Studio.Program.Arguments
{
    public abstract class ParametersManagerBase : MultipleElementManager
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ParametersManagerBase()
            :base(DllObjectType.None)
        {
            // Subclasses either add to this empty collection or replace it with another manager's
            // collection.
            dataElementCollection = new DataElementCollectionManaged(Log);
        }

        internal override Type ElementType
        {
            get { return typeof(DisplayedVariableItem); }
        }

        /// <summary>
        /// Editing is refused for every line, matching the disabled ParameterPresenter.
        /// </summary>
        internal override bool CanEditItem(ITableElement CurrentItem)
        {
            return false;
        }

        public override void CommitChanges(Object currentEdit)
        {
        }

        internal override bool CanCreateLine(ITableElement CurrentItem)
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

        internal override ITableElement CreateLine(InsertLocation insertLocation, ITableElement o)
        {
            throw new NotImplementedException();
        }

        internal override ITableElement CreateGroupHeaderLine(InsertLocation insertLocation, ITableElement o)
        {
            throw new NotImplementedException();
        }

        internal override bool CanDeleteLine(ITableElement CurrentItem)
        {
            return false;
        }

        internal override bool CanExecuteChecker(ITableElement CurrentItem)
        {
            return false;
        }

        /// <summary>
        /// No line is ever treated as a group item, so the list is flat.
        /// </summary>
        internal override bool IsGroupItem(object o)
        {
            return false;
        }

        internal override int GetGroupIsn(ITableElement o)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Every value passes and errorMessage is always null.
        /// </summary>
        internal override bool ValidateFieldData(ITableElement item, string fieldIndex, object newValue, out string errorMessage)
        {
            errorMessage = null;
            return true;
        }

        protected NavigationHintBase NavigationHint
        {
            get { throw new NotImplementedException(); }
        }
    }
}
