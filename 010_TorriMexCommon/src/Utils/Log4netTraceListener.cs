/*
 * A TraceListener that forwards System.Diagnostics trace output to a log4net logger named
 * TraceLogger. Setup creates one shared instance and inserts it first in Trace.Listeners. Write
 * calls accumulate in a buffer and each WriteLine emits the whole buffer as one entry, so a header
 * and message written in two calls arrive together. A leading Information, Warning or Error tag
 * sets the log4net level and is stripped, and anything else is logged at Debug.
 */
using log4net;
using log4net.Core;

using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;

namespace TorriMex.Common.Utils
{
    /// <summary>
    /// Trace listener that redirects messages to log4net.
    /// </summary>
    public class Log4netTraceListener : TraceListener
    {
        private static readonly string TraceLevelInformation = "Information";
        private static readonly string TraceLevelWarning = "Warning";
        private static readonly string TraceLevelError = "Error";

        private static ILog log = LogManager.GetLogger("TraceLogger");
        private StringBuilder messageBuffer = null;
        private Dictionary<string, Level> levelMap = null;
        private Regex messageParser = null;

        /// <summary>
        /// Gets Instance of the Log4Net listener
        /// </summary>
        public static Log4netTraceListener Instance
        {
            get; private set;
        }

        /// <summary>
        /// Set up the trace listener.
        /// </summary>
        public static void Setup()
        {
            // Repeated calls add no second listener.
            if (Instance == null)
            {
                Instance = new Log4netTraceListener();
                Trace.Listeners.Insert(0, Instance);
            } // if
        }

        protected Log4netTraceListener()
        {
            messageBuffer = new StringBuilder();
            levelMap = new Dictionary<string, Level>();

            levelMap[TraceLevelInformation] = Level.Info;
            levelMap[TraceLevelWarning] = Level.Warn;
            levelMap[TraceLevelError] = Level.Error;

            // Example: "App Warning: 0 : disk full" matches with group 1 Warning and group 2 " 0 :
            // disk full"; Singleline lets group 2 span line breaks, and a colon before the tag, or
            // a tag such as Verbose, prevents a match.
            messageParser = new Regex(@"^[^:]*(Information|Warning|Error):(.*)", RegexOptions.Singleline);
        }

        public override void Write(string message)
        {
            messageBuffer.Append(message);
        }

        public override void WriteLine(string message)
        {
            messageBuffer.Append(message);

            string bufferedMessage = messageBuffer.ToString();
            messageBuffer.Clear();

            Level messageLevel = Level.Debug; // Not part of standard TraceLevels; Need special filtering for it.
            // Group 1 is always a levelMap key, because the regex alternatives are the same three
            // words.
            Match matchResult = messageParser.Match(bufferedMessage);
            if (matchResult.Success)
            {
                // Means our parser were dumb enough to detect trace level. Changing log level.
                messageLevel = levelMap[matchResult.Groups[1].Value];

                // Removing the tracelevel: prefix.
                bufferedMessage = matchResult.Groups[2].Value;
            }

            log.LogMessage(messageLevel, "{0}", bufferedMessage);
        }
		
        public override void Fail(string message, string detailMessage)
        {
            // Logs the text at Error, then a stack trace at Fatal.
            log.ErrorFormat("{0}:\n{1}", message, detailMessage);
            log.LogStackTrace(Level.Fatal, uint.MaxValue, 2);
        }

        public override void Fail(string message)
        {
            log.ErrorFormat("{0}", message);
            log.LogStackTrace(Level.Fatal, uint.MaxValue, 2);
        }
    }
}
