/*
 * Matches items by name with a case-insensitive substring test, so "form" matches "OrderForm".
 * Items marked modified and items that do not implement IItemName get null; an item whose name is
 * null passes only while the search text is null or empty.
 */
using TorriMex.Common.ViewModel;
using System;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Forms.Dialog.Filters
{
    class NameFilter : TextFilter
    {
        #region Methods
        public NameFilter(FilterBase nextFilter)
            : base(nextFilter)
        {
        }

        public override bool? ShouldAccept(object obj)
        {
            object dataObj = ((HierarchyItemView)obj).Data;
            if (((HierarchyItemView)obj).IsModified)
            {
                return null;
            }
            var item = dataObj as IItemName;
            if (item != null)
            {
                if (item.Name == null)
                {
                    return string.IsNullOrEmpty(SearchText);
                }
                return item.Name.ToLower().Contains(SearchText.ToLower());
            }
            return null;
        }
        #endregion Methods
    }
}
