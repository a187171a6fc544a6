/*
 * Step that ignores its input and returns the content presenter of the current dialog window,
 * cancelling when no dialog is open.
 */
using System;
using System.Reflection;
using log4net;
using TorriMex.Common.Forms;

namespace TorriMex.Studio.Navigation {
	class NavigateToDialog : INavigation {
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public object Execute(object precedingNavigationTarget) {
			log.Debug("navigating to Dialog");
			if (DialogWindow.Current == null) {
				throw new OperationCanceledException("dialog opening Failed.");
			}
			return DialogWindow.Current.ContentProvider.ContentPresenter;
		}
	}
}
