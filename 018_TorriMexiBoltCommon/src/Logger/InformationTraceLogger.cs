/*
 * Trace listener that sends prefixed trace lines to the log at Info level, with a filter for
 * Information events.
 */
namespace Torrimex.iBolt.Common.Logger
{
    public class InformationTraceLogger : BaseTraceLogger
    {
        public InformationTraceLogger() : this(string.Empty) { }

        public InformationTraceLogger(string logName) : base(logName, LogLevels.Info) { }
    }
}
