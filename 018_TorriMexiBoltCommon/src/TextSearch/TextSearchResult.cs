/*
 * Text-search result type that adds nothing to SearchResult and copies through the base copy
 * constructor.
 */
using Torrimex.iBolt.Common.Search;

namespace Torrimex.iBolt.Common.TextSearch
{
	public class TextSearchResult: SearchResult
	{
		public TextSearchResult(TextSearchResult cloned)
			: base(cloned)
		{
		}

		public TextSearchResult()
		{
		}
	}
}
