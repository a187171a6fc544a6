/*
 * Step that selects one line in the items presenter at or below the preceding target, using the
 * given lookup strategy. A strategy that reports failure or gives no item aborts the whole path.
 * The step returns a WPF DataGrid from inside the presenter, which is the kind of target
 * NavigateToField expects.
 */
using System;
using System.Reflection;
using System.Windows;
using log4net;
using TorriMex.Common.Controls;
using TorriMex.Studio.Forms;

namespace TorriMex.Studio.Navigation {
	public class NavigateToLine : INavigation {

		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		IItemLookupStrategy lookupStrategy;

		public NavigateToLine(IItemLookupStrategy lookupStrategy) {
			this.lookupStrategy = lookupStrategy;
		}

		public object Execute(object precedingNavigationTarget) {
			log.Debug("Navigating to line by " + lookupStrategy + " on " + precedingNavigationTarget);

			var itemsPresenter = precedingNavigationTarget as ItemsPresenter;
			if (itemsPresenter == null) {
				itemsPresenter = (precedingNavigationTarget as FrameworkElement).GetVisualChild<ItemsPresenter>();
				if (itemsPresenter == null) {
					throw new OperationCanceledException("Failed to locate presenter in container " + precedingNavigationTarget);
				}
			}

			object selectedItem = null;
			if (!lookupStrategy.SelectItem(itemsPresenter, ref selectedItem) || selectedItem == null) {
				throw new NavigationAbortException("Failed locating line by " + lookupStrategy + " on " + itemsPresenter);
			}

			var result = itemsPresenter.GetVisualChild<System.Windows.Controls.DataGrid>(); // Gets the local data view
			log.Debug("Currently positioned on " + result);
			return result;
		}
	}
}
