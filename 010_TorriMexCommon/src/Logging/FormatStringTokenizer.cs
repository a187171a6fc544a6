/*
 * Splits a format string into a list of literal and keyword tokens, using '%' as the marker. Parse
 * walks a char array with one shared cursor. ProcessIdentifier and ProcessLiteral each start at
 * the cursor, use FindNextTokenMarker to move it to the next marker, and then cut the text in
 * between into a token. For example, "%Method% at %LineNumber%%nl%" gives "%Method", " at ",
 * "%LineNumber", "%nl".
 */
using System.Collections.Generic;


namespace TorriMex.Common.Logging
{
     internal class FormatStringTokenizer
    {
        private const char TOKEN_MARKER = '%';

        /// <summary>
        /// All three fields are working state shared by the helper methods during one Parse call.
        /// </summary>
        private List<string> tokens;
        private int currentPosition;
        private char[] formatStream;

        private bool HasMoreData { get { return currentPosition < formatStream.Length; } }
        private char CurrentChar { get { return formatStream[currentPosition]; } }

        public List<string> Parse(string formatString)
        {
            formatStream = formatString.ToCharArray();
            tokens = new List<string>();

            while (HasMoreData)
            {
                if (CurrentChar == TOKEN_MARKER)
                    ProcessIdentifier();
                else
                    ProcessLiteral();
            }

            return tokens;
        }
        /// <summary>
        /// Leaves the cursor on the marker it finds, or at the end of the input if there is none.
        /// </summary>
        private bool FindNextTokenMarker()
        {
            while (HasMoreData)
            {
                if (CurrentChar == TOKEN_MARKER)
                    return true;
                else
                    currentPosition++;
            }
            return false;
        }

        /// <summary>
        /// The token runs from the opening marker up to, but not including, the closing one, which
        /// is then skipped. For "%%" this gives the single token "%".
        /// </summary>
        private void ProcessIdentifier()
        {
            int startPosition = currentPosition;
            currentPosition++; //Skip token marker
            if (FindNextTokenMarker())
            {
                SaveToken(startPosition, currentPosition);
                currentPosition++;
            }
         }

        private void ProcessLiteral()
        {
            int startPosition = currentPosition;
            if (FindNextTokenMarker())
            {
                SaveToken(startPosition, currentPosition);
            }
        }

        /// <summary>
        /// Only non-empty tokens are stored, which lets the formatter read token[0] without a
        /// check.
        /// </summary>
        private void SaveToken(int startPosition, int endPosition)
        {
            int length = endPosition - startPosition;
            if (length > 0)
            {
                string token = new string(formatStream, startPosition, length);
                tokens.Add(token);
            }
        }
    }

}
