/*
 * Refresh arguments that pass every value unchanged to RefreshEventArgs; they differ from it only
 * by their runtime type.
 */
using Torrimex.iBolt.Common;

namespace Torrimex.iBolt.Common.UIRefresh
{
    public class ImportRefreshEventArgs : RefreshEventArgs
    {
        public ImportRefreshEventArgs(RefreshAction action, string identefier, string fieldName, object oldVal, object newVal, NotifierSource source, RepositoryType repoType = RepositoryType.None)
            : base(action, identefier, fieldName, oldVal, newVal, source, repoType)
        {
        }
    }
}
