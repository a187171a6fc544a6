/*
 * Table element for one user exit of a task, filled from a USER_EXIT_ITEM record through the base
 * class conversion hooks.
 */
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Program
{
    /// <summary>
    ///This class represent one user exit and all it's attribute
    ///</summary>
    public class UserExit : TaskTableDataElementBase<USER_EXIT_ITEM>
    {
        #region Ctor & Inits
        /// <summary>
        /// Constructor
        /// </summary>
        public UserExit(Task task)
            : base(task)
        {
        }

        public override int Isn { get; set; }

        public override int HeaderIsn { get; set; }
        #endregion Ctor & Inits

        #region Properties

        /// <summary>
        /// Loaded from the record's wait field by ConvertFromDllElement; no other record field is
        /// read.
        /// </summary>
        public char wait { get; set; }
        #endregion Properties

        #region Protected/Private Methods
        protected override void ConvertFromDllElement(USER_EXIT_ITEM dllElement)
        {
            wait = dllElement.wait;
        }

        protected override void ConvertToDllElement(USER_EXIT_ITEM dllElement)
        {
        }
        #endregion Protected/Private Methods
    }
}
