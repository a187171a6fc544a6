using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using log4net;
using log4net.Core;

namespace TorriMex.Common.Utils
{
    /// <summary>
    /// Extensions of ILog: messages at any level with format arguments, method entry traces, stack
    /// traces and separators. Messages are indented by the depth of the open Indent() scopes of the
    /// current thread.
    /// </summary>
    public static class LoggingExtensions
    {
        [ThreadStatic]
        private static int indentLevel;

        private const string IndentString = "  ";

        /// <summary>
        /// Indents the following messages of the current thread until the returned object is
        /// disposed.
        /// </summary>
        public static IDisposable Indent()
        {
            indentLevel++;
            return new DisposalActionCaller(() => { if (indentLevel > 0) indentLevel--; });
        }

        /// <summary>
        /// Logs a formatted message at the given level, if that level is enabled for the logger.
        /// </summary>
        public static void LogMessage(this ILog log, Level level, string format, params object[] args)
        {
            if (!log.Logger.IsEnabledFor(level))
            {
                return;
            }

            string message = (args == null || args.Length == 0) ? format : string.Format(format, args);
            log.Logger.Log(typeof(LoggingExtensions), level, GetIndentation() + message, null);
        }

        /// <summary>
        /// Logs, at debug level, the name of the calling method and the arguments it was given.
        /// </summary>
        public static void DebugLogMethod(this ILog log, params object[] args)
        {
            if (!log.IsDebugEnabled)
            {
                return;
            }

            var method = new StackFrame(1, false).GetMethod();
            string argsText = args == null ? string.Empty : string.Join(", ", args.Select(a => a == null ? "null" : a.ToString()));
            log.LogMessage(Level.Debug, "{0}.{1}({2})", method.DeclaringType == null ? string.Empty : method.DeclaringType.Name, method.Name, argsText);
        }

        /// <summary>
        /// Logs the stack of the caller, at most maxFrames frames, leaving out framesToSkip frames
        /// above the caller.
        /// </summary>
        public static void LogStackTrace(this ILog log, Level level = null, uint maxFrames = 10, int framesToSkip = 0)
        {
            level = level ?? Level.Debug;
            if (!log.Logger.IsEnabledFor(level))
            {
                return;
            }

            StringBuilder stackString = new StringBuilder("Stack trace:");
            StackFrame[] frames = new StackTrace(framesToSkip + 1, true).GetFrames() ?? new StackFrame[0];
            foreach (var frame in frames.Take((int)Math.Min(maxFrames, int.MaxValue)))
            {
                var method = frame.GetMethod();
                stackString.AppendFormat("\n\tat {0}.{1}", method.DeclaringType == null ? string.Empty : method.DeclaringType.FullName, method.Name);
            }

            if (frames.Length > maxFrames)
            {
                stackString.Append("\n\t... more stack frames ...");
            }

            log.LogMessage(level, "{0}", stackString);
        }

        /// <summary>
        /// Logs the outcome of an operation: at debug level when it succeeded, at error level when it
        /// failed.
        /// </summary>
        public static void LogBooleanResult(this ILog log, bool result, string format, params object[] args)
        {
            string message = (args == null || args.Length == 0) ? format : string.Format(format, args);
            log.LogMessage(result ? Level.Debug : Level.Error, "{0}: {1}", message, result ? "succeeded" : "failed");
        }

        /// <summary>
        /// Logs a separator line.
        /// </summary>
        public static void LogSeparator(this ILog log, Level level = null)
        {
            log.LogMessage(level ?? Level.Debug, "{0}", new string('-', 80));
        }

        private static string GetIndentation()
        {
            return indentLevel == 0 ? string.Empty : string.Concat(Enumerable.Repeat(IndentString, indentLevel));
        }
    }
}
