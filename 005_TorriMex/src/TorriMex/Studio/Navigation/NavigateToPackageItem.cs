/*
 * Step that opens the editor for a package node by its ID and returns the control of the editor
 * pane the package then reports; its input is ignored. If the package cannot supply a pane, the
 * step is cancelled.
 */
using System;
using System.Reflection;
using log4net;
using TorriMex.Studio.Program;

namespace TorriMex.Studio.Navigation {
	public class NavigateToPackageItem : INavigation {

		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private string nodeId;
		private StudioPackageBase package;

		public NavigateToPackageItem(StudioPackageBase package, string itemNodeId) {
			this.package = package;
			nodeId = itemNodeId;
		}

		public object Execute(object precedingNavigationTarget) {
			log.Debug("Navigating to package item " + nodeId);
			package.ActivateNodeEditor(nodeId);

			EditorPaneBase pane;
			if (!package.GetEditorPane(typeof(EditorPaneBase), out pane)) {
				throw new OperationCanceledException("Could not reach document pane for " + nodeId);
			}

			var result = pane.EditorControl;
			log.Debug("Currently positioned on " + result);
			return result;
		}
	}
}
