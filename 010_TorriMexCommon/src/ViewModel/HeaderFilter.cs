using System.Linq;

namespace TorriMex.Common.ViewModel
{
    public class HeaderFilter : FilterBase
    {
        private bool ShowEmptyHeaders { get; set; }

        public HeaderFilter(FilterBase filter):this(filter, true) { }

        public HeaderFilter(FilterBase filter, bool showEmptyHeaders)
        {
            NextFilter = filter;
            ShowEmptyHeaders = showEmptyHeaders;
        }

        /// <summary>
        /// obj must be a HierarchyItemView; any other type makes the cast throw.
        /// </summary>
        public override bool? ShouldAccept(object obj)
        {
            if (((HierarchyItemView)obj).IsHeader)
            {
                if (!ShowEmptyHeaders)
                {
                    // header setting asked to remove headers without children matching the filter...
                    if (((HierarchyItemView)obj).Children.Count > 0)
                    {
                        // Each child is judged only by the rest of the chain, not by this header
                        // rule; a header stays if one child passes.
                        return ((HierarchyItemView)obj).Children.Any(p => NextFilter == null || NextFilter.Accept(p));
                    }
                    // return false to remove headers without children
                    return false;
                }
                // return true to accept all headers (even without matching children)
                return true;
            }

            // Not a header, so the decision passes down the chain.
            return null;
        }
    }
}
