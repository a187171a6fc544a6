/*
 * Name filter that first accepts an item whose ID equals the search text after both are
 * lowercased, so ID "a1" matches search "A1"; other items go to the base name check.
 */
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms.Dialog.Filters;

namespace TorriMex.Studio.Program.Variables
{
    class VariableNameAndIDFilter : NameFilter
    {
        public VariableNameAndIDFilter(FilterBase nextFilter) : base(nextFilter) { }

        public override bool? ShouldAccept(object obj)
        {
            object item = ((HierarchyItemView)obj).Data;
            if (item is IItemID && ((IItemID)item).ID.ToLower().Equals(SearchText.ToLower()))
            {
                return true;
            }
            return base.ShouldAccept(obj);
        }
    }
}
