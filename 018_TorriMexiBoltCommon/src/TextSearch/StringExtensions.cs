/*
 * Adds a FindText extension on strings that asks TextSearchHelper for matches under the case and
 * whole-word options. On a match it fills result with the count and the whole input text.
 */
using System;

namespace Torrimex.iBolt.Common.TextSearch
{
	public static class StringExtensions
	{
		public static bool FindText(this String inputText, TextSearchResult result, TextSearchData data)
		{
			int numOfInstances;
			if (TextSearchHelper.Instance.IsTextWithin(inputText, data.SearchText, data.MatchCase,
														data.MatchWholeWord, out numOfInstances))
			{
				result.NumOfInstances = numOfInstances;
				result.Description = inputText;
				return true;
			}
			return false;
		}
	}
}
