/*
 * Returns a standalone NameFilter; CreateFilter is virtual, so subclasses may return another
 * chain.
 */
using TorriMex.Common.ViewModel;

namespace TorriMex.Studio.Forms.Dialog.Filters
{
    public class TextSearchFilterFactory : IFilterFactory
    {
        public virtual FilterBase CreateFilter()
        {
            return new NameFilter(null);
        }
    }
}
