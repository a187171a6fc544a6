using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using log4net.Layout.Pattern;
using log4net.Core;

namespace TorriMex.Common.Logging
{
    public class StackTracePatternConverter : PatternLayoutConverter
    {
        #region Overrides of PatternLayoutConverter
         /// <remarks>
        /// <para>
        /// Derived pattern converters must override this method in order to
        /// convert conversion specifiers in the correct way.
        /// </para>
        /// </remarks>
        /// <param name="writer">The TextWriter to write the formatted event to.</param>
        /// <param name="loggingEvent">The event being logged.</param>
        protected override void Convert(TextWriter writer, LoggingEvent loggingEvent)
        {
            IStackFrameFormatter formatter = new ConfigurableStackFrameFormatter(Option);
            // The minimum width from the pattern is used as the frame limit, and 14 frames are
            // skipped to leave out the logging call chain.
            string stack = GetStackTrace(formatter, (uint)FormattingInfo.Min, 14);
            writer.Write(stack);
        }
        #endregion Overrides of PatternLayoutConverter

        private string GetStackTrace(IStackFrameFormatter formatter, uint framesToPrint, int framesToSkip = 1)
        {
            StringBuilder stackString = new StringBuilder("");
            // Passing true collects file and line information when symbols are present.
            StackFrame[] frames = new StackTrace(framesToSkip, true).GetFrames();
            foreach (var frame in frames)
            {
                // Unsigned: a limit of 0 wraps around on the first decrement, so in practice every
                // frame is printed.
                framesToPrint--;
                formatter.FormatFrame(frame, stackString);
                if (framesToPrint == 0)
                {
                    // The marker is appended once the limit is reached, even if no frames remain.
                    stackString.Append("\t... more stack frames ...\n");
                    break;
                }
            }
            return stackString.ToString();
        }
    }
}
