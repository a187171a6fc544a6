/*
 * Trace listener that sends prefixed trace lines to the log at Warning level, with a filter for
 * Warning events.
 */
namespace Torrimex.iBolt.Common.Logger
{
    public class WarningTraceLogger : BaseTraceLogger
    {
        public WarningTraceLogger() : this(string.Empty) { }

        public WarningTraceLogger(string logName) : base(logName, LogLevels.Warning) { }

    }
}
