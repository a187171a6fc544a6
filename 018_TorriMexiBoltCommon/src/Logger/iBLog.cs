/*
 * Static front for a log4net logger named "Mgxpi.Log". The logger is created on the first read of
 * iLog, and that read also loads Log4net.config and registers trace listeners so Trace output
 * flows back into this class. Every AddToLogger overload funnels into AddItemToLogger, which maps
 * the level enum onto the matching log4net method. AddWithSeparator writes a banner line, but only
 * when log4net has that level enabled.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using log4net;
using log4net.Config;
using log4net.Core;
using TorriMex.Common.Utils;
using Torrimex.iBolt.Common.Logger;

namespace Torrimex.iBolt.Common.Logger
{
    public class iBLog
    {
        private static ILog _iLog;

        public static ILog iLog
        {
            get
            {
                // Once the logger is cached it is returned directly, so configuration and listener
                // registration are skipped on later reads.
                if (_iLog != null) return _iLog;

                _iLog = InitializeObject();
                _iLog.Info("*** Initialize xpi Solution ***");
                // The listeners are added after _iLog is assigned. Their WriteLine calls
                // AddToLogger, which reads iLog, and that read would re-enter this setup if the
                // field were still null.
                Trace.Listeners.Add(new WarningTraceLogger());
                Trace.Listeners.Add(new InformationTraceLogger());
                Trace.Listeners.Add(new ErrorTraceLogger());
                return _iLog;
            }
        }

        /// <summary>
        /// Translates the enum to a log4net Level; any value not listed falls back to Level.All.
        /// </summary>
        private static Level GetLog4NetLevel(LogLevels level)
        {
            switch (level)
            {
                case LogLevels.Debug:
                    return Level.Debug;
                case LogLevels.Error:
                    return Level.Error;
                case LogLevels.Info:
                    return Level.Info;
                case LogLevels.Fatal:
                    return Level.Fatal;
                case LogLevels.Warning:
                    return Level.Warn;
                default:
                    return Level.All;
            }
        }

        /// <summary>
        /// A level value not listed in the switch writes nothing.
        /// </summary>
        private static void AddItemToLogger(LogLevels logLevel, string msg, Exception ex)
        {
            switch (logLevel)
            {
                case LogLevels.Debug:
                    iLog.Debug(msg, ex);
                    break;
                case LogLevels.Error:
                    iLog.Error(msg, ex);
                    break;
                case LogLevels.Warning:
                    iLog.Warn(msg, ex);
                    break;
                case LogLevels.Fatal:
                    iLog.Fatal(msg, ex);
                    break;
                case LogLevels.Info:
                    iLog.Info(msg, ex);
                    break;
            }
        }

        public static void AddToLogger(LogLevels logLevel, string msg, Exception ex = null)
        {
            AddItemToLogger(logLevel, msg, ex);
        }

        /// <summary>
        /// Same effect as the first overload, with the arguments reordered so a caller can pass the
        /// exception first.
        /// </summary>
        public static void AddToLogger(LogLevels logLevel, Exception ex, string msg = "")
        {
            AddItemToLogger(logLevel, msg, ex);
        }

        /// <summary>
        /// An exception given without a level is logged as Error.
        /// </summary>
        public static void AddToLogger(Exception ex, string msg = "")
        {
            AddItemToLogger(LogLevels.Error, msg, ex);
        }

        /// <summary>
        /// A bare message is logged at Debug.
        /// </summary>
        public static void AddToLogger(string msg)
        {
            AddItemToLogger(LogLevels.Debug, msg, null);
        }

        public static void AddWithSeparator(LogLevels logLevel, string message)
        {
            // The enabled check comes first so the banner is not formatted for a disabled level.
            // For example, "Start" is written between two runs of equals signs.
            if (!iLog.Logger.IsEnabledFor(GetLog4NetLevel(logLevel))) return;
            iLog.LogMessage(GetLog4NetLevel(logLevel), string.Format("============================= {0} =============================", message));
        }

        private static ILog InitializeObject()
        {
            // The config is looked for first relative to the working directory, then beside the
            // executing assembly. ConfigureAndWatch reapplies it when the file changes.
            var tempFile = new FileInfo(@"..\..\Bin\" + "Log4net.config");
            if (!tempFile.Exists)
            {
                tempFile = new FileInfo(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Log4net.config");
            }
            XmlConfigurator.ConfigureAndWatch(tempFile);
            return LogManager.GetLogger("Mgxpi.Log");
        }

        private static string GetInfoFromStackTrace(int stepsFromMethods = 1)
        {
            var stackTrace = new StackTrace();
            return GetMethodAndClassName(stackTrace, stepsFromMethods);
        }

        private static string GetMethodAndClassName(StackTrace stackTrace, int stepsFromMethods)
        {
            var stackFrame = stackTrace?.GetFrame(stepsFromMethods);
            var method = stackFrame?.GetMethod();

            if (method == null) return string.Empty;

            var methodName = $"Method name: {method.Name}";
            var className = method.DeclaringType != null ? $"Class name: {method.DeclaringType.FullName}" : string.Empty;

            return $"{methodName}, {className}";
        }

    }
}
