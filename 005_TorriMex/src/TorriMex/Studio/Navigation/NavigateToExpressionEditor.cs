/*
 * Navigation step that takes the TaskTabbedPresenter from the previous step, finds the editor pane
 * of its program and opens the expression editor there asynchronously. The same presenter is
 * passed on as the next target.
 */
using System;
using TorriMex.Studio.Program;
using System.Windows.Threading;
using TorriMex.Studio;
using System.Windows;
using Microsoft.VisualStudio.Shell.Interop;
using System.Diagnostics;
using log4net;
using System.Reflection;

namespace TorriMex.Studio.Navigation {
	public class NavigateToExpressionEditor : INavigation {
		private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		StudioPackageBase package;

		public NavigateToExpressionEditor(StudioPackageBase package) {
			this.package = package;
		}

		public object Execute(object precedingNavigationTarget) {
			log.Debug("Navigating to expression editor");
			// Throws InvalidCastException if the preceding target is not a TaskTabbedPresenter.
			TorriMex.Studio.Program.Program program = ((TaskTabbedPresenter)precedingNavigationTarget).Program;
			IVsWindowFrame window;
			EditorPaneBase taskEditorPane = package.GetEditorPaneBase(new ProgramMatcher(program.Isn).match, out window);
			if (taskEditorPane == null) {
				throw new OperationCanceledException("Could not reach editor pane");
			}
			// Queued at Render priority on the current dispatcher, so the editor opens after
			// Execute has returned.
			Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
				((TaskEditorPane)taskEditorPane).OpenExpressionEditor()));
			return precedingNavigationTarget;
		}
	}
}
