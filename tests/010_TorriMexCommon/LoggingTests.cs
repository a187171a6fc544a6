using System.Diagnostics;
using System.IO;
using System.Linq;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using TorriMex.Common.Logging;
using TorriMex.Common.Utils;
using Xunit;

namespace Enterprise.Tests.Common
{
    /// <summary>
    /// The log4net pieces of TorriMex.Common: the stack-trace pattern converter, the trace
    /// listener and the ILog extensions.
    /// </summary>
    public class LoggingTests
    {
        private static MemoryAppender Capture(string loggerName)
        {
            var appender = new MemoryAppender();
            appender.ActivateOptions();
            var logger = (Logger)((Hierarchy)LogManager.GetRepository()).GetLogger(loggerName);
            logger.Level = Level.All;
            logger.AddAppender(appender);
            ((Hierarchy)LogManager.GetRepository()).Configured = true;
            return appender;
        }

        [Fact]
        public void StackPatternPrintsAsManyFramesAsItsWidthThenAMarker()
        {
            var layout = new PatternLayout();
            layout.AddConverter("stack", typeof(StackTracePatternConverter));
            layout.ConversionPattern = "%3stack{%Method%|%t%}";
            layout.ActivateOptions();

            var writer = new StringWriter();
            layout.Format(writer, new LoggingEvent(typeof(LoggingTests), null, "test", Level.Info, "message", null));

            string text = writer.ToString();
            Assert.Equal(3, text.Count(c => c == '|'));
            Assert.EndsWith("\t... more stack frames ...\n", text);
        }

        [Fact]
        public void TraceListenerLogsTraceLinesAtTheLevelTheyName()
        {
            var appender = Capture("TraceLogger");
            Log4netTraceListener.Setup();

            Trace.Write("Disk ");
            Trace.WriteLine("Warning: low {0}");
            Trace.WriteLine("plain line");

            var events = appender.GetEvents();
            var warning = events.Single(e => e.RenderedMessage == " low {0}");
            Assert.Equal(Level.Warn, warning.Level);
            Assert.Equal(Level.Debug, events.Single(e => e.RenderedMessage == "plain line").Level);
        }

        [Fact]
        public void TraceListenerKeepsEveryLineOfAMultiLineMessage()
        {
            var appender = Capture("TraceLogger");
            Log4netTraceListener.Setup();

            Trace.WriteLine("Error: failed\n   at Caller()");

            Assert.Contains(appender.GetEvents(), e => e.Level == Level.Error && e.RenderedMessage == " failed\n   at Caller()");
        }

        [Fact]
        public void MessagesAreFormattedAndIndentedWhileAnIndentIsOpen()
        {
            var appender = Capture("Enterprise.Tests.Common.Indent");
            ILog log = LogManager.GetLogger("Enterprise.Tests.Common.Indent");

            log.LogMessage(Level.Info, "{0} + {1}", 1, 2);
            using (LoggingExtensions.Indent())
            {
                log.LogMessage(Level.Info, "inner");
            }
            log.LogMessage(Level.Info, "outer");

            Assert.Equal(new[] { "1 + 2", "  inner", "outer" }, appender.GetEvents().Select(e => e.RenderedMessage).ToArray());
        }
    }
}
