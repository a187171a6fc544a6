/*
 * Navigation step that, given a DataGrid inside an ExpressionEditorPresenter, switches that editor
 * into wide mode and returns the result of OpenWideMode. A target that is not a grid, or a grid
 * outside an expression editor, cancels the navigation.
 */
using System;
using TorriMex.Common.Controls.DataGrid;
using System.Windows;

namespace TorriMex.Studio.Navigation {
	public class NavigateToWideWindow : INavigation {
		private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		public object Execute(object precedingNavigationTarget) {
			log.Debug("Navigating to wide window");
			DataGrid dataGrid = precedingNavigationTarget as DataGrid;
			if (dataGrid == null) {
				throw new OperationCanceledException("The " + GetType().Name + " must be executed on a DataGrid");
			}
			global::Studio.VSIntegration.Expressions.ExpressionEditorPresenter ep = null;
			// Exceptions thrown by the ancestor search are logged and treated the same as finding
			// no editor.
			try {
				 ep = TorriMex.Common.Controls.UIUtils.GetAncestor<global::Studio.VSIntegration.Expressions.ExpressionEditorPresenter>(dataGrid);
			} catch (Exception e) {
					log.Error(e);
			}
			if (ep== null) {
				throw new OperationCanceledException("The " + GetType().Name + " must be executed on Expression Editor");
			}
			return ep.OpenWideMode();
		}
	}
}
