/*
 * Builds a two-step navigation path: first open the zoom window, then move into the dialog. The
 * zoom step queues the zoom command on the current dispatcher at ContextIdle priority and returns
 * its input target at once.
 */
using TorriMex.Common.Utils;
using System.Windows.Threading;
using log4net;
using System.Reflection;

namespace TorriMex.Studio.Navigation
{
    using Action = System.Action;

    public class ZoomDialogNavigationPathFactory
    {
        public static NavigationPath CreateZoomDialogNavigationPath()
        {
            var navigationPath = new NavigationPath();
            navigationPath.Add(new NavigateToZoomWindow());
            navigationPath.Add(new NavigateToDialog());

            return navigationPath;
        }

        private class NavigateToZoomWindow : INavigation
        {
            private static ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

            public object Execute(object precedingNavigationTarget)
            {
                // Queued rather than run directly, so the zoom command runs after the current work
                // is processed; Execute has already returned the same target to the next step by
                // then.
                Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
                {
                    log.Debug($"zooming from {precedingNavigationTarget}");
                    CommonCommands.ZoomCommand.Execute(null, null);

                }));
                return precedingNavigationTarget;
            }
        }
    }
}
