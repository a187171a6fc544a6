/*
 * Filter that holds a search string and is linked to a next filter in a chain. It raises
 * SearchText notifications only when the new text differs from the current one.
 */
namespace TorriMex.Common.ViewModel
{
    public abstract class TextFilter : FilterBase
    {
        public string searchText = string.Empty;

        public TextFilter(FilterBase filter)
        {
            this.NextFilter = filter;
        }

        public string SearchText
        {
            get
            {
                return this.searchText;
            }
            set
            {
                if (!this.searchText.Equals(value))
                {
                    this.searchText = value;
                    this.OnPropertyChanged("SearchText");
                }
            }
        }

        /// <summary>
        /// Resets the base state first, then empties the text; that raises a notification only if
        /// the text was non-empty.
        /// </summary>
        public override void ClearFilter()
        {
            base.ClearFilter();
            this.SearchText = string.Empty;
        }
    }
}
