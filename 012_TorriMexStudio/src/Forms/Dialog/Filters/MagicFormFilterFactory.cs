/*
 * Filters a form's hierarchy by control name. Form nodes always pass, control nodes are matched by
 * the inherited name test, and any other data is rejected; the factory wraps this filter in a
 * HeaderFilter.
 */
using TorriMex.Common.ViewModel;

namespace TorriMex.Studio.Forms.Dialog.Filters
{
    class ControlDialogNameFilter : NameFilter
    {
        public ControlDialogNameFilter(FilterBase NextFilter) : base(NextFilter) { }

        public override bool? ShouldAccept(object obj)
        {
            object dataObj = ((HierarchyItemView)obj).Data;
            if (dataObj is Program.Forms.FormData)
                return true;
            if (dataObj is Program.Forms.ControlData)
                return base.ShouldAccept(obj);
            return false;
        }
    }

    class ControlFilterFactory : IFilterFactory
    {
        public FilterBase CreateFilter()
        {
            return new HeaderFilter(new ControlDialogNameFilter(null));
        }
    }
}
