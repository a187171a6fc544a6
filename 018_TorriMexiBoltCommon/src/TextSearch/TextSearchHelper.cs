using System;
using System.Linq;

namespace Torrimex.iBolt.Common.TextSearch
{
    /// <summary>
    /// Single instance, created on first access without locking.
    /// </summary>
    public class TextSearchHelper
    {
        private TextSearchHelper()
        {
        }
        private const string SPACE_STRING = " ";
        private static TextSearchHelper instance;
        public static TextSearchHelper Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new TextSearchHelper();
                }
                return instance;
            }
        }

        /// <summary>
        /// Splitting on the search text gives one more piece than there are non-overlapping
        /// matches. "a b a" split on "a" is ["", " b ", ""], which is 2 matches.
        /// </summary>
        public bool IsTextWithin(string expressionStr, string expToSearch, bool isMatchCase, bool isMatchWholeWord, out int numOfOccurences)
        {
            bool isTextOccured = false;
            if (!isMatchCase)
            {
                expressionStr = expressionStr.ToLower();
                expToSearch = expToSearch.ToLower();
            }

            string[] total = expressionStr.Split(new string[] { expToSearch }, StringSplitOptions.None);
            numOfOccurences = total.Count() - 1;
            //match whole word
            if (numOfOccurences > 0 & isMatchWholeWord)
            {
                int totalOccurences = numOfOccurences;
                for (int i = 0; i < totalOccurences; i++)
                {
                    // Match i lies between piece i and piece i+1. It counts as a whole word only
                    // when each neighbour is the empty start or end of the text or meets it at a space or Environment.NewLine.
                    // "cat catalog" gives 1.
                    if (((i == 0 && total[i].Equals(string.Empty)) || total[i].EndsWith(SPACE_STRING) || total[i].EndsWith(Environment.NewLine)) &&
                        ((i + 1 == totalOccurences && total[i + 1].Equals(string.Empty)) || total[i + 1].StartsWith(SPACE_STRING) || total[i + 1].StartsWith(Environment.NewLine)))
                    {
                    }
                    else
                    {
                        numOfOccurences--;
                    }
                }
            }
            if (numOfOccurences > 0)
            {
                isTextOccured = true;
            }
            return isTextOccured;
        }
    }
}
