/*
 * Navigation step that ignores the preceding target and returns the property grid of the currently
 * open secondary properties dialog. When no such dialog is open, it cancels with
 * OperationCanceledException.
 */
using System;

namespace TorriMex.Studio.Navigation {
	class NavigateToSecondaryPropertiesDialog: INavigation {
		private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		public object Execute(object precedingNavigationTarget) {
					log.Debug("Navigating to secondary properties dialog");
					if (global::Studio.VSIntegration.Dialogs.SecondaryPropertyGrid.PropertiesDialog.CurrentPropertiesDialog == null ) {
						throw new OperationCanceledException("Secondary properties dialog opening Failed.");
					}
					return global::Studio.VSIntegration.Dialogs.SecondaryPropertyGrid.PropertiesDialog.CurrentPropertiesDialog.propertyGrid;
		}

	}
}
