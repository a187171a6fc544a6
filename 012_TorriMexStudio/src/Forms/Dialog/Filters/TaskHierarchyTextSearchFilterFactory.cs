/*
 * Produces a HeaderFilter over a NameFilter, using the HeaderFilter's default settings, for text
 * search in the task hierarchy.
 */
using TorriMex.Common.ViewModel;

namespace TorriMex.Studio.Forms.Dialog.Filters
{
    internal class TaskHierarchyTextSearchFilterFactory : IFilterFactory
    {
        #region Methods
        /// <summary>
        /// Create Filter
        /// </summary>
        public FilterBase CreateFilter()
        {
            FilterBase nameFilter = new NameFilter(null);
            return new HeaderFilter(nameFilter);
        }
        #endregion Methods
    }
}
