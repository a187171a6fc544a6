using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Project.InternalFunctions;
using TorriMex.Studio.Utils;
using log4net;
using System;
using System.Reflection;

namespace TorriMex.Studio.Program.UserFunctions
{
    /// <summary>
    /// Read-only list of a task's user functions.
    /// </summary>
    class UserFunctionsManager : TaskMultipleElementManager
    {

        static private ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public UserFunctionsManager(Task Task)
            : base(Task, DllObjectType.UserFunctionsObject)
        {
            // The factory ignores its arguments and builds a blank Function for each item.
            DataElementCollection = new DataElementCollection(
                (userData, DataManager) => new Function(),
                log, null); //we do not track changes in the data because it is read only

            DataElementCollection.Open(Task.Handle, Task.Isn, DllObjectType.UserFunctionsObject);
            // Since we do not use a DataElement control, we have to handle data initialization ourselves.
            InitData();
        }

        #region Overriden Methods

        /// <summary>
        /// Deleting, creating and editing are all refused, so the grid can never change the list.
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
            get { return typeof(Function); }
        }

        internal override bool CanEditItem(ITableElement CurrentItem)
        {
            return false;
        }

        /// <summary>
        /// The list is read-only, like the built-in functions list beside it: the checker and the
        /// grid's edits never reach it.
        /// </summary>
        protected override NavigationHintBase NavigationHint
        {
            get { throw new NotSupportedException(); }
        }

        public override void CommitChanges(object currentEdit)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
