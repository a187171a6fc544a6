/*
 * Filters expression rows by a case-insensitive substring match of the search text against each
 * expression's short format, with no next filter; rows marked modified get null and so are left
 * undecided by this filter.
 */
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Program.Expressions;

namespace TorriMex.Studio.Forms.Dialog.Filters
{
    class ExpressionFilter : TextFilter
    {
        #region Ctor
        public ExpressionFilter() : base(null) { }
        #endregion

        #region Methods
        public override bool? ShouldAccept(object obj)
        {
            var item = ((HierarchyItemView)obj).Data as Expression;
            if (((HierarchyItemView)obj).IsModified)
            {
                return null;
            }

            return item.ShortFormat.ToLower().Contains(SearchText.ToLower());
        }
        #endregion
    }
}
