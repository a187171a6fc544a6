/*
 * Refresh arguments for a field of a UDS: the repository type is always UDSField. They add the UDS
 * identifier and the position of a new field.
 */
using Torrimex.iBolt.Common;

namespace Torrimex.iBolt.Common.UIRefresh
{
    public class RefreshUDSFieldEventArgs : RefreshEventArgs
    {
        public string UDSIdentifier { get; set; }
        /// <summary>
        /// Stays -1 when the caller gives no index.
        /// </summary>
        public int  IndexOfNewField { get; set; }

        public RefreshUDSFieldEventArgs(RefreshAction action, string identefier, string fieldName, object oldVal, object newVal, NotifierSource source, string udsIdentefier, int indexOfNewField = -1)
            : base(action, identefier, fieldName, oldVal, newVal, source, RepositoryType.UDSField)
        {
            UDSIdentifier = udsIdentefier;
            IndexOfNewField = indexOfNewField;
        }
    }
}
