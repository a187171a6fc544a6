/*
 * Step that finds the tabbed presenter at or above the preceding target, switches it to its form
 * designer and returns the presenter that is then current. The presenter found must also implement
 * IFormsTabbedPresenter for the switch to be made.
 */
using System;
using System.Reflection;
using System.Windows;
using log4net;
using TorriMex.Common.Controls;
using TorriMex.Studio.Forms;

namespace TorriMex.Studio.Navigation {
	public class NavigateToFormDesigner : INavigation {

		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public object Execute(object precedingNavigationTarget) {
			log.Debug("Navigating to form designer");

			var tabbedPresenter = precedingNavigationTarget as TabbedPresenter;
			if (tabbedPresenter == null) {
				tabbedPresenter = (precedingNavigationTarget as FrameworkElement).GetAncestor<TabbedPresenter>();
				if (tabbedPresenter == null) {
					throw new OperationCanceledException("Failed to locate composite presenter in container " + precedingNavigationTarget);
				}
			}

			var formsTabbedPresenter = tabbedPresenter as IFormsTabbedPresenter;

			formsTabbedPresenter.MoveToDesigner();

			return formsTabbedPresenter.CurrentPresenter;
		}
	}
}
