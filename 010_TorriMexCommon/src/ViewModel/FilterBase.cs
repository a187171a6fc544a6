/*
 * Filters form a chain linked through NextFilter, and each filter answers true, false, or null for
 * no opinion.
 */
namespace TorriMex.Common.ViewModel
{
    public abstract class FilterBase : ObservableObject
    {
        public FilterBase NextFilter { get; protected set; }
        
        public bool Accept(object item)
        {
            if (item == null)
                return true;

            bool? res = null;
            FilterBase filter = this;
            // Walks from this filter down the chain; the first non-null answer decides, and if
            // every filter returns null the item is accepted.
            do
            {
                res = filter.ShouldAccept(item);
                filter = filter.NextFilter;
            } while (res == null && filter != null);
            
            if(res == null)
            {
                // no filter
                return true;
            }
            return res.Value;
        }

        public abstract bool? ShouldAccept(object obj);

        public virtual void ClearFilter()
        {
        }
    }
}
