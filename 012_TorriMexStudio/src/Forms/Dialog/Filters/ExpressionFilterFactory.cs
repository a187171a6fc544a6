/*
 * Hands each caller a new, unchained ExpressionFilter.
 */
using TorriMex.Common.ViewModel;

namespace TorriMex.Studio.Forms.Dialog.Filters
{
    public class ExpressionFilterFactory: IFilterFactory
    {
        public FilterBase CreateFilter()
        {
            return new ExpressionFilter();
        }
    }
}
