/*
 * Turns one stack frame into text by following a format string such as "%Method%
 * (%FileName%:%LineNumber%)%nl%". The string is split once into tokens by FormatStringTokenizer.
 * Each FormatFrame call then walks those tokens in order, appending literal text as is and
 * replacing keyword tokens with values read from the frame.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace TorriMex.Common.Logging
{
    internal class ConfigurableStackFrameFormatter : IStackFrameFormatter
    {
        private List<string> tokens;

        /// <summary>
        /// Parsing happens only here, so one instance can format many frames without splitting the
        /// format string again.
        /// </summary>
        public ConfigurableStackFrameFormatter(string formatString)
        {
            FormatStringTokenizer tokenizer = new FormatStringTokenizer();
            tokens = tokenizer.Parse(formatString);
        }

        public void FormatFrame(StackFrame frame, StringBuilder formattedMessage)
        {
            foreach (string token in tokens)
            {
                if (TokenIsKeyword(token))
                {
                    formattedMessage.Append(TranslateKeyword(frame, token));
                }
                else //Literal text
                {
                    formattedMessage.Append(token);
                }
            }
        }

        /// <summary>
        /// Keyword tokens keep their leading marker but lose the closing one, so "%Method%" reaches
        /// this check as "%Method". Tokens are never empty, so index 0 exists.
        /// </summary>
        private bool TokenIsKeyword(string token)
        {
            return (token[0] == '%');
        }

        private string TranslateKeyword(StackFrame frame, string keyword)
        {
            switch (keyword)
            {
                case "%Method":
                    return frame.GetMethod().Name;
                case "%DeclaringType":
                    return frame.GetMethod().DeclaringType.Name;
                case "%Namespace":
                    return frame.GetMethod().DeclaringType.Namespace;
                // Without debug symbols, GetFileName returns null and these two cases add nothing
                // to the output.
                case "%FileName":
                    return Path.GetFileName(frame.GetFileName());
                case "%FileDir":
                    return Path.GetDirectoryName(frame.GetFileName());
                case "%LineNumber":
                    return frame.GetFileLineNumber().ToString();
                case "%nl":
                    return "\n";
                case "%t":
                    return "\t";
                case "%":
                    return "%";
                // An unknown keyword is written out as is, for example "%Foo".
                default:
                    return keyword;
            }
        }
    }
}
