/*
 * Rejects HierarchyItemView items whose CanBeSelected is false and otherwise returns null, leaving
 * the decision to later filters in the chain.
 */
namespace TorriMex.Common.ViewModel
{
    public class SelectableItemFilter : FilterBase
    {
        public SelectableItemFilter(FilterBase filter)
        {
            NextFilter = filter;
        }

        public override bool? ShouldAccept(object obj)
        {
            if (obj is HierarchyItemView && !((HierarchyItemView)obj).CanBeSelected)
            {
                return false;
            }
            return null;
        }
    }
}
