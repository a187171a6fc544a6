/*
 * Runs an ordered list of navigation steps, each receiving the object the previous step returned.
 * The list runs on a worker thread, while each step executes on the UI dispatcher.
 * Execute(Dispatcher) queues the whole path to the thread pool and marshals each step through
 * Invoke. The dispatcher's unhandled-exception event is used so that a failure on the UI thread is
 * rethrown on the worker. A failing step triggers the optional alternative step: an abort
 * exception ends the path, other exceptions let later steps run, and the optional final step runs
 * in either case.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Threading;
using log4net;

namespace TorriMex.Studio.Navigation {
	public class NavigationPath : INavigation {

		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		List<INavigation> path = new List<INavigation>();
		private INavigation finalStep;
		private INavigation alternativeNavigation;
		/// <summary>
		/// Normal for the first step of a run, then reset to ContextIdle after every step.
		/// </summary>
		DispatcherPriority priority = DispatcherPriority.ContextIdle;
		Dispatcher uiThreadDispatcher;
		private Exception thrownException = null;

		public void Add(INavigation navigation) {
			path.Add(navigation);
		}

		public System.Action BeforeNavigation { get; set; }

		public void Finally(INavigation navigation) {
			finalStep = navigation;
		}

		public void SetAlternativeNavigation(INavigation navigation) {
			alternativeNavigation = navigation;
		}

		public void Execute(Dispatcher uiThreadDispatcher) {
			this.uiThreadDispatcher = uiThreadDispatcher;
			priority = DispatcherPriority.Normal;
			System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback((o) => {
				try {
					((INavigation)this).Execute(null);
				} catch (Exception e) {
					// Errors are only logged here, since nothing waits on the worker thread.
					log.Error("Navigation failed", e);
				}
			}));
		}

		object INavigation.Execute(object precedingNavigationTarget) {
			// Calling this directly, as a nested step does, needs the dispatcher to have been set,
			// either by Execute(Dispatcher) or by a parent path in ExecuteStep.
			if (uiThreadDispatcher == null) {
				throw new OperationCanceledException("Navigation was canceled because the UI thread dispatcher was not set.");
			} else {
				object lastNavigationTarget = precedingNavigationTarget;
				try {
					foreach (INavigation step in path) {
						try {
							lastNavigationTarget = ExecuteStep(step, lastNavigationTarget);
						} catch (Exception e) {
							log.Error("Navigation was canceled", thrownException);
							thrownException = null;
							// The alternative step starts from the last target reached
							// successfully. If it throws too, the exception leaves the loop,
							// though the final step still runs.
							if (alternativeNavigation != null) {
								log.Error("Executing alternative step");
								lastNavigationTarget = ExecuteStep(alternativeNavigation, lastNavigationTarget);
							}
							// Only an abort exception stops the remaining steps; after any other
							// exception, such as OperationCanceledException, the loop moves on to
							// the next step.
							if (e is NavigationAbortException) {
								thrownException = null;
								break;
							}
						}
					}
				} finally {
					if (finalStep != null) {
						log.Error("Executing finalization step");
						// The final step's result is discarded, so the path returns the last
						// target reached before it.
						ExecuteStep(finalStep, lastNavigationTarget);
					}
				}
				return lastNavigationTarget;
			}
		}

		private object ExecuteStep(INavigation navigation, object lastNavigationTarget) {

			Dispatcher currentDispatcher = uiThreadDispatcher;

			// If this is a nested navigation path then change dispatcher
			if (navigation is NavigationPath) {
				// A nested path is invoked on this worker thread's dispatcher and given the
				// parent's UI dispatcher, so its own steps still run on the UI thread.
				currentDispatcher = Dispatcher.CurrentDispatcher;
				priority = DispatcherPriority.Normal;
				((NavigationPath)navigation).uiThreadDispatcher = uiThreadDispatcher;
			}

			currentDispatcher.UnhandledException += dispatcher_UnhandledException;

			// BeforeNavigation runs only for nested paths, on the worker thread; the top-level
			// entry point never calls it.
			if (navigation is NavigationPath && ((NavigationPath)navigation).BeforeNavigation != null) {
				((NavigationPath)navigation).BeforeNavigation();
			}

			// A small sleep before dispatching windows events so that the preserved VS dispatcher frame won't trigger
			// events after us but before the script execute is actually done working. Found in Glean:38632, in default Studio settings.
			Thread.Sleep(100);

			currentDispatcher.Invoke(priority, new System.Action(delegate {
				lastNavigationTarget = navigation.Execute(lastNavigationTarget);
			}));

			priority = DispatcherPriority.ContextIdle;

			currentDispatcher.UnhandledException -= dispatcher_UnhandledException;

			// Exceptions raised inside Invoke are stored by the handler below; rethrowing them
			// here moves them to the worker thread, where the loop can react.
			if (thrownException != null) {
				log.Error("Throwing stored exception", thrownException);
				throw thrownException;
			}

			return lastNavigationTarget;
		}

		private void dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e) {
			// Marking the exception handled keeps the UI dispatcher running after a failed step.
			e.Handled = true;
			thrownException = e.Exception;
		}

		public NavigationPath Clone() {
			// Settings and step objects are copied by reference, but the copy gets its own list,
			// so adding steps to the copy leaves this path unchanged.
			NavigationPath copiedPath = this.MemberwiseClone() as NavigationPath;
			copiedPath.path = new List<INavigation>();
			foreach (var step in path) {
				copiedPath.Add(step);
			}
			return copiedPath;
		}
	}
}
