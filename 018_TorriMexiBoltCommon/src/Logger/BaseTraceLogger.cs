/*
 * Routes System.Diagnostics trace output into the application log. The constructor takes a level
 * and installs a filter that passes only the trace event types matching that level. WriteLine
 * forwards only messages that start with the log prefix, strips the prefix, and hands the rest to
 * iBLog at the listener's level. Write does nothing, so only line-based output can reach the log.
 */
using System;
using System.Linq;

namespace Torrimex.iBolt.Common.Logger
{
    public class BaseTraceLogger : System.Diagnostics.TraceListener
    {
        private const string LogPrefix = "mgxpilog:";
        private readonly LogLevels _level;

        protected BaseTraceLogger(string logName, LogLevels level) : base(logName)
        {
            _level = level;

            // Fatal and Error share one filter and also request call stacks. Debug, or any level
            // not listed, installs no filter here.
            switch (level)
            {
                case LogLevels.Fatal:
                case LogLevels.Error:
                    Filter = new SourceTraceFilter(new[]
                    {System.Diagnostics.TraceEventType.Error, System.Diagnostics.TraceEventType.Critical});
                    TraceOutputOptions = System.Diagnostics.TraceOptions.Callstack;
                    break;
                case LogLevels.Warning:
                    Filter = new SourceTraceFilter(new[] {System.Diagnostics.TraceEventType.Warning});
                    break;
                case LogLevels.Info:
                    Filter = new SourceTraceFilter(new[] {System.Diagnostics.TraceEventType.Information});
                    break;
            }
        }

        public override void Write(string message)
        {
        }

        public override void WriteLine(string message)
        {
            // The prefix match ignores case. For example, "MGXPILOG:started" is logged as
            // "started", while "started" alone is dropped.
            if (string.IsNullOrEmpty(message) || !message.StartsWith(LogPrefix, StringComparison.OrdinalIgnoreCase))
                return;

            iBLog.AddToLogger(_level, message.Substring(LogPrefix.Length));
        }

        private class SourceTraceFilter : System.Diagnostics.TraceFilter
        {
            private readonly System.Diagnostics.TraceEventType[] _traceTypes;

            public SourceTraceFilter(System.Diagnostics.TraceEventType[] traceTypes)
            {
                _traceTypes = traceTypes;
            }

            /// <summary>
            /// Decides on the event type alone; the source, id, message and data are not looked at.
            /// </summary>
            public override bool ShouldTrace(System.Diagnostics.TraceEventCache cache, string source, System.Diagnostics.TraceEventType eventType, int id, string formatOrMessage, object[] args, object data1, object[] data)
            {
                return _traceTypes.Contains(eventType);
            }
        }
    }

}
