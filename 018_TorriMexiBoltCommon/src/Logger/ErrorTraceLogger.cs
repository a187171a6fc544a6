/*
 * Trace logger that always hands LogLevels.Error to BaseTraceLogger.
 */
namespace Torrimex.iBolt.Common.Logger
{
    public class ErrorTraceLogger : BaseTraceLogger
    {
        /// <summary>
        /// Without a name, an empty log name is passed on.
        /// </summary>
        public ErrorTraceLogger():this(string.Empty) { }

        public ErrorTraceLogger(string logName) : base(logName, LogLevels.Error) { }
    }
}
