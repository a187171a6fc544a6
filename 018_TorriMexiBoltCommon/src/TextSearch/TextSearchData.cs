/*
 * Holds the options of a text search on top of SearchData: the text, where to look, the match
 * flags, and flags that narrow the search to step names, node names, sources or repositories.
 */
using TorriMex.iBolt.Search;

namespace Torrimex.iBolt.Common.TextSearch
{
	public class TextSearchData : SearchData
	{

		public string SearchText { get; set; }
		public LookIn LookIn { get; set; }
		public string CurrentDocToSearchPath { get; set; }
		public bool MatchCase { get; set; }
		public bool MatchWholeWord { get; set; }
		public bool SearchStepNamesOnly { get; set; }
		public bool SearchNodeNamesOnly { get; set; }
		public bool SearchSourcesOnly { get; set; }
		public bool SearchRepositoriesOnly { get; set; }
	}
}
