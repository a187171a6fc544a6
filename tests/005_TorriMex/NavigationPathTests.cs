using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Threading;
using TorriMex.Studio.Navigation;
using Xunit;

namespace Enterprise.Tests.VSIntegration
{
    /// <summary>
    /// 005's navigation path: its steps run in turn on the UI dispatcher, each from the target the
    /// step before reached; a failed step runs the alternative, an abort ends the path and the
    /// final step always runs.
    /// </summary>
    public class NavigationPathTests
    {
        private class Step : INavigation
        {
            private readonly Func<object, object> run;
            public Step(Func<object, object> run) { this.run = run; }
            public object Execute(object precedingNavigationTarget) { return run(precedingNavigationTarget); }
        }

        private static List<string> Run(NavigationPath path)
        {
            var seen = new List<string>();
            var done = new ManualResetEvent(false);
            Dispatcher ui = null;
            var ready = new ManualResetEvent(false);
            var uiThread = new Thread(() => { ui = Dispatcher.CurrentDispatcher; ready.Set(); Dispatcher.Run(); }) { IsBackground = true };
            uiThread.Start();
            ready.WaitOne();
            path.Finally(new Step(t => { seen.Add("final:" + t); done.Set(); return t; }));
            path.Execute(ui);
            Assert.True(done.WaitOne(20000));
            ui.InvokeShutdown();
            return seen;
        }

        [Fact]
        public void StepsChainTheirTargetsAndAFailureRunsTheAlternative()
        {
            var path = new NavigationPath();
            path.Add(new Step(t => "task"));
            path.Add(new Step(t => { throw new OperationCanceledException("no such line"); }));
            path.Add(new Step(t => t + "/field"));
            path.SetAlternativeNavigation(new Step(t => t + "/grid"));

            Assert.Equal(new[] { "final:task/grid/field" }, Run(path));
        }

        [Fact]
        public void AnAbortEndsThePathButTheFinalStepStillRuns()
        {
            var path = new NavigationPath();
            path.Add(new Step(t => "task"));
            path.Add(new Step(t => { throw new NavigationAbortException("line not found"); }));
            path.Add(new Step(t => t + "/field"));

            Assert.Equal(new[] { "final:task" }, Run(path));
        }
    }
}
